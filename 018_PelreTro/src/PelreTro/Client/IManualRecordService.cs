/*
 * Contract for starting and stopping manual recording, checking whether it is active or connected,
 * and keeping the last recording state.
 */
using Telvonex.ApplicationTracking;
using VideoOS.Platform;
using VideoOS.Platform.Live;
using VideoOS.Platform.SDK.Proxy.RecorderServices;

namespace PelreTro.Client
{
	internal interface IManualRecordService
	{
		bool IsConnected { get; }
		bool IsManualRecordingActive();
		bool LastRecordingState { get; set; }
		ManualRecordingResult StartManualRecord();
		ManualRecordingResult StopManualRecord();
	}
}

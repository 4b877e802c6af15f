using Telvonex.ApplicationTracking;
using System.Drawing;
using System.Linq;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;

namespace PelreTro.Utility
{
	/// <summary>
	/// This interface allows us to decouple this service from the underlying VMS service which we use to retrieve
	/// some properties about the camera we're attached to. This allows us to mock up the service in normal
	/// unit tests.
	/// </summary>
	public interface ICameraService
	{
		/// <summary>
		/// The property getters below are meaningful only after this has been called for the
		/// selected camera and returned true.
		/// </summary>
		bool PopulateCameraProperties(Item selectedCamera);

		string ModelName { get; }
		double Framerate { get; }
		bool IncludeDate { get; }
		bool IncludeTime { get; }
		Size Resolution { get; }
		System.Collections.Generic.List<string> SupportedResolutions { get; }
		bool ZipstreamDynamicFPS { get; }

		/// <summary>
		/// Callers rely on these two checks to decide on special handling of the camera.
		/// </summary>
		bool IsFasettCamera();

		bool IsStitching();
	}
}

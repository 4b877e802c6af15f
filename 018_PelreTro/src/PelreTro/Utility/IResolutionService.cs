/*
 * Contract for resolution settings: camera and view sizes, field-of-view and effect values, and
 * dynamic output switches. Init takes the camera resolution, supported resolution strings and a
 * height-based optimum flag.
 */
using PelreTro.Client.Data;
using System.Drawing;
using VideoOS.Platform;

namespace PelreTro.Utility
{
	internal interface IResolutionService
	{
		Size CameraResolution { get; }
		double EffectLevel { get; set; }
		double FieldOfViewX { get; set; }
		double FieldOfViewMax { get; set; }
		Size OutPutResolutionDynamic { get; }
		bool UseDynamicResolution { get; set; }
		bool DynamicResolutionEnabled { get; set; }
		Size ViewResolution { get; set; }
		void Init(Size resolution, System.Collections.Generic.List<string> supportedResolutions, bool calculateOptimalResolutionBasedOnHeight);
	}
}

using System;
using System.Linq;

namespace VideoOS.IO.Drivers.DriverFrameworkShared
{
    /// <summary>
    /// Data to use when setting a PTZ start on the hardware device
    /// </summary>
    [Serializable]
    public class PtzMoveStartData
    {
        /// <summary>
        /// Gets or sets the pan position.
        /// </summary>
        /// <value>
        /// The pan position.
        /// </value>
        public double Pan { get; set; }

        /// <summary>
        /// Gets or sets the tilt position.
        /// </summary>
        /// <value>
        /// The tilt position.
        /// </value>
        public double Tilt { get; set; }

        /// <summary>
        /// Gets or sets the zoom position.
        /// </summary>
        /// <value>
        /// The zoom position.
        /// </value>
        public double Zoom { get; set; }

        /// <summary>
        /// Gets or sets the pan speed.
        /// </summary>
        /// <value>
        /// The pan speed.
        /// </value>
        public double PanSpeed { get; set; }

        /// <summary>
        /// Gets or sets the tilt speed.
        /// </summary>
        /// <value>
        /// The tilt speed.
        /// </value>
        public double TiltSpeed { get; set; }

        /// <summary>
        /// Gets or sets the zoom speed.
        /// </summary>
        /// <value>
        /// The zoom speed.
        /// </value>
        public double ZoomSpeed { get; set; }
    }

    /// <summary>
    /// Data to use when setting a PTZ move absolute on the hardware device
    /// </summary>
    [Serializable]
    public class PtzMoveAbsoluteData
    {
        /// <summary>
        /// Gets or sets the pan value.
        /// </summary>
        /// <value>
        /// The pan.
        /// </value>
        public double Pan { get; set; }

        /// <summary>
        /// Gets or sets the tilt value.
        /// </summary>
        /// <value>
        /// The tilt.
        /// </value>
        public double Tilt { get; set; }

        /// <summary>
        /// Gets or sets the zoom value.
        /// </summary>
        /// <value>
        /// The zoom value.
        /// </value>
        public double Zoom { get; set; }

        /// <summary>
        /// Gets or sets the speed value.
        /// </summary>
        /// <value>
        /// The speed value.
        /// </value>
        public double Speed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow repeated commands].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [allow repeated commands]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowRepeats { get; set; }
    }

    /// <summary>
    /// Data to use when setting a PTZ center on the hardware device
    /// </summary>
    [Serializable]
    public class PtzCenterData
    {
        /// <summary>
        /// Gets or sets the reference width of the Ptz View this center data is calculated from. The X,Y coordinates are relative to this View width.
        /// </summary>
        /// <value>
        /// The width of the reference.
        /// </value>
        public double RefWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of the Ptz View this center data is calculated from - Y coordinates are relative to this View height.
        /// </summary>
        /// <value>
        /// The height of the reference.
        /// </value>
        public double RefHeight { get; set; }

        /// <summary>
        /// Gets or sets the center within View X coordinate.
        /// </summary>
        /// <value>
        /// The center X.
        /// </value>
        public double CenterX { get; set; }

        /// <summary>
        /// Gets or sets the center within View Y coordinate.
        /// </summary>
        /// <value>
        /// The center Y.
        /// </value>
        public double CenterY { get; set; }

        /// <summary>
        /// Gets or sets the zoom value.
        /// </summary>
        /// <value>
        /// The zoom.
        /// </value>
        public double Zoom { get; set; }

    }

    /// <summary>
    /// Data to use when setting a PTZ Rectangle on the hardware device
    /// </summary>
    [Serializable]
    public class PtzRectangleData
    {
        /// <summary>
        /// Gets or sets the width of the Ptz View this rectangle data is calculated from - the Rectangle coordinates are relative to this View width.
        /// </summary>
        /// <value>
        /// The width of the reference.
        /// </value>
        public double RefWidth { get; set; }
        
        /// <summary>
        /// Gets or sets the height of the Ptz View this rectangle data is calculated from - the Rectangle coordinates are relative to this View height.
        /// </summary>
        /// <value>
        /// The height of the reference.
        /// </value>
        public double RefHeight { get; set; }
        /// <summary>
        /// Gets or sets the rectangle's left position relative to the View boundaries.
        /// </summary>
        /// <value>
        /// The left coordinate.
        /// </value>
        public double Left { get; set; }

        /// <summary>
        /// Gets or sets the rectangle's Top position relative to the View boundaries.
        /// </summary>
        /// <value>
        /// The top coordinate.
        /// </value>
        public double Top { get; set; }
        /// <summary>
        /// Gets or sets the rectangle's Bottom position relative to the View boundaries.
        /// </summary>
        /// <value>
        /// The bottom.
        /// </value>
        public double Bottom { get; set; }
        /// <summary>
        /// Gets or sets the rectangle's Right position relative to the View boundaries.
        /// </summary>
        /// <value>
        /// The right.
        /// </value>
        public double Right { get; set; }
    }

    /// <summary>
    /// Data to use when getting a PTZ absolute location on the hardware device
    /// </summary>
    [Serializable]
    public class PtzGetAbsoluteData
    {
        /// <summary>
        /// Gets or sets the pan value.
        /// </summary>
        /// <value>
        /// The pan value.
        /// </value>
        public double Pan { get; set; }

        /// <summary>
        /// Gets or sets the tilt value.
        /// </summary>
        /// <value>
        /// The tilt value.
        /// </value>
        public double Tilt { get; set; }

        /// <summary>
        /// Gets or sets the zoom value.
        /// </summary>
        /// <value>
        /// The zoom.
        /// </value>
        public double Zoom { get; set; }
    }

    /// <summary>
    /// PTZ Hardware supported capabilities
    /// </summary>
    [Serializable]
    public class PtzSupport
    {
        /// <summary>
        /// Gets or sets a value indicating whether [center support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [center support]; otherwise, <c>false</c>.
        /// </value>
        public bool CenterSupport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [rectangle support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [rectangle support]; otherwise, <c>false</c>.
        /// </value>
        public bool RectangleSupport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [home support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [home support]; otherwise, <c>false</c>.
        /// </value>
        public bool HomeSupport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [diagonal support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [diagonal support]; otherwise, <c>false</c>.
        /// </value>
        public bool DiagonalSupport { get; set; }

        /// <summary>
        /// Gets or sets the pan support.
        /// </summary>
        /// <value>
        /// The pan support.
        /// </value>
        public PtzMoveSupport PanSupport { get; set; }

        /// <summary>
        /// Gets or sets the tilt support.
        /// </summary>
        /// <value>
        /// The tilt support.
        /// </value>
        public PtzMoveSupport TiltSupport { get; set; }

        /// <summary>
        /// Gets or sets the zoom support.
        /// </summary>
        /// <value>
        /// The zoom support.
        /// </value>
        public PtzMoveSupport ZoomSupport { get; set; }

        /// <summary>
        /// Gets or sets the preset support.
        /// </summary>
        /// <value>
        /// The preset support.
        /// </value>
        public PresetSupport PresetSupport { get; set; }
    }

    /// <summary>
    /// PTZ Hardware supported PTZ Move option
    /// </summary>
    [Serializable]
    public class PtzMoveSupport
    {
        /// <summary>
        /// Gets or sets a value indicating whether [absolute support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [absolute support]; otherwise, <c>false</c>.
        /// </value>
        public bool AbsoluteSupport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [relative support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [relative support]; otherwise, <c>false</c>.
        /// </value>
        public bool RelativeSupport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [start support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [start support]; otherwise, <c>false</c>.
        /// </value>
        public bool StartSupport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [stop support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [stop support]; otherwise, <c>false</c>.
        /// </value>
        public bool StopSupport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [automatic support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [automatic support]; otherwise, <c>false</c>.
        /// </value>
        public bool AutomaticSupport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [speed support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [speed support]; otherwise, <c>false</c>.
        /// </value>
        public bool SpeedSupport { get; set; }

    }

    /// <summary>
    /// PTZ Preset supported method
    /// </summary>
    [Serializable]
    public class PresetSupport
    {
        /// <summary>
        /// Gets or sets a value indicating whether [load from device support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [load from device support]; otherwise, <c>false</c>.
        /// </value>
        public bool LoadFromDeviceSupport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [set preset support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [set preset support]; otherwise, <c>false</c>.
        /// </value>
        public bool SetPresetSupport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [speed support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [speed support]; otherwise, <c>false</c>.
        /// </value>
        public bool SpeedSupport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [query absolute position support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [query absolute position support]; otherwise, <c>false</c>.
        /// </value>
        public bool QueryAbsolutePositionSupport { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [absolute speed support].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [absolute speed support]; otherwise, <c>false</c>.
        /// </value>
        public bool AbsoluteSpeedSupport { get; set; }
    }

}

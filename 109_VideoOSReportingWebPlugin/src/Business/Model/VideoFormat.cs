namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    /// <summary>
    /// Numeric values follow declaration order from zero, so inserting a member shifts every later
    /// value and changes what stored or exchanged numbers mean.
    /// </summary>
    public enum VideoFormat
    {
        /// <summary>
        /// Unknown video format
        /// </summary>
        VideoFormatUnknown,
        /// <summary>
        /// JPEG video format
        /// </summary>
        VideoFormatJpeg,
        /// <summary>
        /// MPEG video format
        /// </summary>
        VideoFormatMpeg,
        /// <summary>
        /// MPEG-4 video format, which is currently the only one supplied by encoders
        /// </summary>
        VideoFormatMpeg4,
        /// <summary>
        /// VC-1 video format
        /// </summary>
        VideoFormatVC1,
        /// <summary>
        /// H263 video format
        /// </summary>
        VideoFormatH263,
        /// <summary>
        /// H264 video format
        /// </summary>
        VideoFormatH264,
        /// <summary>
        /// H265 video format
        /// </summary>
        VideoFormatH265
    }
}

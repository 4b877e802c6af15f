namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    /// <summary>
    /// Generic parent box has box with children support
    /// </summary>
    public class GenericParentBox : Box
    {
        /// <summary>
        /// Has children
        /// </summary>
        public override bool CanHaveChildren => true;

        /// <summary>
        /// Construct box according to boxType string
        /// </summary>
        /// <param name="boxType"></param>
        public GenericParentBox(string boxType)
        {
            BoxType = boxType;
        }
    }
}

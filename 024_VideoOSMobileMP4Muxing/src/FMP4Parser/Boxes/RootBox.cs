using System.IO;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes
{
    /// <summary>
    /// Root box class for parsing and writing processing
    /// </summary>
    public class RootBox : Box
    {
        /// <summary>
        /// Construct root box
        /// </summary>
        public RootBox()
        {
            // The root has no header of its own. Its children start at the first byte of the
            // input.
            HeaderSize = 0;
        }

        /// <summary>
        /// Override box type resolving
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="startIndex"></param>
        /// <param name="restInBoxSize"></param>
        /// <param name="size"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        protected override uint ParseHeader(byte[] buffer, uint startIndex, uint restInBoxSize, ref uint size, ref string type)
        {
            // The root box spans all of the data it is given.
            size = restInBoxSize;
            return 0;
        }

        /// <summary>
        /// No header writing for root node
        /// </summary>
        /// <param name="stream"></param>
        protected override void WriteHeader(Stream stream)
        {
            
        }

        /// <summary>
        /// Root node can have children
        /// </summary>
        public override bool CanHaveChildren => true;
    }
}

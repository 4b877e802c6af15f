/*
 * Parses an fMP4 buffer, optionally merges its moof and mdat boxes, and walks the whole tree with
 * the Fmp4Corrector handlers. It then drops top-level mfra boxes and serializes the result.
 */
using System.IO;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public class Fmp4Remuxer
    {
        public static byte[] Do(byte[] input, bool joinData = false)
        {
            var box = new RootBox();
            box.InitFromBuffer(input, 0, (uint) input.Length, BoxFactory.Fmp4Remuxer);

            if (joinData)
            {
                BoxJoinHelper.JoinMoofs(box);
                BoxJoinHelper.JoinMdats(box);
            }

            var corrector = new Fmp4Corrector();
            box.Traverse(new BoxVisitor(corrector.Processors).OnBox);

            box.RemoveChildren(b => b.BoxType == "mfra");

            // Size is read after the mfra boxes are removed, so the buffer matches the boxes that
            // remain.
            var output = new byte[box.Size];
            box.WriteToStream(new MemoryStream(output));
            return output;
        }
    }
}

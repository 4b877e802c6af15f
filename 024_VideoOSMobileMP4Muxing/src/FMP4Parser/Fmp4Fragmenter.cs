/*
 * Appends one media fragment to a box tree and serializes the whole tree. The fragment is a moof
 * holding an mfhd and a traf (tfhd, tfdt, trun), followed by an mdat carrying the frames' data.
 * Mp4FrameGroup supplies the decode time, the run entries and the data chunks. Each call advances
 * the shared FragmenterState sequence number. The order of the steps matters because the run's
 * data offset is taken from the finished moof size.
 */
using System.Collections.Generic;
using System.IO;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations;
using VideoOS.Mobile.Portable.VideoChannel;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public static class Fmp4Fragmenter
    {
        public static byte[] CreateFragment(RootBox rootBox,IReadOnlyList<IGbdVideoData> listFrames,IFmp4FragmentInfo fmp4FragmentInfo,IMp4MuxerCodecImpl mp4MuxerCodecImplementer)
        {
            var mp4FrameGroup = new Mp4FrameGroup(listFrames, fmp4FragmentInfo, mp4MuxerCodecImplementer);

            var moofBox = AddMovieFragmentBox(rootBox);
            AddMovieFragmentHeaderBox(moofBox, fmp4FragmentInfo.FragmenterState);
            var trafBox = AddTrackFragmentBox(moofBox);
            AddTrackFragmentHeaderBox(trafBox,fmp4FragmentInfo);
            AddTrackFragmentDecodeTimeBox(trafBox, mp4FrameGroup);
            AddTrackFragmentRunBox(trafBox, mp4FrameGroup);
            AddMediaDataBox(rootBox, mp4FrameGroup);

            // The buffer is sized from the root's total size, so it also covers any boxes already
            // in the root, such as an init segment.
            var output = new byte[rootBox.Size];
            rootBox.WriteToStream(new MemoryStream(output));
            return output;
        }

        public static MovieFragmentBox AddMovieFragmentBox(RootBox rootBox)
        {
            var box = new MovieFragmentBox();
            rootBox.AddChild(box);
            return box;
        }

        public static MovieFragmentHeaderBox AddMovieFragmentHeaderBox(MovieFragmentBox moofBox,Fmp4FragmenterState fmp4FragmenterState)
        {
            var box = new MovieFragmentHeaderBox
            {
                SequenceNumber = ++fmp4FragmenterState.SequenceNumber
            };
            moofBox.AddChild(box);
            return box;
        }

        public static TrackFragmentBox AddTrackFragmentBox(MovieFragmentBox moofBox)
        {
            var box = new TrackFragmentBox();
            moofBox.AddChild(box);
            return box;
        }

        public static TrackFragmentHeaderBox AddTrackFragmentHeaderBox(TrackFragmentBox trafBox,IFmp4FragmentInfo fmp4FragmentInfo)
        {
            var box = new TrackFragmentHeaderBox
            {
                DefaultBaseIsMoof = true,
                TrackId = fmp4FragmentInfo.TrackId
            };
            trafBox.AddChild(box);
            return box;
        }

        public static TrackFragmentDecodeTimeBox AddTrackFragmentDecodeTimeBox(TrackFragmentBox trafBox, IMp4FrameGroup mp4FrameGroup)
        {
            var box = new TrackFragmentDecodeTimeBox
            {
                BaseMediaDecodeTime = mp4FrameGroup.BaseMediaDecodeTime
            };
            trafBox.AddChild(box);
            return box;
        }

        public static TrackFragmentRunBox AddTrackFragmentRunBox(TrackFragmentBox trafBox, IMp4FrameGroup mp4FrameGroup)
        {
            var box = new TrackFragmentRunBox
            {
                Version = 1
            };
            trafBox.AddChild(box);
            foreach (var sample in mp4FrameGroup.Frames)
                box.Samples.Add(sample.TrunSample);

            // This is a placeholder; the real offset needs the enclosing moof's size, so it is
            // assigned only after the samples are finalized.
            box.DataOffset = 0;
            box.FinalizeChanges();

            // The mdat is added right after the moof, so its payload starts at moof size plus mdat
            // header size. For example, a 600-byte moof with an 8-byte mdat header gives 608. This
            // holds only because tfhd and tfdt are already in the traf and nothing more is added
            // to the moof.
            box.DataOffset = (uint) trafBox.Parent.Size + (new MediaDataBox()).HeaderSize;
            return box;
        }

        public static MediaDataBox AddMediaDataBox(RootBox rootBox, IMp4FrameGroup mp4FrameGroup)
        {
            var box = new MediaDataBox();
            foreach (var frame in mp4FrameGroup.Frames)
                foreach (var data in frame.Datas)
                    box.Datas.Add(data);

            rootBox.AddChild(box);
            return box;
        }


    }
}

/*
 * Builds a complete fragmented MP4 from a list of frames: an ftyp, a moov describing a single
 * video track, and then the first fragment appended to the same root by Fmp4Fragmenter. The codec
 * implementation builds the sample entry from the first frame and the codec output parameters. The
 * moov's sample tables stay empty because the sample details travel in the fragment's trun, and
 * mvex/trex mark the track as fragmented. Time scale, track id and dimensions all come from the
 * fragment info.
 */
using System;
using System.Collections.Generic;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations;
using VideoOS.Mobile.MP4Muxing.FMP4Parser.Boxes.Implementations.SampleEntries;

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public static class Fmp4Muxer
    {
        public static byte[] Create(IReadOnlyList<Portable.VideoChannel.IGbdVideoData> listFrames,IFmp4FragmentInfo fmp4FragmentInfo, IMp4MuxerCodecImpl mp4MuxerCodecImplementer)
        {
            // An empty list throws here, because at least one frame is needed to build the sample
            // entry.
            var firstFrame = listFrames[0];

            var visualSampleEntry = mp4MuxerCodecImplementer.CreateVisualSampleEntry(firstFrame, fmp4FragmentInfo.CodecOutputParams);

            var rootBox = new RootBox();

            // The nested braces only mirror the box hierarchy; each AddBox call appends to its
            // parent in sequence, so statement order fixes child order.
            AddFileTypeBox(rootBox);
            var moovBox = AddBox<MovieBox>(rootBox);
            {
                AddMovieHeaderBox(moovBox, fmp4FragmentInfo);
                var trakBox = AddBox<TrackBox>(moovBox);
                {
                    AddTrackHeaderBox(trakBox, fmp4FragmentInfo);
                    var mdiaBox = AddBox<MediaBox>(trakBox);
                    {
                        AddMediaHeaderBox(mdiaBox, fmp4FragmentInfo);
                        AddBox<VideoHandlerReferenceBox>(mdiaBox);
                        var minfBox = AddBox<MediaInformationBox>(mdiaBox);
                        {
                            AddBox<VideoMediaHeaderBox>(minfBox);
                            var dinf = AddBox<DataInformationBox>(minfBox);
                            {
                                var dref = AddBox<DataReferenceBox>(dinf);
                                {
                                    AddDataEntryUrlBox(dref);
                                }
                            }
                            var stbl = AddBox<SampleTableBox>(minfBox);
                            {
                                var stsd = AddBox<SampleDescriptionBox>(stbl);
                                {
                                    // The sample entry built earlier becomes the only entry in
                                    // stsd, which is the entry that trex's default description
                                    // index 1 points at.
                                    stsd.AddChild(visualSampleEntry);
                                }
                                AddBox<DecodingTimeToSampleBox>(stbl);
                                AddBox<SampleToChunkBox>(stbl);
                                AddBox<SampleSizeBox>(stbl);
                                AddBox<ChunkOffsetBox>(stbl);
                            }
                        }
                    }
                }
                var mvexBox = AddBox<MovieExtendsBox>(moovBox);
                {
                    AddTrackExtendsBox(mvexBox, fmp4FragmentInfo);
                }
            }

            // The fragment is appended after ftyp and moov, so the returned bytes hold both the
            // init segment and the first fragment.
            return Fmp4Fragmenter.CreateFragment(rootBox, listFrames, fmp4FragmentInfo, mp4MuxerCodecImplementer);
        }

        /// <summary>
        /// Runs the optional initializer before attaching the child, so its fields are set before
        /// the parent holds the box.
        /// </summary>
        public static T AddBox<T>(Box parentBox, Action<T> initializer = null)
            where T : Box, new()
        {
            var childBox = new T();
            initializer?.Invoke(childBox);

            parentBox.AddChild(childBox);
            return childBox;
        }

        public static FileTypeBox AddFileTypeBox(RootBox rootBox)
        {
            return AddBox<FileTypeBox>(rootBox,
                ftypBox =>
                {
                    ftypBox.MajorBrand = FileTypeBox.mp42;
                    ftypBox.CompatibleBrands.Add(FileTypeBox.mp41);
                    ftypBox.CompatibleBrands.Add(FileTypeBox.isom);
                });
        }

        public static MovieHeaderBox AddMovieHeaderBox(MovieBox moovBox,IFmp4FragmentInfo fmp4FragmentInfo)
        {
            return AddBox<MovieHeaderBox>(moovBox,
                mvhdBox =>
                {
                    mvhdBox.CreationDateTime = DateTime.UtcNow;
                    mvhdBox.ModificationDateTime = DateTime.UtcNow;
                    mvhdBox.TimeScale = fmp4FragmentInfo.TimeScaleInFmp4;
                    // One past the only track id in use; for example, track 1 gives 2.
                    mvhdBox.NextTrackId = fmp4FragmentInfo.TrackId + 1;
                });
        }

        public static TrackHeaderBox AddTrackHeaderBox(TrackBox trakBox, IFmp4FragmentInfo fmp4FragmentInfo)
        {
            return AddBox<TrackHeaderBox>(trakBox,
                tkhdBox =>
                {
                    tkhdBox.CreationTime = DateTime.UtcNow;
                    tkhdBox.ModificationTime = DateTime.UtcNow;
                    tkhdBox.TrackId = fmp4FragmentInfo.TrackId;
                    // Casting to ushort keeps only the low 16 bits, so dimensions above 65535
                    // wrap.
                    tkhdBox.Width = (ushort)fmp4FragmentInfo.CodecOutputParams.Width;
                    tkhdBox.Height = (ushort)fmp4FragmentInfo.CodecOutputParams.Height;
                    tkhdBox.TrackEnabled = true;
                });
        }

        public static MediaHeaderBox AddMediaHeaderBox(MediaBox mdiaBox,IFmp4FragmentInfo fmp4FragmentInfo)
        {
            return AddBox<MediaHeaderBox>(mdiaBox,
                mdhdBox =>
                {
                    mdhdBox.CreationDateTime = DateTime.UtcNow;
                    mdhdBox.ModificationDateTime = DateTime.UtcNow;
                    // Matches the mvhd time scale, so movie and media durations share one tick
                    // unit.
                    mdhdBox.TimeScale = fmp4FragmentInfo.TimeScaleInFmp4;
                    mdhdBox.LanguageCode = 21956;
                });
        }

        public static DataEntryUrlBox AddDataEntryUrlBox(DataReferenceBox drefBox)
        {
            return AddBox<DataEntryUrlBox>(drefBox,
                urlBox =>
                {
                    // Self-contained means the media data sits in this same file rather than being
                    // referenced elsewhere.
                    urlBox.SelfContained = true;
                });
        }

        public static TrackExtendsBox AddTrackExtendsBox(MovieExtendsBox mvexBox, IFmp4FragmentInfo fmp4FragmentInfo)
        {
            return AddBox<TrackExtendsBox>(mvexBox,
                trexBox =>
                {
                    trexBox.TrackId = fmp4FragmentInfo.TrackId;
                    trexBox.DefaultSampleDescriptionIndex = 1;
                    // Samples default to non-sync; per-sample flags in the trun, when present,
                    // override this for keyframes.
                    trexBox.DefaultSampleFlags.IsNotSyncSample = true;
                });
        }


    }
}

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser
{
    public class Fmp4FragmenterState
    {
        /// <summary>
        /// Different Sequence number for creating the next Moof/Mdat fmp4 Fragment
        /// </summary>
        public uint SequenceNumber { get; set; }

        /// <summary>
        /// Restarts numbering so the next fragment created gets sequence number 0.
        /// </summary>
        public void Reset()
        {
            SequenceNumber = 0;
        }
    }
}

namespace VideoOS.Mobile.MP4Muxing.VideoParser.H265
{
    public enum H265NaluType
    {
        SliceTrailN = 0, ///  0 H265_NAL_SLICE_TRAIL_N ,
        SliceTrailR, ///   1 H265_NAL_SLICE_TRAIL_R,

        SliceTsaN, ///   2 H265_NAL_SLICE_TSA_N ,
        SliceTsaR, ///   3 H265_NAL_SLICE_TSA_R ,

        SliceStsaN, ///   4 H265_NAL_SLICE_STSA_N ,
        SliceStsaR, ///   5 H265_NAL_SLICE_STSA_R ,

        SliceRadlN, ///   6 H265_NAL_SLICE_RADL_N ,
        SliceRadlR, ///   7 H265_NAL_SLICE_RADL_R ,
        /// <summary>
        /// Alias of SliceRadlR; the next member continues from 7, so SliceRaslN stays 8.
        /// </summary>
        SliceDlp = 7, ///  H265_NAL_SLICE_DLP

        SliceRaslN, ///   8 H265_NAL_SLICE_RASL_N ,
        SliceRaslR, ///   9 H265_NAL_SLICE_RASL_R ,
        /// <summary>
        /// Alias of SliceRaslR; ToString on 7 or 9 may return either name.
        /// </summary>
        SliceTfd = 9, ///  H265_NAL_SLICE_TFD

        /// <summary>
        /// Explicit 16 skips the reserved types 10 to 15, keeping values equal to nal_unit_type.
        /// </summary>
        SliceBla = 16, /// 16 H265_NAL_SLICE_BLA ,
        SliceBlaNt, /// 17 H265_NAL_SLICE_BLA_N_T ,
        SliceBlaNlp, /// 18 H265_NAL_SLICE_BLA_N_LP ,
        SliceIdr, /// 19 H265_NAL_SLICE_IDR ,
        SliceIdrNlp, /// 20 H265_NAL_SLICE_IDR_N_LP ,
        SliceCra, /// 21 H265_NAL_SLICE_CRA

        Vps = 32, ///32 H265_NAL_VPS = 32,
        Sps, ///33 H265_NAL_SPS ,
        Pps, ///34 H265_NAL_PPS ,
        AccessUd, ///35 H265_NAL_AU_DELIMITER ,
        Eos, ///36 H265_NAL_EOS ,
        Eob, ///37 H265_NAL_EOB ,
        FilterData, ///38 H265_NAL_FD ,
        Sei, ///39 H265_NAL_SEI ,
        SeiSuffix ///40 H265_NAL_SEI_SUFFIX
    }
}

namespace VideoOS.Mobile.MP4Muxing.FMP4Parser.Fmp4FragmentInfos
{
    // IFmp4FragmentInfo.cs imports this namespace without using a type from it.
}

namespace VideoOS.Mobile.Portable.Logging
{
    // The muxer imports this namespace (BoxParseExtensions.cs) without using a type from it.
    internal static class LoggingNamespace
    {
    }
}

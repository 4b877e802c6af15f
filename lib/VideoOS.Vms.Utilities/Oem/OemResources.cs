namespace VideoOS.Vms.Utilities.Oem
{
    /// <summary>
    /// The same OEM branding as <see cref="VideoOS.Common.Integration.OemResources"/>, under the
    /// name the installer pages use.
    /// </summary>
    public static class OemResources
    {
        public static VideoOS.Common.Integration.IOemResources Instance => VideoOS.Common.Integration.OemResources.Instance;
    }
}

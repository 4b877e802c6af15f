#region

using Teigha.Core;

#endregion

// ReSharper disable once CheckNamespace
namespace WelveDex.Services
{
    /// <summary>
    ///  Describe the properties of export dwf file type
    /// </summary>
    internal class DwfFormatDescriptor
    {
        /// <summary>
        /// Holds one export choice: the file-dialog filter, a tag, and the DWF format and version
        /// it maps to.
        /// </summary>
        public DwfFormatDescriptor(string tag, string filter, DW_FORMAT format, DwfVersion version)
        {
            Filter = filter;
            Tag = tag;
            Format = format;
            Version = version;

        }

        public string Filter { get; private set; }
        public string Tag { get; private set; }
        public DW_FORMAT Format { get; private set; }
        public DwfVersion Version { get; private set; }

    }

}

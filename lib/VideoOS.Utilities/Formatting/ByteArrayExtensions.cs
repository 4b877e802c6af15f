using System;

namespace VideoOS.Utilities.Formatting
{
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// The bytes as upper-case hex without separators, as certificate thumbprints are written.
        /// </summary>
        public static string AsString(this byte[] bytes)
        {
            if (bytes == null)
                throw new ArgumentNullException(nameof(bytes));
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }
    }
}

namespace VideoOS.Mobile.MP4Muxing.VideoParser
{
    /// <summary>
    /// Strips the 0x03 byte from every 0x00 0x00 0x03 run so bit readers see the raw payload.
    /// Returns null for null or under two bytes.
    /// </summary>
    public static class EmulationPrevention
    {
        /// <summary>
        /// Remove any instances of 0x00 0x00 0x03, since this is an emulation prevention sequence used inside NAL units which
        /// must be removed before actually using it.
        /// </summary>
        /// <param name="input">RBSP with possible emulation prevention sequences.</param>
        /// <returns></returns>
        public static byte[] Remove(byte[] input)
        {
            if (input == null || input.Length < 2)
            {
                return null;
            }

            // Sized to the input; bytes past the last write stay zero, so the array keeps its
            // input length even after bytes are dropped.
            var newBytes = new byte[input.Length];

            // copy all but the last 2 bytes
            int index = 0;
            int newIndex = 0;
            while (index < input.Length - 2)
            {
                // For 00 00 03 41 the output is 00 00 41: both zeros are copied and the extra
                // index step skips the 03.
                if (input[index] == 0x00 && input[index + 1] == 0x00 && input[index + 2] == 0x03)
                {
                    // dropping 0x03 on the floor.
                    newBytes[newIndex++] = input[index++];
                    newBytes[newIndex] = input[index];
                    index++;
                }
                else
                    newBytes[newIndex] = input[index];

                index++;
                newIndex++;
            }

            // copy the last 2 bytes over
            while (index < input.Length)
            {
                newBytes[newIndex++] = input[index++];
            }

            return newBytes;
        }
    }
}

namespace VideoOS.Mobile.Helpers
{
    /// <summary>
    /// Helper class for Validating Port
    /// </summary>
    public static class PortHelper
    {
        /// <summary>
        /// Validate Port value
        /// for now valid port will be between 1024 - 65535
        /// valid exceptions are 80, and 443
        /// </summary>
        public static bool IsPortValid(int value)
        {
            // Both ends are excluded: 1024 and 65535 are rejected. Valid values are 1025 to 65534,
            // plus 80 and 443.
            if (value > 1024 && value < 65535)
            {
                return true;
            }
            if (value == 80)
            {
                return true;
            }
            if (value == 443)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Validate Port value
        /// for now valid port will be between 1024 - 65535
        /// valid excpetions are 80, and 443
        /// </summary>
        public static bool IsPortValid(string value)
        {
            int myInt;
            // Null, empty or non-numeric text fails the parse and is reported as invalid, with no
            // exception.
            bool canConvert = int.TryParse(value, out myInt);
            return canConvert && IsPortValid(myInt);
        }
    }
}

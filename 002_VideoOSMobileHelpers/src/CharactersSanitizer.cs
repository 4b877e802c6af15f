using System.Linq;

namespace VideoOS.Mobile.Helpers
{
    /// <summary> Checks and cleans user input strings (see SanitizerWrapper). </summary>
    public static class CharactersSanitizer
    {
        /// <summary> Markup characters replaced in texts shown or mailed by the server. </summary>
        public const string MarkupCharacters = "<>";

        /// <summary> Null input first, then length, then invalid characters; exceptionCharacters are allowed even when listed as invalid. </summary>
        public static SanitizerError ValidateCustomInvalidCharsAndLength(string input, string invalidCharacters, string exceptionCharacters, uint maxAllowedLength)
        {
            if (input == null)
                return SanitizerError.InvalidInputString;
            if (input.Length > maxAllowedLength)
                return SanitizerError.StringTooLong;
            var invalid = (invalidCharacters ?? string.Empty).Where(c => exceptionCharacters == null || exceptionCharacters.IndexOf(c) < 0).ToArray();
            return input.IndexOfAny(invalid) >= 0 ? SanitizerError.InvalidCharacters : SanitizerError.NoError;
        }

        public static string SanitizedCustom(string input, string invalidCharacters, char replacingCharacter)
        {
            return Portable.CharactersSanitizer.SanitizedCustom(input, invalidCharacters, replacingCharacter);
        }

        public static string Sanitized(string input)
        {
            return SanitizedCustom(input, MarkupCharacters, '_');
        }
    }
}

/*
 * Replaces each listed character by copying the text into a char array, overwriting matches and
 * building a new string.
 */
namespace VideoOS.Mobile.Portable
{
    public static class CharactersSanitizer
    {
        /// <summary>
        /// Replaces every character of text found in charsToReplace with replacement.
        /// </summary>
        public static string SanitizedCustom(string text, string charsToReplace, char replacement)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(charsToReplace))
                return text;
            var chars = text.ToCharArray();
            // Each character is looked up in charsToReplace; "a/b:c" with "/:" and '_' gives
            // "a_b_c".
            for (var i = 0; i < chars.Length; i++)
                if (charsToReplace.IndexOf(chars[i]) >= 0)
                    chars[i] = replacement;
            return new string(chars);
        }
    }
}

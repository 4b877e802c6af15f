using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace VideoOS.Mobile.Helpers
{
    /// <summary>
    /// Sanitizer wrapper:
    /// If Sanitizer chances, there is no reason to pass around Enum over and over again
    /// </summary>
    public class SanitizerWrapper : ISanitizerConfiguration
    {
        /// <summary>
        /// Current Invalid characters
        /// default is "\\/:*?!.\"<>|+"
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string InvalidCharacters { get { return _invalidCharacters; } set { _invalidCharacters = value; } }
        /// <summary>
        ///  Current replacing character for invalid strings
        ///  default is '_'
        /// </summary>
        [ExcludeFromCodeCoverage]
        public char ReplacingCharacter { get { return _replacingCharacter; } set { _replacingCharacter = value; } }
        /// <summary>
        /// Max allowed length, 255 is the default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public uint MaxAllowedLength { get { return _maxAllowedLength; } set { _maxAllowedLength = value; } }

        private uint _maxAllowedLength = 255;
        private char _replacingCharacter = '_';
        private string _invalidCharacters = "\\/:*?!.\"<>|+";

        /// <summary>
        /// Make defaults
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SanitizerWrapper()
        {
            
        }
        /// <summary>
        /// Make constructor for invalid Char vector
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SanitizerWrapper(string invalidCharacters)
        {
            _invalidCharacters = invalidCharacters;
            // With this constructor, length is not limited by default, as the maximum becomes
            // uint.MaxValue.
            _maxAllowedLength = uint.MaxValue;
        }
        /// <summary>
        /// Make constructor for all settings
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SanitizerWrapper(string invalidCharacters, char replacingCharacter, uint maxAllowedLength)
        {
            _invalidCharacters = invalidCharacters;
            _replacingCharacter = replacingCharacter;
            _maxAllowedLength = maxAllowedLength;
        }

        /// <summary>
        /// Validate string for the invalid chars.
        /// </summary>
        /// <param name="input">user input</param>
        /// <param name="exceptionCharacters">exception characters for length limited for the check some of the characters can remain</param>
        /// <returns>validation result and the</returns>
        public SanitizerError ValidateString(string input, string exceptionCharacters = null, uint maxAllowedLength = 0)
        {
            // A value of 0 means "use the configured maximum", so a limit of 0 cannot be asked for
            // here.
            return CharactersSanitizer.ValidateCustomInvalidCharsAndLength(input, _invalidCharacters, exceptionCharacters, maxAllowedLength == 0 ? _maxAllowedLength : maxAllowedLength);
        }

        /// <summary>
        /// Same as single string just list of the given strings
        /// </summary>
        /// <param name="input">user list of inputs</param>
        /// <param name="exceptionCharacters">exception characters for length excludes to the specified characters</param>
        /// <param name="maxAllowedLength">max allowable length.</param>
        /// <returns>returns a list of the validation results</returns>
        public IEnumerable<SanitizerError> ValidateStrings(IEnumerable<string> input, string exceptionCharacters = null, uint maxAllowedLength = 0)
        {
            // Evaluated lazily: each string is validated only as the result is enumerated, with
            // the settings in force at that time.
            return input.Select(str => ValidateString(str, exceptionCharacters, maxAllowedLength));
        }

        /// <summary>
        /// Sanitize provided string with current setup
        /// </summary>
        /// <param name="input">input</param>
        /// <param name="invalidCharacters">invalid characters that are</param>
        public string SanitizeString(string input, string invalidCharacters = null, char replacingCharacter = '\0')
        {
            // A null character list or '\0' means "use the configured one", so '\0' itself cannot
            // be the replacement.
            return CharactersSanitizer.SanitizedCustom(input, invalidCharacters ?? _invalidCharacters, replacingCharacter == '\0' ? _replacingCharacter : replacingCharacter);
        }

        /// <summary>
        /// Sanitize list
        /// </summary>
        /// <param name="input">user input</param>
        public IEnumerable<string> SanitizeStrings(IEnumerable<string> input, string invalidCharacters = null, char replacingCharacter = '\0')
        {
            // Deferred like ValidateStrings; a null input throws from Select at once.
            return input.Select(str => SanitizeString(str, invalidCharacters, replacingCharacter));
        }
    }
}

namespace VideoOS.Mobile.Helpers
{
    /// <summary>
    /// A wise manager for the efforts of common input (or any) strings cleansing.
    /// </summary>
    public interface ISanitizerConfiguration
    {
        /// <summary> Gets or sets the invalid characters. </summary>
        string InvalidCharacters { get; set; }
        /// <summary> Gets or sets the replacing character. </summary>
        char ReplacingCharacter { get; set; }
        /// <summary> Gets or sets the maximum length of the allowed. </summary>
        uint MaxAllowedLength { get; set; }
    }

    /// <summary> Values that represent sanitizer errors. </summary>
    public enum SanitizerError
    {
        /// <summary> An enum constant representing the no error option. </summary>
        NoError,
        /// <summary> An enum constant representing the String too long option. </summary>
        StringTooLong,
        /// <summary> An enum constant representing the invalid characters option. </summary>
        InvalidCharacters,
        /// <summary> An enum constant representing the invalid input string option. </summary>
        InvalidInputString,
    }
}

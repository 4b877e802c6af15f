/*
 * Checks in two regex passes whether a string has email-address form. The first pass rewrites
 * everything after the first '@' into its ASCII form through DomainMapper. The second pass tests
 * the result against a pattern for the local part and for a host name or bracketed IPv4 literal.
 * Any exception, such as a regex timeout or a domain that IdnMapping rejects, makes the result
 * false.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace VideoOS.Mobile.TwoStepsVerification.EMailProvider
{
    public static class EMailValidator
    {
        public static bool IsValidEmail(string strIn)
        {
            if (string.IsNullOrEmpty(strIn))
                return false;

            // Use IdnMapping class to convert Unicode domain names. 
            try
            {
                strIn = Regex.Replace(strIn, @"(@)(.+)$", DomainMapper,
                                      RegexOptions.None, TimeSpan.FromMilliseconds(200));
            }
            catch
            {
                return false;
            }

            // Return true if strIn is in valid e-mail format. 
            try
            {
                return Regex.IsMatch(strIn,
                       @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                       @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                       RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch
            {
                return false;
            }
        }

        private static string DomainMapper(Match match)
        {
            // IdnMapping class with default property values.
            IdnMapping idn = new IdnMapping();

            // Group 1 is the '@' itself and group 2 is the rest of the string. GetAscii throws on
            // an invalid label, and the caller's catch turns that into false.
            string domainName = match.Groups[2].Value;
            domainName = idn.GetAscii(domainName);

            return match.Groups[1].Value + domainName;
        }
    }

}

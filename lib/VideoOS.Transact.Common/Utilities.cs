// The transaction add-on's helpers (VideoOS.Transact.Common.Utilities): match patterns as regular expressions, and
// the control characters that a definition may omit.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using VideoOS.Transact.Common.Configuration;

namespace VideoOS.Transact.Common.Utilities
{
    public static class RegularExpressionHelper
    {
        /// <summary>Exact text, wildcards ('*' any run, '?' one character) or a regular expression, as one regex.</summary>
        public static Regex PatternToRegularExpression(MatchType matchType, string pattern)
        {
            switch (matchType)
            {
                case MatchType.Wildcards:
                    return new Regex(Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", "."));
                case MatchType.RegularExpression:
                    return new Regex(pattern);
                default:
                    return new Regex(Regex.Escape(pattern));
            }
        }
    }

    public interface ISpecialCharacterRetriever
    {
        IEnumerable<TransactFilter> Retrieve();
    }

    /// <summary>The ASCII control characters (0x00-0x1F, 0x7F), each as a filter that drops it.</summary>
    public class SpecialCharacterRetriever : ISpecialCharacterRetriever
    {
        public IEnumerable<TransactFilter> Retrieve() =>
            Enumerable.Range(0, 0x20).Concat(new[] { 0x7F })
                .Select(c => new TransactFilter("<" + c.ToString("X2") + ">", FilterAction.None, null));
    }
}

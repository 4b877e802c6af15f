/*
 * Checks the transaction runner and the dictionary helpers from the portable library. A journaling
 * step records every Execute and Rollback call, so the tests can assert the exact order in which
 * steps ran and were undone. The dictionary test mirrors how settings are compared and merged.
 */
using System.Collections.Generic;
using System.Linq;
using VideoOS.Mobile.Portable;
using VideoOS.Mobile.Portable.Utilities;
using VideoOS.Mobile.Portable.Utilities.Transaction;
using Xunit;

namespace VideoOS.Mobile.Portable.Tests
{
    public class PortableTests
    {
        /// <summary>
        /// A step that logs each call into a shared journal. Execute returns the configured
        /// outcome, and Rollback always succeeds.
        /// </summary>
        private class Step : ITransactionStep
        {
            private readonly List<string> _journal;
            private readonly string _name;
            private readonly bool _succeeds;

            public Step(List<string> journal, string name, bool succeeds, bool rollbackOnFailure = true)
            {
                _journal = journal;
                _name = name;
                _succeeds = succeeds;
                RollbackOnFailure = rollbackOnFailure;
            }

            public bool RollbackOnFailure { get; }
            public bool Execute() { _journal.Add("do " + _name); return _succeeds; }
            public bool Rollback() { _journal.Add("undo " + _name); return true; }
        }

        [Fact]
        public void TransactionRollsBackDoneStepsInReverseUnlessTheFailedStepAllowsIt()
        {
            var journal = new List<string>();
            var transaction = new Transaction();
            transaction.Steps.Add(new Step(journal, "a", true));
            transaction.Steps.Add(new Step(journal, "b", false, rollbackOnFailure: false));
            transaction.Steps.Add(new Step(journal, "c", true));
            // Step b fails, but its RollbackOnFailure is false, so nothing is undone and c still
            // runs.
            Assert.Equal(TransactionResult.NoRollbackPerformed, transaction.Execute());
            Assert.Equal(new[] { "do a", "do b", "do c" }, journal);

            journal.Clear();
            transaction.Steps.Add(new Step(journal, "d", false));
            // The same transaction runs again from step a. Step d fails with rollback allowed, so
            // the steps that succeeded are undone in reverse order: c, then a. Step b, which had
            // failed, is not undone.
            Assert.Equal(TransactionResult.RollbackPerformed, transaction.Execute());
            Assert.Equal(new[] { "do a", "do b", "do c", "do d", "undo c", "undo a" }, journal);
        }

        [Fact]
        public void DictionaryRulesOfTheAuditAndReportMerges()
        {
            var oldSettings = new Dictionary<string, string> { ["1"] = "x", ["2"] = "y" };
            var newSettings = new Dictionary<string, string> { ["2"] = "z", ["3"] = "w" };

            // Keys in the new settings that are missing from the old ones: only 3.
            Assert.Equal(new[] { "3" }, newSettings.SafeExcept(oldSettings));
            // Shared keys whose values the predicate reports as different: 2 went from y to z.
            Assert.Equal(new[] { "2" }, newSettings.SafeIntersect(oldSettings, (a, b) => a != b));
            // A null other dictionary acts as empty, so every new key comes back.
            Assert.Equal(new[] { "2", "3" }, newSettings.SafeExcept(null));

            var report = new Dictionary<string, string> { ["2"] = "old" };
            // With false, the existing key 2 keeps "old"; with true, the incoming value replaces
            // it.
            report.AddRange(newSettings, false);
            Assert.Equal("old", report["2"]);
            report.AddRange(newSettings, true);
            Assert.Equal("z", report["2"]);
            // Every character of the custom set is replaced by the given character.
            Assert.Equal("a_b_c", CharactersSanitizer.SanitizedCustom("a<b'c", "<>'", '_'));
        }
    }
}

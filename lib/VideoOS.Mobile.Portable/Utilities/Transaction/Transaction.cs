using System;
using System.Collections.Generic;

namespace VideoOS.Mobile.Portable.Utilities.Transaction
{
    public enum TransactionResult
    {
        /// <summary>Every step succeeded.</summary>
        Success,
        /// <summary>A step that may fail without harm failed; nothing was undone and the later steps ran.</summary>
        NoRollbackPerformed,
        /// <summary>A step failed and the steps done before it were undone.</summary>
        RollbackPerformed,
        /// <summary>A step failed and undoing the steps before it failed too.</summary>
        RollbackFailed
    }

    /// <summary>
    /// One undoable change. RollbackOnFailure false: its failure does not undo the steps before it.
    /// </summary>
    public interface ITransactionStep
    {
        bool RollbackOnFailure { get; }
        bool Execute();
        bool Rollback();
    }

    public interface ITransaction
    {
        IList<ITransactionStep> Steps { get; }
        TransactionResult Execute();
    }

    /// <summary>
    /// Runs the steps in order; when a step fails that needs it, the steps done so far are rolled back in reverse order.
    /// </summary>
    public class Transaction : ITransaction
    {
        public IList<ITransactionStep> Steps { get; } = new List<ITransactionStep>();

        public TransactionResult Execute()
        {
            var result = TransactionResult.Success;
            var done = new Stack<ITransactionStep>();
            foreach (var step in Steps)
            {
                if (Run(step.Execute, "Execute"))
                {
                    done.Push(step);
                    continue;
                }
                if (!step.RollbackOnFailure)
                {
                    result = TransactionResult.NoRollbackPerformed;
                    continue;
                }
                var rolledBack = true;
                while (done.Count > 0)
                    rolledBack &= Run(done.Pop().Rollback, "Rollback");
                return rolledBack ? TransactionResult.RollbackPerformed : TransactionResult.RollbackFailed;
            }
            return result;
        }

        private static bool Run(Func<bool> action, string what)
        {
            try
            {
                return action();
            }
            catch (Exception ex)
            {
                Log.Log.Error("Transaction." + what, ex.Message);
                return false;
            }
        }
    }
}

/*
 * Base for chained rule sets that decide, for each XML node path, whether the value from a new
 * file is used. Subclasses register paths with RegisterNodeToOverwrite and report the
 * configuration file version they apply to. SetSuccessor links another Rules object, and a path
 * not found here is asked of the next one in the chain.
 */
using System;
using System.Collections.Generic;

namespace VideoOS.Installer.Common.Utilities
{
    public abstract class Rules
    {
        private Rules successor;
        private HashSet<string> forceNewFileNodePaths;

        protected Rules()
        {
            forceNewFileNodePaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        public void SetSuccessor(Rules successorRules)
        {
            successor = successorRules;
        }

        public abstract Version ConfigurationFileVersion { get; }

        /// <summary>
        /// Paths match ignoring case. Example: if this instance registered "a/b" and its successor
        /// registered "a/c", both of those return true, while "a/d" returns false at the end of the
        /// chain.
        /// </summary>
        public bool UseValueFromNewFile(string newFileNodePath)
        {
            if (forceNewFileNodePaths.Contains(newFileNodePath))
                return true;

            return successor != null && successor.UseValueFromNewFile(newFileNodePath);
        }

        protected void RegisterNodeToOverwrite(string nodePath)
        {
            forceNewFileNodePaths.Add(nodePath);
        }
    }
}

/*
 * Turns a non-eOk OdResult into a one-line message naming the caller's file, line and method, read
 * from the stack frame one level above GetStackInfo. eOk gives an empty string.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Teigha.Core;

namespace QualenixLib.Utils
{
    public static class QualenixDebug
    {
        public static string GetStackInfo(this OdResult result)
        {
            if (result == OdResult.eOk)
                return string.Empty;

            var stackFrame = new StackFrame(1, true);
            MethodBase method = stackFrame.GetMethod();
            string methodName = method != null ? method.Name : string.Empty;
            var fileName = Path.GetFileName(stackFrame.GetFileName());
            int line = stackFrame.GetFileLineNumber();

            return string.Format("Error {0}, file: {1}, line: {2}, method: {3}.", result, fileName, line, methodName);
        }
    }
}

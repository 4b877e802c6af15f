/*
 * Flattens an exception and everything nested in it into a list of text lines. ParseExceptionChain
 * walks the InnerException chain in a loop. It adds a code and description line for each OdError
 * and recurses into every non-null loader exception of a ReflectionTypeLoadException.
 * ExceptionToString collects those lines, appends the stack trace and joins them with newlines.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Teigha.Core;

namespace QualenixLib
{
    public static class ExceptionsHelper
    {
        public static void ParseExceptionChain(Exception ex, ref List<string> errors)
        {
            while (true)
            {
                errors.Add(ex.Message);
                // QUALENIX errors carry a result code and description beyond Message, so they get a
                // second line.
                var err = ex as OdError;
                if (err != null)
                {
                    OdResult code = err.code();
                    string description = err.description();
                    var errMsg = string.Format("QUALENIX Exception {0}. Description: {1}",
                        code,
                        description);
                    errors.Add(errMsg);
                }

                // Loader exceptions are parsed depth-first before moving on to this exception's
                // InnerException, so their lines sit between the outer message and the inner one.
                var loadEx = ex as ReflectionTypeLoadException;
                if (loadEx != null)
                {
                    foreach (var loaderException in loadEx.LoaderExceptions)
                        if (loaderException != null)
                            ParseExceptionChain(loaderException, ref errors);
                }

                if (ex.InnerException == null)
                    break;
                ex = ex.InnerException;
            }
        }

        public static string ExceptionToString(Exception ex)
        {
            var allExMsgs = new List<string>();
            ParseExceptionChain(ex, ref allExMsgs);
            // Only the outermost exception's stack trace is added, and it always comes last.
            allExMsgs.Add(ex.StackTrace);
            return string.Join(Environment.NewLine, allExMsgs.ToArray());
        }
    }
}

/*
 * Turns an exception into text. It collects messages from the whole inner-exception chain, the
 * code and description of each OdError, and the loader exceptions of a
 * ReflectionTypeLoadException, then the outermost stack trace.
 */
using System;
using System.Collections.Generic;
using WelveDex;
using Teigha.Core;

namespace WelveDex.Helpers
{
	internal static class ExceptionsHelper
	{
		public static void ParseExceptionChain(Exception ex, ref List<string> errors)
		{
			while (true)
			{
				errors.Add(ex.Message);
				var odex = ex as OdError;
				if (odex != null)
				{
					var result = odex.code();
					var description = odex.description();
					var errorString = string.Format(Resources.ExceptionsHelper_ParseExceptionChain_QUALENIX_Exception__0___Description___1_, result, description);
					errors.Add(errorString);
				}
				var reflectionException = ex as System.Reflection.ReflectionTypeLoadException;
				if (reflectionException != null)
				{
					var loaderExceptions = reflectionException.LoaderExceptions;
					foreach (var loaderException in loaderExceptions)
						ParseExceptionChain(loaderException, ref errors);
				}
				if (ex.InnerException != null)
					ex = ex.InnerException;
				else
					break;
			}
		}

		internal static string ExceptionToString(Exception ex)
		{
			List<string> errors = new List<string>();
			ParseExceptionChain(ex, ref errors);
			// Only the outermost stack trace is added. An exception with one inner exception gives
			// the outer message, the inner message, then this trace.
			errors.Add(ex.StackTrace);
			return string.Join(Environment.NewLine, errors.ToArray());
		}
	}
}

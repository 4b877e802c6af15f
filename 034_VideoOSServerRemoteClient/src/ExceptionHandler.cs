/*
 * Logs a service-call exception: it runs the optional trace callback, then writes the exception
 * text as an error entry to the Application event log under the RCServer source.
 */
using System;
using System.Diagnostics;
using VideoOS.Management.Common;

namespace VideoOS.Server.RemoteClient
{
    internal class ExceptionHandler : IWebServiceManagerExceptionHandler
    {
        public bool HandleException(Exception ex, Action exceptionTraceCall)
        {
            if (exceptionTraceCall != null) exceptionTraceCall();

            try
            {
                if (ex == null) { return false; }

                // Registering the source when it is absent can fail, for example without enough
                // rights; such failures are swallowed, except running out of memory.
                if (!EventLog.SourceExists("RCServer"))
                {
                    EventLog.CreateEventSource("RCServer", "Application");
                }

                using (EventLog eventLog = new EventLog())
                {
                    eventLog.Source = "RCServer";
                    eventLog.WriteEntry(ex.ToString(), EventLogEntryType.Error);
                    eventLog.Close();
                }
            }
            catch (OutOfMemoryException) { throw; }
            catch
            {
                //nothing we can do about it
            }

            // Returns false on every path, including a null exception.
            return false;
        }
    }
}

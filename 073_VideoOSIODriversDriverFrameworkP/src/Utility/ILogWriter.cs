/*
 * Contract for writing a single text entry to a log.
 */
namespace VideoOS.IO.Drivers.DriverFrameworkProcess.Utility
{
    public interface ILogWriter
    {
        void WriteEntry(string text);
    }
}

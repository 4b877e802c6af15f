/*
 * Contract combining text, a level name and a timestamp into one log string.
 */
namespace VideoOS.IO.Drivers.DriverFrameworkProcess.Utility
{
    using System;

    public interface ILogFormatter
    {
        string Format(string text, string logLevel, DateTime timestamp);
    }
}

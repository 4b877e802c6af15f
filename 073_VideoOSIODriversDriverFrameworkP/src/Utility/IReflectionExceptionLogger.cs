/*
 * Contract for recording an exception; PluginLoader reports the loading failures it catches
 * through it.
 */
namespace VideoOS.IO.Drivers.DriverFrameworkProcess.Utility
{
    using System;

    public interface IReflectionExceptionLogger
    {
        void Log(Exception ex);
    }
}

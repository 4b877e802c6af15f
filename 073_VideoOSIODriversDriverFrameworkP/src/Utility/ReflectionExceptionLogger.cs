namespace VideoOS.IO.Drivers.DriverFrameworkProcess.Utility
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using VideoOS.Diagnostics.Logging;

    /// <summary>
    /// Logs errors met while loading driver libraries; for a type load failure each loader
    /// exception is logged as well, since they name the missing dependency.
    /// </summary>
    public class ReflectionExceptionLogger : IReflectionExceptionLogger
    {
        private readonly ILog _log;
        private readonly string _format;

        public ReflectionExceptionLogger(ILog log, string format)
        {
            _log = log ?? throw new ArgumentNullException(nameof(log));
            _format = format ?? "{0}";
        }

        public void Log(Exception ex)
        {
            _log.LogError(string.Format(CultureInfo.InvariantCulture, _format, ex.Message));
            if (ex is ReflectionTypeLoadException typeLoadException)
            {
                foreach (var loaderException in typeLoadException.LoaderExceptions)
                {
                    if (loaderException != null)
                        _log.LogError(string.Format(CultureInfo.InvariantCulture, _format, loaderException.Message));
                }
            }
        }
    }
}

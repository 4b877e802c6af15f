/*
 * Base for classes that control the recorder Windows service: starting, stopping and reading its
 * status by a service name built from the OEM recorder service name plus an optional instance
 * suffix. All three operations serialize on one lock object. Start and stop failures become a
 * warning passed to the subclass's PresentInfo, while status reads let exceptions reach the
 * caller. A static helper decides whether changed server settings call for registering again.
 */
using System;
using System.Globalization;
using System.ServiceProcess;
using VideoOS.Common.Helper;
using VideoOS.Common.Integration;

namespace Recorder.UACParts
{
    /// <summary>
    /// This class contains basic service logic - start/stop/get status
    /// </summary>
    public abstract class ServerLogic
    {
        protected IOemResources OemResource { get; private set; }
        /// <summary>
        /// Protected so subclasses can take the same lock.
        /// </summary>
        protected object Locker { get; } = new object();

        protected ServerLogic(IOemResources oemResources)
        {
            OemResource = oemResources;
        }

        protected void StartService(string instance)
        {
            try
            {
                lock (Locker)
                {
                    // A null or empty instance means the default service; otherwise the name is
                    // the base name, a space and the instance, so instance 2 gives the base name
                    // followed by " 2". Start returns without waiting for the service to reach
                    // Running.
                    using (var controller = new ServiceController(string.IsNullOrEmpty(instance) ? OemResources.Instance.Recorder.ServiceName : OemResources.Instance.Recorder.ServiceName + " " + instance))
                    {
                        controller.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                // Prefers the inner exception's message, which carries the underlying Win32 reason
                // when ServiceController wraps one.
                var message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                var statusMessage = string.Format(CultureInfo.CurrentCulture, TextResources.TrayIconServiceStatusNotStarted, message);
                PresentInfo(true, statusMessage);
            }
        }

        protected abstract void PresentInfo(bool isWarningOrError, string text);
        protected void StopService(string instance)
        {
            try
            {
                lock (Locker)
                {
                    using (var controller = new ServiceController(string.IsNullOrEmpty(instance) ? OemResources.Instance.Recorder.ServiceName : OemResources.Instance.Recorder.ServiceName + " " + instance))
                    {
                        controller.Stop();
                    }
                }
            }
            catch (Exception ex)
            {
                var message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                var statusMessage = string.Format(CultureInfo.CurrentCulture, TextResources.TrayIconServiceStatusNotStopped, message);
                PresentInfo(true, statusMessage);
            }
        }

        protected ServiceControllerStatus GetServerStatus(string instance)
        {
            lock (Locker)
            {
                using (var controller = new ServiceController(string.IsNullOrEmpty(instance) ? OemResources.Instance.Recorder.ServiceName : OemResources.Instance.Recorder.ServiceName + " " + instance))
                {
                    // Exceptions such as those for a nonexistent service are not caught here and
                    // reach the caller.
                    return controller.Status;
                }
            }
        }

        protected static bool RegistrationRequired(RecorderConfigSettings oldSettings, string newHostName, int serverPort)
        {
            if (oldSettings == null)
                throw new ArgumentNullException(nameof(oldSettings));
            if (newHostName == null)
                throw new ArgumentNullException(nameof(newHostName));

            // The new host is trimmed and compared case-insensitively: old host rec01 with port
            // 7563 against " REC01 " with 7563 gives false, while any port difference gives true.
            return !oldSettings.ServerHostName.Equals(newHostName.Trim(), StringComparison.OrdinalIgnoreCase) || oldSettings.ServerPort != serverPort;
        }
    }
}

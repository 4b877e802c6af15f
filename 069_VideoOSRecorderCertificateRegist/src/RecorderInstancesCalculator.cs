/*
 * Counts the installed Recording server instances and derives a service name for each. The count
 * comes from Windows services whose display name starts with the recorder service name, with the
 * "traycontrollerinstances" app setting as a fallback. The result is cached in a static field
 * shared by every caller in the process.
 */
using System.Collections.Generic;
using VideoOS.Common.Integration;
using System;
using System.ComponentModel;
using VideoOS.Common.EnvironmentServices;
using System.ServiceProcess;
using System.Configuration;
using static System.FormattableString;

namespace VideoOS.Recorder.CertificateRegistration
{
    public static class RecorderInstancesCalculator
    {
        
        private static int _numberOfRecorderInstances = 0;

        public static int NumberOfRecorderInstances
        {
            get
            {
                // Zero means not yet computed, so a zero result is never cached and each access
                // repeats the service scan.
                if (_numberOfRecorderInstances == 0)
                {
                    _numberOfRecorderInstances = CalculateNumberOfRecorderInstances();
                }
                return _numberOfRecorderInstances;
            }
        }

        public static IReadOnlyCollection<string> GetInstanceServiceNames(string baseServiceName)
        {
            var list = new List<string>();
            // Index 0 uses the base name unchanged; later indexes append a space and the index.
            for (int i = 0; i < NumberOfRecorderInstances; i++)
            {
                if (i == 0)
                {
                    list.Add(baseServiceName);
                }
                else
                {
                    list.Add(Invariant($"{baseServiceName} {i}"));
                }
            }

            return list;
        }

        //First count the installed recorder services.
        private static int CalculateNumberOfRecorderInstances()
        {
            var instances = 0;
            try
            {
                // A Win32Exception while listing or reading services is swallowed, keeping
                // whatever count was reached; a count of zero then triggers the fallback.
                var services = ServiceController.GetServices();
                foreach (var service in services)
                {
                    if (service.DisplayName.StartsWith(OemResources.Instance.Recorder.ServiceName, StringComparison.Ordinal))
                    {
                        instances++;
                    }
                }
            }
            catch (Win32Exception)
            {
            }

            //If no services were found, fall back to the tray controller application setting.
            if (instances == 0)
            {
                // A missing or non-numeric setting gives zero instances.
                if (!int.TryParse(ConfigurationManager.AppSettings.Get("traycontrollerinstances"), out instances))
                {
                    instances = 0;
                }
            }

            return instances;
        }
    }
}

/*
 * Runs one driver process by hosting DriverProcessServiceImplementation on a named pipe whose
 * address ends in the context id, then blocking while the host stays open. The using blocks
 * dispose the service before the host. Any exception is logged and also written to the console
 * rather than rethrown, so Execute simply returns.
 */
using System;
using System.Globalization;
using System.ServiceModel;

namespace VideoOS.IO.Drivers.DriverFrameworkProcess
{
    public class DriverProcess
    {
        private IDriverContext _driverContext;

        public DriverProcess(IDriverContext driverContext)
        {
            _driverContext = driverContext;
        }

        public void Execute()
        {
            try
            {
                using (var host = new ServiceHostProxy(typeof(DriverProcessServiceImplementation),
                new[] { new Uri(string.Format(CultureInfo.InvariantCulture, "net.pipe://localhost/{0}", _driverContext.Id.ToString())) }))
                {
                    using (DriverProcessService service = new DriverProcessService(_driverContext, host))
                    {
                        service.Start();

                        // This polls once a second and ends when the host leaves the Opened state,
                        // for example after the idle timer has called Stop.
                        while (service.IsAlive())
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

        private void LogError(Exception ex)
        {
            _driverContext.Log.LogError(string.Format(CultureInfo.InvariantCulture, "{0} Exception: {1}", GetType().Name, ex));
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} Exception: {1}", GetType().Name, ex));
        }
    }
}

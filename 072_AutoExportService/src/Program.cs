using System.ServiceProcess;

namespace AutoExportService
{
	static class Program
	{
		/// <summary>
		/// Runs the export manager service under the service control manager (mono-service here).
		/// </summary>
		static void Main()
		{
			ServiceBase.Run(new SmartExportManagerService());
		}
	}
}

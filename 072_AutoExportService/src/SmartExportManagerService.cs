/*
 * Runs a Windows service that receives export jobs addressed to this processing server, queues
 * them by end time, exports their recorded media one job at a time into dated folders, and deletes
 * old or oversized exports. OnStart starts a startup thread and a cleanup thread. The startup
 * thread connects, loads the shared configuration, registers this server, starts the Run loop,
 * subscribes to status messages and starts a ten-second status timer. Jobs go from the
 * ExportJobReceived handler into _pendingExportJobs, are moved by Run into _executingExportJobs
 * once their end date has passed, and are started by createCommandExportToDB. Its progress
 * callback removes each job and clears exportJobIsRunning so that Run can start the next one.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceProcess;
using System.Text;
using System.IO;
using System.Threading;
using System.Xml;
using System.Linq;
using VideoOS.Platform.Client;
using VideoOS.Platform;
using VideoOS.Platform.Data;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.SDK.Export;
using VideoOS.Platform.ConfigurationItems;
using SELRANO.ExportManager.Shared.Status;
using SELRANO.ExportManager.Shared.Logging;
using SELRANO.ExportManager.Shared.Configuration;
using SELRANO.ExportManager.Shared.Exporter;
using System.Reflection;
using System.Diagnostics;

namespace AutoExportService
{
	public class SmartExportManagerService : ServiceBase
	{
		const int SERVICE_ACCEPT_PRESHUTDOWN = 0x100;
		const int SERVICE_CONTROL_PRESHUTDOWN = 0xf;

		private string vers = "";
		private System.IO.FileSystemWatcher logFileSystemWatcher;
		private int _daysToKeepLogs = 60;
		/// <summary>
		/// Cleared just before Run starts and set by OnStop; Run reads it only at the top of each
		/// outer cycle.
		/// </summary>
		private bool _exportStopped = false;
		private Thread _thread;
		/// <summary>
		/// Created and connected by startupConnection, then passed to every export that
		/// createCommandExportToDB starts.
		/// </summary>
		private ExtendedDRARIVELSystemInfo _SystemInfo;
		/// <summary>
		/// The constructor replaces url, user and pass with the three entries from the local access
		/// file whenever that read returns non-null.
		/// </summary>
		private string url = "localhost";
		private string user = "";
		private string pass = "";
		private Thread startupThread;
		/// <summary>
		/// Stays true until startupConnection reaches its end; OnStop uses it to decide whether the
		/// startup thread has to be aborted.
		/// </summary>
		private bool _IsInitializing = true;
		private System.Threading.Timer statusTimer = null;
		/// <summary>
		/// Identity of this export service. The constructor loads it from the local server file, or
		/// startupConnection creates it when none exists. fileWatcherProcess waits until it becomes
		/// non-null.
		/// </summary>
		private SELRANO.ExportManager.Shared.ExportServerService processingServer = null;
		private ExportManagerConfiguration config = null;
		private Thread fileWatcherThread;
		/// <summary>
		/// Set by fileWatcherProcess when it starts and cleared by OnStop; ends both the wait loop
		/// and the cleanup loop in that thread.
		/// </summary>
		private bool serviceIsRunning = false;
		private CancellationTokenSource cancellationTokenSource;
		/// <summary>
		/// Set when this server was newly added to the shared processing-server list; the next
		/// status timer tick sends the registration message and clears the flag.
		/// </summary>
		private bool needToSendRegistrationMessage = false;

		/// <summary>
		/// Counts status timer ticks. At the sixth tick (6 × 10 s = 60 s) the uptime is logged and
		/// the counter resets to 0.
		/// </summary>
		private long _counter = 0;
		private DateTime startTimeService = DateTime.Now;


		/// <summary>
		/// Lets Run start only one export at a time. createCommandExportToDB sets it; it is cleared
		/// on a start failure there, or when the progress callback reports completion or an error.
		/// </summary>
		private bool exportJobIsRunning = false;
		/// <summary>
		/// Jobs still waiting, kept in ascending end-date order by addSortedExportJobToList; the
		/// list object itself also serves as the lock for pending-list access.
		/// </summary>
		List<ExportJobDefinition> _pendingExportJobs = new List<ExportJobDefinition>();
		/// <summary>
		/// Jobs whose end date has passed. Run always starts the one at index 0, and that job is
		/// removed when its export ends or fails to start.
		/// </summary>
		List<ExportJobDefinition> _executingExportJobs = new List<ExportJobDefinition>();
		/// <summary>
		/// The job handed to mediaExporter. The progress callback and the Fire methods read it, so
		/// it has to be assigned before the export starts.
		/// </summary>
		private ExportJobDefinition currentExportJob = null;

		private CalbeviaExportDriver.Exporter.MediaDBExporter mediaExporter = null;
		private DateTime exportedStartedTime = DateTime.MinValue;
		/// <summary>
		/// Text passed as the message of the next analytics event that a Fire method sends.
		/// </summary>
		private string actualMetatext = "";

		/// <summary>
		/// Starts at DateTime.MinValue so that the very first cleanup check in fileWatcherProcess
		/// passes its one-minute test at once.
		/// </summary>
		private long lastFileCheckTicks = DateTime.MinValue.Ticks;

		private System.ComponentModel.IContainer components = null;

		public SmartExportManagerService()
		{
			InitializeComponent();
			// Any failure while reading the local files is swallowed, so the service still starts
			// with its default connection values. Logging.Initialize comes last in this block, so
			// an exception from either read skips it.
			try
			{
				// The access file yields url, user and password as entries 0, 1 and 2; on a null
				// result localhost and the empty credentials stay in place.
				string[] retVal = LocalConfigReaderWriter.ReadLocalAccessConfiguration(ExportManagerConfiguration.confPath + ExportManagerConfiguration.confAccessFile);
				if (retVal != null)
				{
					url = retVal[0];
					user = retVal[1];
					pass = retVal[2];
				}

				// A null result leaves processingServer null, which makes startupConnection create
				// and register a new server identity.
				processingServer = LocalConfigReaderWriter.ReadLocalServerConfiguration(ExportManagerConfiguration.confPath + ExportManagerConfiguration.confServerIdFile);
				Logging.Initialize(Logging.LogEnvironment.ExportManagerService, true);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns quickly by moving the blocking connection and registration work to
		/// startupThread. fileWatcherThread starts in parallel and waits on its own until
		/// processingServer is available.
		/// </summary>
		protected override void OnStart(string[] args)
		{
			vers = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			Logging.getLoggingInstance().printOut("Starting Export Manager Service Version " + vers + "...", false);
			ThreadStart job = new ThreadStart(startupConnection);
			startupThread = new Thread(job);
			startupThread.Start();

			ThreadStart fWatcher = new ThreadStart(fileWatcherProcess);
			fileWatcherThread = new Thread(fWatcher);
			fileWatcherThread.Start();
		}

		/// <summary>
		/// Retries the connection every 2 s with no limit, so this thread blocks until the server
		/// answers. If the service stops first, OnStop aborts it because _IsInitializing is still
		/// true.
		/// </summary>
		private void startupConnection()
		{
			_IsInitializing = true;
			bool connected = false;
			_SystemInfo = new ExtendedDRARIVELSystemInfo();
			connected = _SystemInfo.Connect(url, user, pass, "Negotiate");
			Logging.getLoggingInstance().printOut("Connection to Calbevia Server established " + connected, false);
			while (!connected)
			{
				Thread.Sleep(2000);
				connected = _SystemInfo.Connect(url, user, pass, "Negotiate");
				Logging.getLoggingInstance().printOut("Connection to Calbevia Server established " + connected, false);
			}

			//	load config from Calbevia
			config = ExportManagerConfiguration.Instance(true);
			bool configChanged = false;
			// Reloads every 2 s for as long as the processing-server list could not be read and
			// the command service is not connected. When a current processing server is known, the
			// configuration is saved first on each pass.
			while (config.ReadProcessingServerInConfigurationFailed && !config.ServerCommandServiceConnected)
			{
				//  save new configuration
				if (config.CurrentProcessingServer != null)
				{
					configChanged = config.Save();
				}

				Thread.Sleep(2000);
				config.LoadConfiguration(false);
				Logging.getLoggingInstance().printOut("Configuration from Calbevia available and could been read " + connected, false);
			}

			// This loop can also end because the command service connected while the read still
			// failed. In that case registration and the Run thread are skipped, but the
			// subscriptions and the status timer below are still set up.
			if (!config.ReadProcessingServerInConfigurationFailed)
			{
				//	check if Analytics Event is setup for exporting  state
				checkIfAnalyticsEventsExists();

				// With no local identity, one is created: named "EM " plus the host name, with a
				// new GUID, a default export folder under common application data, 60 retain days
				// and a retain size of 100, which the cleanup treats as GB. It is stored locally
				// and in the shared configuration.
				if (processingServer == null)
				{
					string exportPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\BrateVik\\ER.ExportManager\\Export\\";
					int maxRetainDays = 60;
					int maxRetainSize = 100;
					//	create initial registration ExportService
					processingServer = new 
						SELRANO.ExportManager.Shared.ExportServerService(
							"EM " + Dns.GetHostName(), 
							Dns.GetHostName(), 
							Guid.NewGuid(), 
							exportPath, 
							maxRetainDays, 
							maxRetainSize);
					LocalConfigReaderWriter.WriteLocalServerConfiguration(
						ExportManagerConfiguration.confPath + ExportManagerConfiguration.confServerIdFile, processingServer);
					config.ProcessingServerList.Add(processingServer);
					config.CurrentProcessingServer = processingServer;
					//	save the configuration in VMS environment
					config.SaveProcessingServer();
					needToSendRegistrationMessage = true;
				}
				else // check if processing server already in config list
				{
					// Searches the shared list for the entry whose ServerId matches the local
					// identity.
					bool found = false;
					SELRANO.ExportManager.Shared.ExportServerService tmpSvr = null;
					foreach (var sv in config.ProcessingServerList)
					{
						if (sv.ServerId.Equals(processingServer.ServerId))
						{
							tmpSvr = sv;
							found = true;
							break;
						}
					}

					// The shared configuration lost this server, so the local identity is added
					// back and the registration message is queued for the next timer tick.
					if (!found) // if not we have to re-register the service 
					{
						Logging.getLoggingInstance().printOut("Reregister Processing Server " + processingServer.Name + " - " + processingServer.ServerId.ToString(), false);
						config.ProcessingServerList.Add(processingServer);
						//	save the configuration in VMS environment
						config.SaveProcessingServer();
						needToSendRegistrationMessage = true;
					}
					else // found -> update the registered entry
					{
						// The local export path and retention values overwrite the shared entry.
						// Because changed is true, that entry is saved on every start.
						bool changed = true;
						//	update processing server 
						tmpSvr.ExportPath = processingServer.ExportPath;
						tmpSvr.MaxRetainDays = processingServer.MaxRetainDays;
						tmpSvr.MaxRetainSize = processingServer.MaxRetainSize;

						//	save the configuration in VMS environment
						if (changed)
						{
							config.SaveProcessingServer();
							Logging.getLoggingInstance().printOut("Processing Server " + processingServer.Name + " - " + processingServer.ServerId.ToString() + " configuration was changed on Server Config!", false);
						}
						Logging.getLoggingInstance().printOut("Processing Server " + processingServer.Name + " - " + processingServer.ServerId.ToString() + " is registered!", false);
					}
				}

				Logging.getLoggingInstance().printOut("Readed Configuration for managed exports by this Service...", false);
				// Run processes the job queues only after registration, so it always has a
				// processingServer to report against.
				_exportStopped = false;
				_thread = new Thread(Run);
				_thread.Start();
			}
			Logging.getLoggingInstance().printOut("--------------------- SERVICE STARTED, Configuration Readed and related devices Started --------------------\n\n", true);

			//	register for event triggered and for configuration changed
			StatusMessage.Instance(true).EventTriggeredReceived += new EventHandler(SmartExportManagerService_EventTriggeredReceived);
			StatusMessage.Instance(true).ConfigurationChangedReceived += new EventHandler(SmartExportManagerService_ConfigurationChangedReceived);
			StatusMessage.Instance(true).ExportJobReceived += new EventHandler(SmartExportManagerService_ExportJobReceived);

			VideoOS.Platform.SDK.Export.Environment.Initialize();

			//	start timer for server status
			statusTimer = new Timer(statusTimerCallback, null, 0, 10000);
			_IsInitializing = false;
		}

		private void SmartExportManagerService_ConfigurationChangedReceived(object sender, EventArgs e)
		{
			updateConfig();
		}

		/// <summary>
		/// Waits 2 s, reloads the SDK configuration for the current site and ignores any failure.
		/// It then forces ReadProcessingServerInConfigurationFailed to true, so the loop reloads
		/// the export configuration at least once and retries every 2 s until a read succeeds. This
		/// blocks the thread that raised ConfigurationChangedReceived for that whole time.
		/// </summary>
		void updateConfig()
		{
			Logging.getLoggingInstance().printOut("Reloading dirty configuration...", false);
			Thread.Sleep(2000);
			
			try
			{
				VideoOS.Platform.SDK.Environment.ReloadConfiguration(VideoOS.Platform.EnvironmentManager.Instance.CurrentSite);
			}
			catch(Exception){ }

			//	wait for compleat config load --> it can happen that the Calbevia System is not ready in time for configuration load!
			config.ReadProcessingServerInConfigurationFailed = true;
			while (config.ReadProcessingServerInConfigurationFailed)
			{
				config.LoadConfiguration(false);
				if (config.ReadProcessingServerInConfigurationFailed)
				{
					Logging.getLoggingInstance().printOut("Configuration from Calbevia could not been read or is not available...  ", false);
					Thread.Sleep(2000);
				}
				else
				{
					Logging.getLoggingInstance().printOut("Configuration from Calbevia available and could been read ", false);
					config.ReadProcessingServerInConfigurationFailed = false;
				}
			}			
			Logging.getLoggingInstance().printOut("Configuration refreshed and restarted... Ready for managed export...", false);
		}

		/// <summary>
		/// Shutdown order: close messaging so that no new jobs or events arrive, stop the cleanup
		/// loop flag, abort the startup thread if it has not finished, dispose the status timer,
		/// then stop and abort Run. The cleanup thread gets 5 s to end before it is aborted.
		/// </summary>
		protected override void OnStop()
		{
			Logging.getLoggingInstance().printOut("Export Manager Service is now stopping...", false);
			StatusMessage.Instance(true).Close();
			serviceIsRunning = false;
			if (_IsInitializing)
			{
				try
				{
					startupThread.Abort();
				}
				catch (Exception) { }
			}

			//	shutdown status timer
			if (statusTimer != null)
			{
				statusTimer.Dispose();
			}

			_exportStopped = true;
			try
			{
				// _thread is null if startup never reached Run; the resulting exception is
				// swallowed here.
				_thread.Abort();
			}
			catch (Exception) { }

			try
			{
				if (fileWatcherThread != null)
				{
					// fileWatcherProcess sleeps 10 minutes between checks, so the 5 s Join
					// succeeds only when that thread is outside its sleep; otherwise Abort
					// interrupts it.
					if (!fileWatcherThread.Join(5000))
					{
						fileWatcherThread.Abort();
					}
				}
			}
			catch (Exception) { }
			Thread.Sleep(5000);
			Logging.getLoggingInstance().printOut("All Devices stopped and Service Shutdown finished...", false);
		}

		/// <summary>
		/// Runs on a thread-pool thread every 10 s. It publishes the job counts of this server and
		/// logs the uptime once a minute.
		/// </summary>
		private void statusTimerCallback(Object state)
		{
			// The registration message is sent outside the try block, before the status message of
			// the same tick.
			if (needToSendRegistrationMessage)
			{
				Logging.getLoggingInstance().printOut("Sending Re-registering of Processing Server " + processingServer.Name + " - " + processingServer.ServerId.ToString(), false);
				StatusMessage.sendProcessingServerRegistrationChangedMessage(processingServer,  true);
				needToSendRegistrationMessage = false;
			}

			try
			{
				_counter++;
				// Example: ticks 1 to 5 only send status; tick 6 logs an uptime such as "0 d 1 h 5
				// min" and the counter goes back to 0.
				if (_counter == 6)//Every 60 Seconds send infomessage
				{
					TimeSpan ts = DateTime.Now - startTimeService;
					Logging.getLoggingInstance().printOut("Export Manager Service is running since " + ts.Days.ToString() + " d " + ts.Hours.ToString() + " h " + ts.Minutes.ToString() + " min", false);
					_counter = 0;
				}

				//	update current export jobs count
				processingServer.CurrentExportJobsPending = _pendingExportJobs.Count;
				processingServer.CurrentExportJobsExecuting = _executingExportJobs.Count;
				//	send state message
				StatusMessage.Instance(true).sendServerStatusMessage(processingServer);
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Does the same count update and status send as the timer, but immediately, when a job
		/// enters the pending list or moves to execution.
		/// </summary>
		private void updateServerStatus()
		{
			//	update current export jobs count
			processingServer.CurrentExportJobsPending = _pendingExportJobs.Count;
			processingServer.CurrentExportJobsExecuting = _executingExportJobs.Count;
			//	send state message
			StatusMessage.Instance(true).sendServerStatusMessage(processingServer);
		}

		private void SmartExportManagerService_ExportJobReceived(object sender, EventArgs e)
		{
			// The job message arrives as the sender; jobs for other ServerIds are only logged.
			NewExportJobMessageData jobMsg = sender as NewExportJobMessageData;

			//	check if export job is for my service...
			if (jobMsg.ExportManagerServiceId.Equals(processingServer.ServerId))
			{
				// Duplicates are checked by ExportJobId against the pending list only. Either way
				// a JobPending notification is sent back.
				if (!jobIsAlreadyPending(jobMsg.ExportJobId))
				{
					//	set Status message
					StatusMessage.sendExportJobStatusNotification(
					jobMsg.ExportJobId,
					jobMsg.ExportManagerServiceId,
					DateTime.Now,
					StatusMessage.JobState.JobPending,
					"New Job received",
					jobMsg);

					Logging.getLoggingInstance().printOut("New Export Job received: " + jobMsg.Description + " adding to pending list!", false);

					// The description becomes a folder name, with characters that are not valid in
					// file names replaced by '_'.
					string descriptionDirectory = DirectoryNameHelper.MakeValidFileName(jobMsg.Description, '_', true);

					//	get last char of path
					string exportPathFinal = processingServer.ExportPath;
					// The job folder path is built by plain string concatenation, so the root has
					// to end with a backslash.
					if (!exportPathFinal.EndsWith("\\"))
					{
						exportPathFinal = processingServer.ExportPath + "\\";
					}

					//	create processing path if it not exists
					createExportDirectoryIfNotExists(exportPathFinal);

					//	create directory for export
					DateTime startLocal = jobMsg.StartDate.ToLocalTime();
					String exportObjectDirectory = exportPathFinal
						+ descriptionDirectory
						+ "\\"
						+ startLocal.Year.ToString("D4")
						+ startLocal.Month.ToString("D2")
						+ startLocal.Day.ToString("D2")
						+ "_"
						+ startLocal.Hour.ToString("D2")
						+ "_"
						+ startLocal.Minute.ToString("D2")
						+ "_"
						+ startLocal.Second.ToString("D2")
						+ "\\";

					//	build export object
					ExportJobDefinition exportJobObject = new ExportJobDefinition(exportObjectDirectory, jobMsg);

					// The lock is reentrant, so addSortedExportJobToList taking the same lock
					// again on this thread does not block.
					lock (_pendingExportJobs)
					{
						addSortedExportJobToList(exportJobObject);
					}

					//	every time a new job is inserted... send the status message
					updateServerStatus();
				}
				else
				{
					//	set Status message --> job is already in queue
					StatusMessage.sendExportJobStatusNotification(
					jobMsg.ExportJobId,
					jobMsg.ExportManagerServiceId,
					DateTime.Now,
					StatusMessage.JobState.JobPending,
					"Job is already in queue",
					jobMsg);
				}
			}
			else
			{
				Logging.getLoggingInstance().printOut("New Export Job received: " + jobMsg.Description + " --> Ignored as it targets another Export Manager Service. ", false);
			}
		}

		private void createExportDirectoryIfNotExists(String exportPathFinal)
		{
			try
			{
				if (!Directory.Exists(exportPathFinal))
				{
					Directory.CreateDirectory(exportPathFinal);
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Inserts the job before the first job whose end date is later than or equal to its own,
		/// keeping ascending order; on a tie the new job goes ahead of the existing ones. Example:
		/// end dates [10, 20, 30] with a new 20 gives index 1, the list [10, 20new, 20, 30], and a
		/// logged one-based position of 2.
		/// </summary>
		private void addSortedExportJobToList(ExportJobDefinition exportJob)
		{
			//	sorted list -> by end date
			lock (_pendingExportJobs)
			{
				if (_pendingExportJobs.Count == 0)
				{
					_pendingExportJobs.Add(exportJob);

					Logging.getLoggingInstance().printOut("New Export Job inserted in list: " + exportJob.NewExportJobMessage.Description + " has position 1 in Queue!", false);
				}
				else
				{
					int position = -1;

					for (int i = 0; i < _pendingExportJobs.Count; i++)
					{
						if (exportJob.NewExportJobMessage.EndDate.Ticks <= _pendingExportJobs[i].NewExportJobMessage.EndDate.Ticks)
						{
							position = i;
							break;
						}
					}

					// No later end date was found, so the job goes last and Count is already its
					// one-based position.
					if (position == -1)
					{
						_pendingExportJobs.Add(exportJob);
						position = _pendingExportJobs.Count;
					}
					else
					{
						_pendingExportJobs.Insert(position, exportJob);
						position++;
					}

					Logging.getLoggingInstance().printOut("New Export Job inserted in list: " + exportJob.NewExportJobMessage.Description + " has position " + position.ToString() + " in Queue!", false);
				}
			}
		}

		private bool jobIsAlreadyPending(Guid exportJobId)
		{
			lock (_pendingExportJobs)
			{
				foreach (ExportJobDefinition ej in _pendingExportJobs)
				{
					if (ej.NewExportJobMessage.ExportJobId.Equals(exportJobId))
					{
						return true;
					}
				}
			}
			return false;
		}



		/// <summary>
		/// The sender is an FQID. Every pending job whose EndEventId matches its ObjectId gets
		/// EndDate set to now, so Run's strict comparison with the current time moves it on its
		/// next cycle. The pending list is not re-sorted after this change.
		/// </summary>
		private void SmartExportManagerService_EventTriggeredReceived(object sender, EventArgs e)
		{
			FQID fqid = sender as FQID;
			//  Activate ExportJob --> set Endtime to now
			lock (_pendingExportJobs)
			{
				foreach (ExportJobDefinition ej in _pendingExportJobs)
				{
					if (ej.NewExportJobMessage.EndEventId.Equals(fqid.ObjectId))
					{
						ej.NewExportJobMessage.EndDate = DateTime.Now;
						Logging.getLoggingInstance().printOut("Export Job ready for execution as Event with id"+ej.NewExportJobMessage.EndEventId.ToString()+" was received: " + ej.NewExportJobMessage.Description + " setting end data to now!", false);
					}
				}
			}
		}

		/// <summary>
		/// Each cycle waits 10 s, moves every pending job whose end date has passed to the
		/// executing list, then drains that list one export at a time before the next cycle.
		/// </summary>
		private void Run()
		{
			while (!_exportStopped)
			{
				//	job: check for ready jobs 
				//		-> move to execute job
				Thread.Sleep(10000); 

				// Ready jobs are collected first so that the pending list is not changed while it
				// is being enumerated.
				List<ExportJobDefinition> moveToExec = new List<ExportJobDefinition>();
				//	lock pending List 
				lock (_pendingExportJobs)
				{
					foreach (ExportJobDefinition ej in _pendingExportJobs)
					{
						if (ej.NewExportJobMessage.EndDate.Ticks < DateTime.Now.Ticks)
						{
							moveToExec.Add(ej);
						}
					}
				}

				//	send new Process Server Status if a job is moved 
				bool serverStatusUpdate = false;
				// Both locks are held while moving, with _executingExportJobs taken outside, so
				// that no job is visible in both lists or in neither.
				lock (_executingExportJobs)
				{
					lock (_pendingExportJobs)
					{
						foreach (ExportJobDefinition ej in moveToExec)
						{
							Logging.getLoggingInstance().printOut("Export Job ready for execution: " + ej.NewExportJobMessage.Description+ " moving to execution queue!", false);

							_pendingExportJobs.Remove(ej);
							_executingExportJobs.Add(ej);
							//	job is moved to execution
							serverStatusUpdate = true;
						}
					}
				}

				if (serverStatusUpdate)
				{
					//	every time a job is moved to execution... send the status message
					updateServerStatus();
				}

				// Stays here until every executing job has ended, polling every 2 s, so pending
				// jobs that become ready meanwhile wait for the next outer cycle. A job starts
				// only when no export is running and a current processing server is configured;
				// otherwise the loop just keeps waiting.
				while (_executingExportJobs.Count > 0) 
				{
					if (config.CurrentProcessingServer != null)
					{
						if (!exportJobIsRunning)
						{
							Thread.Sleep(2000);
							createCommandExportToDB(_executingExportJobs[0]);
						}
					}
					Thread.Sleep(2000);
				}
			}
			_thread = null;
		}

		/// <summary>
		/// Marks an export as running, picks a free job folder, replaces any previous exporter and
		/// starts the export. Completion arrives later through mediaExporter_progressEventHandler.
		/// The returned status text is not used by Run.
		/// </summary>
		private string createCommandExportToDB(ExportJobDefinition exportJob)
		{
			exportJobIsRunning = true;

			currentExportJob = exportJob;
			StringBuilder ret = new StringBuilder();
			try
			{
				String exportPath = exportJob.ExportPath;

				//generate directory name for defined path
				int counter = 2;

				// When the job folder already exists, a suffix goes before its trailing backslash:
				// ...\_07_08_09\ becomes ...\_07_08_09_N_02\, then _N_03, and so on until a free
				// name is found.
				while (Directory.Exists(exportPath))
				{
					exportPath = exportJob.ExportPath.Insert(exportJob.ExportPath.Length - 1, "_N_" + counter.ToString("D2"));
					counter++;
				}

				exportJob.ExportPath = exportPath;
				Directory.CreateDirectory(exportJob.ExportPath);
				// The exporter writes into a Client Files subfolder. createInfoXmlFile later
				// places ExportInfo.xml in its parent, the job folder that the cleanup scans.
				exportJob.ExportPath = exportPath + "Client Files\\";
			}
			catch (Exception) { }

			try
			{
				// The previous exporter is detached before it is closed, so it no longer calls the
				// handler that now serves the new job.
				if (mediaExporter != null)
				{
					mediaExporter.progressEventHandler -= mediaExporter_progressEventHandler;
					mediaExporter.Close();
					mediaExporter = null;
				}

				mediaExporter = new CalbeviaExportDriver.Exporter.MediaDBExporter(exportJob.NewExportJobMessage.Description);
				exportedStartedTime = DateTime.Now;

				mediaExporter.progressEventHandler += mediaExporter_progressEventHandler;
				actualMetatext = exportJob.NewExportJobMessage.Description;
				// FireExportStarted reads currentExportJob and actualMetatext, which are both set
				// above.
				FireExportStarted();

				String centralizedCamName = exportJob.NewExportJobMessage.Description;

				mediaExporter.startExport(_SystemInfo,
					exportJob.NewExportJobMessage.CameraList,
					exportJob.NewExportJobMessage.EventDate,
					exportJob.NewExportJobMessage.StartDate,
					exportJob.NewExportJobMessage.EndDate,
					exportJob.ExportPath,
					exportJob.NewExportJobMessage.Compress,
					exportJob.NewExportJobMessage.Encrypt,
					exportJob.NewExportJobMessage.Password,
					centralizedCamName);
			}
			catch (Exception msg)
			{
				// mediaExporter may be null here if its construction threw; the inner catch
				// absorbs that. The job is then reported failed and removed, and the gate is
				// cleared so that Run can move on to the next job.
				try
				{
					mediaExporter.progressEventHandler -= mediaExporter_progressEventHandler;
					mediaExporter.Close();
					mediaExporter = null;
				}
				catch (Exception) { }
				Logging.getLoggingInstance().printOut("Exception on Export try: --> " + msg.Message.ToString(), false);

				actualMetatext = "Job " + currentExportJob.NewExportJobMessage.Description + " " + msg.Message;

				FireExportFailed();
				StatusMessage.sendExportJobStatusNotification(
					currentExportJob.NewExportJobMessage.ExportJobId,
					processingServer.ServerId,
					DateTime.Now,
					StatusMessage.JobState.JobFailed,
					"Job " + currentExportJob.NewExportJobMessage.Description + " has failed: " + msg.Message,
					currentExportJob.NewExportJobMessage);
				lock (_executingExportJobs)
				{
					_executingExportJobs.Remove(currentExportJob);
					exportJobIsRunning = false;
					currentExportJob = null;
				}
				return ret.Append("Exception on Export try: --> " + msg.Message).ToString();
			}
			ret.Append("Export started!");
			return ret.ToString();
		}

		/// <summary>
		/// Progress 0 to 99 without an error only logs. Progress of 100 or more, -1, or ErrorCode
		/// ends the export: the exporter is detached and closed and ExportInfo.xml is written, also
		/// on failure, so the cleanup can later find and age every attempted export. After that the
		/// job is reported done or failed.
		/// </summary>
		private void mediaExporter_progressEventHandler(object sender, CalbeviaExportDriver.Exporter.DBMediaExporterProgressEvent e)
		{
			//	error code or progress finished
			if (e.ErrorCode || e.Progress >= 100 || e.Progress == -1)
			{
				//	detach from event and close DB connection
				((sender as CalbeviaExportDriver.Exporter.MediaDBExporter)).progressEventHandler -= mediaExporter_progressEventHandler;
				((sender as CalbeviaExportDriver.Exporter.MediaDBExporter)).Close();

				createInfoXmlFile(currentExportJob);
			}

			//	no error and running
			if (!e.ErrorCode && e.Progress >= 0 && e.Progress < 100)
			{
				// Example log line: meta text, recording time, export path and "42%".
				string meta = (sender as CalbeviaExportDriver.Exporter.MediaDBExporter).MetaText + " " + (sender as CalbeviaExportDriver.Exporter.MediaDBExporter).RecordingTime + " " + (sender as CalbeviaExportDriver.Exporter.MediaDBExporter).ExportedPath + " " + e.Progress.ToString() + "%";
				Logging.getLoggingInstance().printOut(meta, false);
			}
			else
			{
				//	no error and finshed
				if (!e.ErrorCode && e.Progress >= 100)
				{
					// Only the hours, minutes and seconds of the elapsed span are shown; 1 h 2 m 3
					// s prints as "1h 2m 3s".
					TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - exportedStartedTime.Ticks);
					string meta = (sender as CalbeviaExportDriver.Exporter.MediaDBExporter).MetaText + " " + (sender as CalbeviaExportDriver.Exporter.MediaDBExporter).RecordingTime + " finished after " + ts.ToString("h'h 'm'm 's's'");
					Logging.getLoggingInstance().printOut(meta, false);
					actualMetatext = meta;

					FireExportFinished();
					StatusMessage.sendExportJobStatusNotification(
						currentExportJob.NewExportJobMessage.ExportJobId,
						processingServer.ServerId,
						DateTime.Now,
						StatusMessage.JobState.JobDone,
						"Job is done",
						currentExportJob.NewExportJobMessage);

					// Clearing exportJobIsRunning last, after removal and the status update, is
					// what lets Run's inner loop start the next job.
					lock (_executingExportJobs)
					{
						_executingExportJobs.Remove(currentExportJob);
						currentExportJob = null;
						//	trigger update of registration --> Update is only send on job finished -> no status messages inbetween!!!
						updateServerStatus();
						exportJobIsRunning = false;
					}
				}
				else//	error
				{
					if (e.ErrorCode || e.Progress < 0)
					{
						string meta = (sender as CalbeviaExportDriver.Exporter.MediaDBExporter).MetaText + " " + (sender as CalbeviaExportDriver.Exporter.MediaDBExporter).RecordingTime + " " + e.Progress.ToString() +
							" Error:" + e.ErrorMessage;
						Logging.getLoggingInstance().printOut(meta, false);
						actualMetatext = meta;
						FireExportFailed();
						StatusMessage.sendExportJobStatusNotification(
							currentExportJob.NewExportJobMessage.ExportJobId,
							processingServer.ServerId,
							DateTime.Now,
							StatusMessage.JobState.JobFailed,
							"Job has failed: " + e.ErrorMessage,
							currentExportJob.NewExportJobMessage);

						lock (_executingExportJobs)
						{
							_executingExportJobs.Remove(currentExportJob);
							currentExportJob = null;
							//	trigger update of registration --> Update is only send on job finished -> no status messages inbetween!!!
							updateServerStatus();
							exportJobIsRunning = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes ExportInfo.xml into the parent of the job's ExportPath, which is the job folder
		/// above Client Files. The cleanup reads these files through ExportInfo.CreateFromXml to
		/// decide retention; HasDeleteLock is always written as false here. Dates use
		/// DateTime.ToString, so their format follows the current culture.
		/// </summary>
		private void createInfoXmlFile(ExportJobDefinition currentExportJob)
		{
			DirectoryInfo di = new DirectoryInfo(currentExportJob.ExportPath);
			String xmlName = di.Parent.FullName + "\\ExportInfo.xml";

			XmlDocument doc = new XmlDocument();
			XmlElement rootEle = doc.CreateElement("ExportJob");
			doc.AppendChild(rootEle);

			XmlElement element = doc.CreateElement("Information");
			element.SetAttribute("Name", currentExportJob.NewExportJobMessage.Description);
			element.SetAttribute("Start", currentExportJob.NewExportJobMessage.StartDate.ToString());
			element.SetAttribute("End", currentExportJob.NewExportJobMessage.EndDate.ToString());
			element.SetAttribute("CommandDate", currentExportJob.NewExportJobMessage.EventDate.ToString());
			element.SetAttribute("HasDeleteLock", false.ToString());
			element.SetAttribute("IsCalbevia", currentExportJob.NewExportJobMessage.IsCalbevia.ToString());

			foreach (var x in currentExportJob.CameraItemList)
			{
				XmlElement cElement = doc.CreateElement("Camera");
				cElement.SetAttribute("Name", x.Name);
				cElement.SetAttribute("ID", x.FQID.ObjectId.ToString());
				element.AppendChild(cElement);
			}

			rootEle.AppendChild(element);
			doc.Save(xmlName);
		}

		/// <summary>
		/// Gives the name and description of each analytics event type. The Fire methods pick the
		/// name by index (0 started, 1 finished, 2 failed), and checkIfAnalyticsEventsExists
		/// matches existing definitions by that name.
		/// </summary>
		public static List<string[]> ALL_ANALYTICS_TYPES_STRINGS()
		{
			List<string[]> strings = new List<string[]>();
			strings.Add(new string[] { "Export Started", "Export has started." }); // Type 0
			strings.Add(new string[] { "Export Finished", "Export has successfully finished." }); // Type 1
			strings.Add(new string[] { "Export Failed", "Export stopped with error and failed." }); // Type 2
			return strings;
		}

		/// <summary>
		/// Creates every missing analytics event definition, matched by name, on the master site's
		/// management server. Each add is a server task that is polled with UpdateState until it
		/// reaches Error or Success, with no delay and no limit between polls.
		/// </summary>
		private void checkIfAnalyticsEventsExists()
		{
			VideoOS.Platform.ConfigurationItems.ManagementServer ms = new VideoOS.Platform.ConfigurationItems.ManagementServer(VideoOS.Platform.EnvironmentManager.Instance.MasterSite);
			foreach (string[] analyticsEventString in ALL_ANALYTICS_TYPES_STRINGS())
			{
				// Is type already added to VMS
				bool isAnalyticsEventAdded = false;
				foreach (VideoOS.Platform.ConfigurationItems.AnalyticsEvent ae in ms.AnalyticsEventFolder.AnalyticsEvents)
				{
					if (ae.Name.Equals(analyticsEventString[0]))
					{
						isAnalyticsEventAdded = true;
						break;
					}
				}

				if (!isAnalyticsEventAdded)
				{
					// add analyticsEvent
					VideoOS.Platform.ConfigurationItems.ServerTask ae = ms.AnalyticsEventFolder.AddAnalyticsEvent(analyticsEventString[0]);

					// poll and see if the Add operation has completed
					while (ae.State != VideoOS.Platform.ConfigurationItems.StateEnum.Error && ae.State != VideoOS.Platform.ConfigurationItems.StateEnum.Success)
					{
						Logging.getLoggingInstance().printOut("Trying to add AnalyticsEvent " + analyticsEventString[0] + "\t\t" + ae.State, false);
						ae.UpdateState();
					}

					if (ae.State == VideoOS.Platform.ConfigurationItems.StateEnum.Error)
					{
						Logging.getLoggingInstance().printOut("Adding AnalyticsEvent " + analyticsEventString[0] + " failed!\t\tError " + ae.ErrorText, false);
					}
					else if (ae.State == VideoOS.Platform.ConfigurationItems.StateEnum.Success)
					{
						// update the description of the newly added it - else its empty 
						VideoOS.Platform.ConfigurationItems.AnalyticsEvent analyticsEventNew = null;
						string path = ae.Path;
						analyticsEventNew = new VideoOS.Platform.ConfigurationItems.AnalyticsEvent(VideoOS.Platform.EnvironmentManager.Instance.MasterSite.ServerId, path);
						if (analyticsEventNew != null)
						{
							analyticsEventNew.Description = analyticsEventString[1];
							analyticsEventNew.Save();
						}
						Logging.getLoggingInstance().printOut("Analytics Event " + analyticsEventString[0] + " added.", false);
					}
				}
			}
		}

		/// <summary>
		/// Like the other Fire methods, this needs currentExportJob to be non-null, because it
		/// reads the job's path and cameras.
		/// </summary>
		internal void FireExportStarted()
		{
			Logging.getLoggingInstance().printOut("Fire exported started event!", false);
			sendEventMessageAsAnaylticsEvent(
				ALL_ANALYTICS_TYPES_STRINGS()[0][0], 
				"Export started", 
				actualMetatext, 
				currentExportJob.ExportPath, 
				currentExportJob.CameraItemList);
		}

		internal void FireExportFinished()
		{
			Logging.getLoggingInstance().printOut("Fire finished event!", false);
			sendEventMessageAsAnaylticsEvent(
				ALL_ANALYTICS_TYPES_STRINGS()[1][0],
				"Export finished", 
				actualMetatext, 
				currentExportJob.ExportPath, 
				currentExportJob.CameraItemList);
		}

		internal void FireExportFailed()
		{
			sendEventMessageAsAnaylticsEvent(
				ALL_ANALYTICS_TYPES_STRINGS()[2][0],
				"Export failed", 
				actualMetatext, 
				currentExportJob.ExportPath, 
				currentExportJob.CameraItemList);
			Logging.getLoggingInstance().printOut("Fire exported failed event!", false);
		}

		/// <summary>
		/// Sends an analytics event for a job's cameras. The first camera is the event source and
		/// every camera is added as a reference. The export path goes in CustomTag, Type carries
		/// the message text and Message carries the event definition name. Nothing is sent when the
		/// camera list is empty.
		/// </summary>
		private void sendEventMessageAsAnaylticsEvent(string analyticsEventName, string name, string message, string exportPath, List<Item> source)
		{
			if (source.Count > 0)
			{
				EventSource eventSource = new EventSource
				{
					FQID = source[0].FQID,
					Name = source[0].Name
				};

				EventHeader eventHeader = new EventHeader
				{
					ID = Guid.NewGuid(),
					Class = "AnalyticsEvent",
					Type = message,
					Timestamp = DateTime.Now,
					Message = analyticsEventName,
					Name = name,
					CustomTag = exportPath,
					Source = eventSource
				};

				ReferenceList refList = new ReferenceList();
				foreach (Item item in source)
				{
					Reference referenceDriver = new Reference();
					referenceDriver.FQID = item.FQID;
					refList.Add(referenceDriver);
				}

				VideoOS.Platform.Data.AnalyticsEvent ae = new VideoOS.Platform.Data.AnalyticsEvent()
				{
					EventHeader = eventHeader,
					Vendor = new Vendor { Name = "BrateVik" },
					ReferenceList = refList
				};

				EnvironmentManager.Instance.SendMessage(new Message("Server.NewEventCommand") { Data = ae });
			}
		}

		/// <summary>
		/// After 10 s, waits in 2 s steps for processingServer and returns if the service stops
		/// first, then makes sure the export root exists. Each cycle sleeps 10 minutes, which
		/// always exceeds the one-minute check interval, so the cleanup runs once per cycle.
		/// </summary>
		private void fileWatcherProcess()
		{
			
			serviceIsRunning = true;

			Thread.Sleep(10000);
			while (processingServer == null && serviceIsRunning)
			{
				Thread.Sleep(2000);
			}
			if (processingServer == null)
			{
				return;
			}
			createExportDirectoryIfNotExists(processingServer.ExportPath);

			// check for retain days and size
			while (serviceIsRunning)
			{
				if (lastFileCheckTicks + TimeSpan.FromMinutes(1).Ticks < DateTime.Now.Ticks)
				{
					Logging.getLoggingInstance().printOut("Check for cleanup Export Directory...", false);
					checkAllExportForRetainingDays();
					lastFileCheckTicks = DateTime.Now.Ticks;
				}

				Thread.Sleep(600000);
			}
		}

		/// <summary>
		/// Scans two levels under the export root: description folders, then job folders that
		/// contain ExportInfo.xml. Unlocked jobs older than MaxRetainDays by CommandDate are
		/// deleted; the other unlocked jobs are sized and queued oldest first, and locked jobs are
		/// only sized. If the total exceeds MaxRetainSize GB, the oldest unlocked folders are
		/// deleted until the total fits or none remain. The result is written to ProcessInfo.xml.
		/// </summary>
		private void checkAllExportForRetainingDays()
		{
			List<String> XMLPaths = new List<String>();
			String[] dirs = System.IO.Directory.GetDirectories(processingServer.ExportPath);

			//get subfolder dirs
			XMLPaths.Clear();
			XMLPaths.AddRange(dirs);

			//	check all directories for retain time
			var parentDir = new DirectoryInfo(processingServer.ExportPath);
			List<DirectoryInfo> deleteList = new List<DirectoryInfo>();
			SortedList<DateTime, DirectoryInfo> sList = new SortedList<DateTime, DirectoryInfo>();
			long freeableStorage = 0;
			long lockedStorage = 0;
			//	get configurations
			var maxRetainDays = processingServer.MaxRetainDays;
			var maxRetainSize = processingServer.MaxRetainSize;

			foreach (var path in XMLPaths)
			{
				var dirInfo = new DirectoryInfo(path);
				//	first dir contains all export jobs
				String[] subDirs = Directory.GetDirectories(path);

				foreach (var subPath in subDirs)
				{
					if (File.Exists(subPath + "\\ExportInfo.xml"))
					{
						try
						{

							XmlDocument doc = new XmlDocument();
							doc.Load(subPath + "\\ExportInfo.xml");
							var exportInfo = ExportInfo.CreateFromXml(doc);
							DirectoryInfo dirInfoParent = new DirectoryInfo(subPath);
							if (!exportInfo.HasDeleteLocked)
							{
								//	exceeds retain days is inserted in the delete list
								if (exportInfo.CommandDate.Ticks + TimeSpan.FromDays(maxRetainDays).Ticks < DateTime.Now.Ticks)
								{
									deleteList.Add(dirInfoParent);
								}
								else
								{
									//	add to sorted list by command date
									freeableStorage += DirectoryInfoHelper.GetDirectorySize(dirInfoParent);

									try
									{
										if (!sList.ContainsKey(exportInfo.CommandDate))
										{
											sList.Add(exportInfo.CommandDate, dirInfoParent);
										}
										else
										{
											// Equal command dates are shifted forward one tick at
											// a time, so every folder gets its own key in the
											// sorted list.
											DateTime key = exportInfo.CommandDate;
											while (sList.ContainsKey(key))
											{
												key = key.AddTicks(1);
											}

											sList.Add(key, dirInfoParent);
										}
									}
									catch (Exception)
									{
										//	never called; just in case there is a formatting or logical error
									}
								}
							}
							else
							{
								lockedStorage += DirectoryInfoHelper.GetDirectorySize(dirInfoParent);
							}
						}
						catch (Exception) { }
					}
				}
			}

			//	if retain day are exceeded -> delete all of them
			if (deleteList.Count > 0)
			{
				foreach (var D in deleteList)
				{
					try
					{
						D.Delete(true);
						Logging.getLoggingInstance().printOut(string.Format("Deleted directory -> retain time {0} days exceeded: {1}", maxRetainDays, D.FullName), 
							false);
					}
					catch (Exception e)
					{
						Logging.getLoggingInstance().printOut("Error deleting directory: " + D.FullName + ", Error: " + e.Message, false);
					}
				}
			}
			else
			{
				Logging.getLoggingInstance().printOut("No Export exceeded -> retain time of " + maxRetainDays.ToString() + " days", false);
			}

			//	Process Disk Information

			long maxRetainStorage = (long)maxRetainSize * 1024 * 1024 * 1024;
			string freeableStorageInfoSize = DirectoryInfoHelper.FormatSize(freeableStorage);
			string lockedStorageInfoSize = DirectoryInfoHelper.FormatSize(lockedStorage);
			long exportStorage = freeableStorage + lockedStorage;
			string exportStorageInfoSize = DirectoryInfoHelper.FormatSize(exportStorage);

			//	update diskInfo
			ProcessStorageInfo processStorageInfo = new ProcessStorageInfo(
				maxRetainStorage,
				freeableStorage,
				lockedStorage,
				"",
				false);

			// if size is exceeded... --> remove unlocked exports with oldest date
			// until space is available

			//	check for configured max storage size
			if (exportStorage > maxRetainStorage)
			{
				// loop until disc space is free enough	for operation
				while (exportStorage > maxRetainStorage && sList.Count > 0 && freeableStorage > 0)
				{
					Logging.getLoggingInstance().printOut(
						string.Format("Need to reduce storage size {0} GB exceeded: -> actual size is {1} freeable and {2} locked Storage - {3} in use",
						maxRetainSize,
						freeableStorageInfoSize,
						lockedStorageInfoSize,
						exportStorageInfoSize), false);

					var firstVal = sList.First();
					//	remove oldest dir
					try
					{
						// exportStorage is recomputed from the reduced freeable size, which is
						// what the loop condition tests.
						freeableStorage -= DirectoryInfoHelper.GetDirectorySize(firstVal.Value);
						exportStorage = freeableStorage + lockedStorage;
						processStorageInfo.FreeableStorage = freeableStorage;
						firstVal.Value.Delete(true);
						sList.RemoveAt(0);
						freeableStorageInfoSize = DirectoryInfoHelper.FormatSize(freeableStorage);
						exportStorageInfoSize = DirectoryInfoHelper.FormatSize(exportStorage);

						Logging.getLoggingInstance().printOut(
							string.Format("Deleted directory -> storage size {0} GB exceeded: {1} -> storage size after deletion is {2} freeable and {3} locked Storage - {4} in use",
						maxRetainSize,
						firstVal.Value.FullName,
						freeableStorageInfoSize,
						lockedStorageInfoSize,
						exportStorageInfoSize), false);

					}
					catch (Exception e)
					{
						Logging.getLoggingInstance().printOut("Error deleting directory: " + firstVal.Value.FullName + ", Error: " + e.Message, false);
					}

				}

				// Both outcomes of an exceeded limit set HasWarning; the message says whether the
				// deletions brought the total back under the maximum.
				if (exportStorage > maxRetainStorage)
				{
					Logging.getLoggingInstance().printOut(
						string.Format("ATTENTION: STORAGE IS UNDER PRESSURE -> storage size {0} GB exceeded: storage size is {1} freeable and {2} locked Storage - {3} in use",
						maxRetainSize,
						freeableStorageInfoSize,
						lockedStorageInfoSize,
						exportStorageInfoSize), false);

					processStorageInfo.Message = "Storage is under pressure - over max: ";
					processStorageInfo.HasWarning = true;
				}
				else
				{
					processStorageInfo.Message = "Storage is under pressure - near max: ";
					processStorageInfo.HasWarning = true;
				}
			}
			else
			{
				Logging.getLoggingInstance().printOut(
					string.Format("Exports did not exceeded -> max. retain storage of {0} GB - actual size is {1} freeable and {2} locked Storage - {3} in use",
					maxRetainSize,
					freeableStorageInfoSize,
					lockedStorageInfoSize,
					exportStorageInfoSize), false);
				processStorageInfo.Message = "Storage condition good: ";
				processStorageInfo.HasWarning = false;
			}

			string exportPathFinal = processingServer.ExportPath;

			// ProcessInfo.xml is placed directly in the export root, so the root path needs a
			// trailing backslash first.
			if (!exportPathFinal.EndsWith("\\"))
			{
				exportPathFinal = processingServer.ExportPath + "\\";
			}

			//	save process storage info
			processStorageInfo.CreateAndSaveXml(exportPathFinal + "ProcessInfo.xml"); 
			GC.Collect();
		}

		/// <summary>
		/// Disposes the component container when disposing is true, then lets ServiceBase release
		/// its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets the service name; the constructor calls this before reading any configuration.
		/// </summary>
		private void InitializeComponent()
		{
			this.ServiceName = "Smart Export Manager Service";
		}
	}
}

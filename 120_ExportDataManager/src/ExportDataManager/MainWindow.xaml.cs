using SELRANO.ExportManager.Shared;
using SELRANO.ExportManager.Shared.Configuration;
using SELRANO.ExportManager.Shared.Exporter;
using SELRANO.ExportManager.Shared.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using System.IO.Compression;
using System.Threading;
using System.Windows.Media.Imaging;
using System.Threading.Tasks;

namespace ExportDataManager
{
	/// <summary>
	/// Interaction logic for the export data manager window
	/// </summary>
	public partial class MainWindow : Window
	{
		#region Variables

		// Name of the exporter Windows service
		public static string SERVICE_NAME = "SmartExportManagerService";
		private List<string> exportedPaths = new List<string>();

		// ExportDataIcons
		private BitmapImage IconExport = ImageBitmapHelper.ConvertToBitmapImage(SELRANO.WPF.ExportDataManager.Properties.Resources.exporter);
		private BitmapImage IconFolder = ImageBitmapHelper.ConvertToBitmapImage(SELRANO.WPF.ExportDataManager.Properties.Resources.folder);
		private BitmapImage IconHome = ImageBitmapHelper.ConvertToBitmapImage(SELRANO.WPF.ExportDataManager.Properties.Resources.folder_home);
		private BitmapImage IconDoc = ImageBitmapHelper.ConvertToBitmapImage(SELRANO.WPF.ExportDataManager.Properties.Resources.folder_doc);
		private BitmapImage IconExportLocked = ImageBitmapHelper.ConvertToBitmapImage(SELRANO.WPF.ExportDataManager.Properties.Resources.exporter_locked);

		// ExportProcessingServer

		private ExportServerService processingServer;

		// Thread for directory watching and updating

		private FileSystemWatcher _FileSystemWatcher = new FileSystemWatcher();

		private string actualServiceStatus = "Service Unknown";

		private Thread thUpdateDirectory;

		private List<FileSystemEventArgs> _FileSystemArgsList = new List<FileSystemEventArgs>();
		private readonly object _lock = new object();
		private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

		/// for storing information to display
		private ProcessStorageInfo processStorageInfo;

		// Preview images

		private List<object[]> _ListPreviewImages = new List<object[]>();

		/// Selected preview image
		private int _SelectedPreviewImage = 0;

		// File copy

		private System.Windows.Forms.FolderBrowserDialog exportFolderBrowserDialog;

		// Filter Options

		private bool _FilterLockedOnly = false;

		private List<string> _FilterCameraNames = new List<string>();

		private string _FilterNote = string.Empty;

		#endregion Variables

		#region Constructor
		public MainWindow()
		{
			InitializeComponent();

			// Appends the assembly version to the window title.
			Title = Title + " - Vers. " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString();

			_BtnDel.Visibility = Visibility.Hidden;
			_BtnOpenLocation.Visibility = Visibility.Hidden;
			_BtnCopyExport.Visibility = Visibility.Hidden;
			_BtnOpenExport.Visibility = Visibility.Hidden;
			_ChkLockExport.Visibility = Visibility.Hidden;
			_BtnSaveNote.Visibility = Visibility.Hidden;
			_TxtExportNote.Visibility = Visibility.Hidden;

			// read access server
			LocalConfigReaderWriter.ReadLocalAccessConfiguration(ExportManagerConfiguration.confPath + ExportManagerConfiguration.confAccessFile);
			// Without a server configuration nothing below starts: no watcher, no tree scan and no
			// status polling.
			processingServer = LocalConfigReaderWriter.ReadLocalServerConfiguration(ExportManagerConfiguration.confPath + ExportManagerConfiguration.confServerIdFile);

			Logging.Initialize(Logging.LogEnvironment.Local, true);


			_TreeViewExportData.SelectedItemChanged += SelectedItem_Changed;


			// create FileSystemWatcher, the Thread for Updating, and Update the Directories that Supervised
			if (processingServer != null)
			{
				_Txt_ExportServiceName.Text = processingServer.Name + " - " + processingServer.ServerId.ToString();

				// The watcher covers the whole export folder tree. Only Changed events are
				// handled; creations, deletions and renames show up through the Changed event of
				// the parent folder.
				_FileSystemWatcher = new FileSystemWatcher(processingServer.ExportPath);
				_FileSystemWatcher.IncludeSubdirectories = true;
				_FileSystemWatcher.Changed += _FileSystemWatcher_Changed;

				ThreadStart thStart = new ThreadStart(updateExportedDirectories);
				thUpdateDirectory = new Thread(thStart);
				thUpdateDirectory.Start();

				// Update data for process storage and exporter service
				Task.Run(() => ProcessEventsAsync(_cancellationTokenSource.Token));
				// The service status is polled every 500 ms until the token is cancelled.
				Task.Run(() => checkServiceThread(_cancellationTokenSource.Token));
			}
		}

		#endregion Constructor

		/// <summary>
		/// Updates status text of the Smart Export Manager Service
		/// </summary>
		private async Task checkServiceThread(CancellationToken token)
		{
			while (!token.IsCancellationRequested)
			{
				string newActualSstatus = getActualServiceStatus();
				actualServiceStatus = newActualSstatus ?? "";

				if (newActualSstatus.Equals(actualServiceStatus))
				{
					actualServiceStatus = newActualSstatus;

					// The status text is matched by substring; both "Stopped" and "StopPending"
					// contain "stop", so the order of these checks decides which label is shown.
					if (actualServiceStatus.ToLower().Contains(ServiceControllerStatus.Running.ToString().ToLower()))
					{
						this.Dispatcher.Invoke(() => _Txt_ExportServiceStatus.Foreground = Brushes.DarkGreen);
						this.Dispatcher.Invoke(() => _Txt_ExportServiceStatus.Text = "Exporter Service running");
					}
					else if (actualServiceStatus.ToLower().Contains(ServiceControllerStatus.Stopped.ToString().ToLower()))
					{
						this.Dispatcher.Invoke(() => _Txt_ExportServiceStatus.Text = "Exporter Service stopped");
						this.Dispatcher.Invoke(() => _Txt_ExportServiceStatus.Foreground = Brushes.DarkRed);
					}
					else if (actualServiceStatus.ToLower().Contains("stopping"))
					{
						this.Dispatcher.Invoke(() => _Txt_ExportServiceStatus.Text = "Exporter Service stopping");
						this.Dispatcher.Invoke(() => _Txt_ExportServiceStatus.Foreground = Brushes.Yellow);
					}
					else if (actualServiceStatus.ToLower().Contains(ServiceControllerStatus.StopPending.ToString().ToLower()))
					{
						this.Dispatcher.Invoke(() => _Txt_ExportServiceStatus.Text = "Exporter Service stop pending");
						this.Dispatcher.Invoke(() => _Txt_ExportServiceStatus.Foreground = Brushes.Yellow);
					}
					else if (actualServiceStatus.ToLower().Contains("starting"))
					{
						this.Dispatcher.Invoke(() => _Txt_ExportServiceStatus.Text = "Exporter Service starting");
						this.Dispatcher.Invoke(() => _Txt_ExportServiceStatus.Foreground = Brushes.Yellow);
					}
					else if (actualServiceStatus.ToLower().Contains(ServiceControllerStatus.StartPending.ToString().ToLower()))
					{
						this.Dispatcher.Invoke(() => _Txt_ExportServiceStatus.Text = "Exporter Service start pending");
						this.Dispatcher.Invoke(() => _Txt_ExportServiceStatus.Foreground = Brushes.Yellow);
					}
					else if (actualServiceStatus.ToLower().Contains("not installed"))
					{
						this.Dispatcher.Invoke(() => _Txt_ExportServiceStatus.Text = "Exporter Service not installed!");
						this.Dispatcher.Invoke(() => _Txt_ExportServiceStatus.Foreground = Brushes.Orange);
					}
				}

				await Task.Delay(500);
			}
		}

		/// <summary>
		/// Return current status of Smart Export Manager Service
		/// </summary>
		public static string getActualServiceStatus()
		{
			try
			{
				using (ServiceController serviceController = new ServiceController(SERVICE_NAME))
				{
					if (serviceController == null)
					{
						return "not installed!";
					}

					return serviceController.Status.ToString();
				}
			}
			catch (ArgumentException) // Invalid service name
			{
				// An invalid name or an inaccessible service is shown as stopped; only
				// InvalidOperationException is reported as not installed.
				return ServiceControllerStatus.Stopped.ToString();
			}
			catch (System.ComponentModel.Win32Exception) // Service not accessible
			{
				return ServiceControllerStatus.Stopped.ToString();
			}
			catch (InvalidOperationException) // Service not installed
			{
				return "not installed!";
			}
		}

		// StatusInfo updates states

		/// Event Handler for updating data in the Data Tree View
		private void _FileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
		{
			// Runs on a FileSystemWatcher thread; the lock pairs with the one in
			// ProcessEventsAsync so events are never added while the queue is being swapped out.
			lock (_lock)
			{
				// Events under "Client Files" and for ProcessInfo.bak are dropped here, so preview
				// images and backup writes never reach the queue or trigger a tree rebuild.
				if (!e.FullPath.Contains("Client Files") && !e.Name.Equals("ProcessInfo.bak"))
				{
					_FileSystemArgsList.Add(e);
				}
			}
		}

		/// Event Handler for updating data in the Data Tree View (executed every 500 milliseconds)
		private async Task ProcessEventsAsync(CancellationToken token)
		{
			while (!token.IsCancellationRequested)
			{
				List<FileSystemEventArgs> eventList = null;

				lock (_lock)
				{
					if (_FileSystemArgsList.Count > 0)
					{
						// Copy the pending events and clear the queue under the lock, then handle
						// them outside it, so slow handling (Dispatcher calls, sleeps) does not
						// block the watcher callbacks.
						eventList = new List<FileSystemEventArgs>(_FileSystemArgsList);
						_FileSystemArgsList.Clear();
					}
				}

				if (eventList != null)
				{
					foreach (var e in eventList)
					{
						// One event that fails (e.g. its folder vanished meanwhile) must not end
						// this loop, or no later change would reach the tree.
						try
						{
							ExecuteFileSystemWatcherEvent(e);
						}
						catch (Exception ex) { }
					}
				}

				// Events are handled in batches at most every 500 ms; a burst of changes to one
				// file is handled as separate events within the same batch.
				await Task.Delay(500);
			}
		}

		#region Update Functions

		/// Function to execute FileSystemWatcher Events
		private void ExecuteFileSystemWatcherEvent(FileSystemEventArgs e)
		{
			// Three cases: ProcessInfo.xml refreshes the storage labels, ExportInfo.xml adds one
			// export node, and any other path outside "Client Files" is treated as a folder
			// created, changed or removed.
			if (e.Name.EndsWith("ProcessInfo.xml"))
			{
				// update info label for free space to add export
				updateProcessInfoState();
			}
			else if (e.Name.EndsWith("ExportInfo.xml")) // check for created or changed
			{
				if (e.ChangeType == WatcherChangeTypes.Created || e.ChangeType == WatcherChangeTypes.Changed)
				{
					try
					{
						// for Create and Change --> add or update new Exported Project

						// Set import backup running
						this.Dispatcher.Invoke(() => _ProgCopy.Visibility = Visibility.Visible);
						this.Dispatcher.Invoke(() => _TxtProg.Visibility = Visibility.Visible);
						this.Dispatcher.Invoke(() => _TxtProg.Text = "Updating Exported Project - New Export Project added...");

						XmlDocument xmlExportInfo = new XmlDocument();
						xmlExportInfo.Load(e.FullPath);

						// Derives the export folder and its profile folder from the XML path.
						// Example: "X:\Exports\ProfileA\Job1\ExportInfo.xml" gives exportFilePath
						// "X:\Exports\ProfileA\Job1", profile path "X:\Exports\ProfileA" and
						// profile name "ProfileA".
						string exportFilePath = e.FullPath.Replace("\\ExportInfo.xml", "");

						string exportProfilePath = exportFilePath.Substring(0, exportFilePath.LastIndexOf("\\"));
						var nodeProfileItemName = exportProfilePath.Substring(exportProfilePath.LastIndexOf("\\") + 1);
						// Profile nodes are found by their header text, so two tree nodes with the
						// same folder name return the first match.
						var nodeProfileItem = this.Dispatcher.Invoke(() => SearchTreeViewItemByHeaderText(_TreeViewExportData, nodeProfileItemName));

						bool addItem = true;
						if (nodeProfileItem == null)
						{
							try
							{
								// A missing profile node is attached under the first root item; if
								// the tree is still empty this throws and the export is not added
								// here.
								var mainItem = this.Dispatcher.Invoke(() => _TreeViewExportData.Items[0] as TreeViewItem);
								nodeProfileItem = this.Dispatcher.Invoke(() => CreateTreeViewItem(nodeProfileItemName, IconDoc));
								var diProfile = new DirectoryInfo(exportProfilePath);
								this.Dispatcher.Invoke(() => nodeProfileItem.Tag = diProfile);
								this.Dispatcher.Invoke(() => mainItem.Items.Add(nodeProfileItem));
							}
							catch (Exception ex2)
							{
								// The profile node could not be created, so the else branch below
								// falls back to a full rebuild.
								addItem = false;
							}
						}

						if (addItem)
						{
							string treeViewItemText = exportFilePath.Substring(exportFilePath.LastIndexOf("\\") + 1);
							var subDirItem = this.Dispatcher.Invoke(() => SearchTreeViewItem(nodeProfileItem, treeViewItemText));
							// Only exports not yet shown are added; an existing node keeps its old
							// ExportInfo.
							if (subDirItem == null)
							{
								ExportInfo exportInfo = ExportInfo.CreateFromXml(xmlExportInfo);

								DirectoryInfo diExport = new DirectoryInfo(exportFilePath);
								exportInfo.DirectoryInfo = diExport;

								BitmapImage iconBitmap = IconExport;
								if (exportInfo.HasDeleteLocked)
								{
									iconBitmap = IconExportLocked;
								}

								var nodeProjectItem = this.Dispatcher.Invoke(() => CreateTreeViewItem(exportFilePath.Substring(exportFilePath.LastIndexOf("\\") + 1), iconBitmap));

								this.Dispatcher.Invoke(() => nodeProjectItem.Tag = exportInfo);
								this.Dispatcher.Invoke(() => nodeProfileItem.Items.Add(nodeProjectItem));

								var selectedItem = this.Dispatcher.Invoke(() => _TreeViewExportData.SelectedItem) as TreeViewItem;

								// Update display if actual data was selected
								if (selectedItem != null)
								{
									// test for deselect and select to refresh data
									this.Dispatcher.Invoke(() => selectedItem.IsSelected = false);
									this.Dispatcher.Invoke(() => selectedItem.IsSelected = true);
								}

								// Set import backup finished
								Thread.Sleep(2000);
								this.Dispatcher.Invoke(() => _ProgCopy.Visibility = Visibility.Hidden);
								this.Dispatcher.Invoke(() => _TxtProg.Visibility = Visibility.Hidden);
							}
							else
							{
								// Set import backup finished
								this.Dispatcher.Invoke(() => _ProgCopy.Visibility = Visibility.Hidden);
								this.Dispatcher.Invoke(() => _TxtProg.Visibility = Visibility.Hidden);
							}
						}
						else
						{
							// Set import backup finished
							this.Dispatcher.Invoke(() => _ProgCopy.Visibility = Visibility.Hidden);
							this.Dispatcher.Invoke(() => _TxtProg.Visibility = Visibility.Hidden);

							// in case that profile does not added to export data trigger update thread again 
							if (!thUpdateDirectory.IsAlive)
							{
								ThreadStart thStart = new ThreadStart(updateExportedDirectories);
								thUpdateDirectory = new Thread(thStart);
								thUpdateDirectory.Start();
							}
						}
					}
					catch (Exception ex) { }
				}
				else
				{
					// in case that where another events for the same change trigger update thread again
					if (!thUpdateDirectory.IsAlive)
					{
						ThreadStart thStart = new ThreadStart(updateExportedDirectories);
						thUpdateDirectory = new Thread(thStart);
						thUpdateDirectory.Start();
					}
				}
			}
			else if (!e.FullPath.Contains("Client Files"))
			{
				// Update or remove Exported Project Folder
				if (Directory.Exists(e.FullPath) && e.ChangeType == WatcherChangeTypes.Created)
				{
					// Restart Watcher to update again if a new Directory is added to the root import directory
					_FileSystemWatcher.EnableRaisingEvents = false;
					_FileSystemWatcher.EnableRaisingEvents = true;
					return;
				}
				else if (e.ChangeType == WatcherChangeTypes.Changed)
				{
					// check if ExportInfo.xml exist, otherwise remove all data for Export Folder
					if (!Directory.Exists(e.FullPath) && !File.Exists(e.FullPath))
					{
						// Structure of existong exports has changed

						// Set import backup running
						this.Dispatcher.Invoke(() => _ProgCopy.Visibility = Visibility.Visible);
						this.Dispatcher.Invoke(() => _TxtProg.Visibility = Visibility.Visible);

						// remove Export Profile and Export Data from Datatree and UDP structure
						var nodeProfileItemName = e.FullPath.Substring(e.FullPath.LastIndexOf("\\") + 1);
						this.Dispatcher.Invoke(() => _TxtProg.Text = "Updating Exported Project - Profile Folder " + nodeProfileItemName + " deleted...");
						var nodeProfileItem = this.Dispatcher.Invoke(() => SearchTreeViewItemByHeaderText(_TreeViewExportData, nodeProfileItemName));
						if (nodeProfileItem != null)
						{
							var parentNode = this.Dispatcher.Invoke(() => nodeProfileItem.Parent as TreeViewItem);
							if (parentNode != null)
							{
								this.Dispatcher.Invoke(() => parentNode.Items.Remove(nodeProfileItem));
							}
						}

						var selectedItem = this.Dispatcher.Invoke(() => _TreeViewExportData.SelectedItem) as TreeViewItem;

						// Update display if actual data was selected
						if (selectedItem != null)
						{
							// test for deselect and select to refresh data
							this.Dispatcher.Invoke(() => selectedItem.IsSelected = false);
							this.Dispatcher.Invoke(() => selectedItem.IsSelected = true);
						}

						Thread.Sleep(2000);

						// Set import backup finished
						this.Dispatcher.Invoke(() => _ProgCopy.Visibility = Visibility.Hidden);
						this.Dispatcher.Invoke(() => _TxtProg.Visibility = Visibility.Hidden);
					}
					else if (Directory.Exists(e.FullPath))
					{
						// remove and update Export Data from Datatree and UDP structure
						var nodeProfileItemName = e.FullPath.Substring(e.FullPath.LastIndexOf("\\") + 1);
						// Used as the reference list: child nodes whose folder is not in it are
						// removed, and subfolders with an ExportInfo.xml but no node are added.
						string[] subDirs = Directory.GetDirectories(e.FullPath);

						// Set import backup running
						this.Dispatcher.Invoke(() => _ProgCopy.Visibility = Visibility.Visible);
						this.Dispatcher.Invoke(() => _TxtProg.Visibility = Visibility.Visible);

						this.Dispatcher.Invoke(() => _TxtProg.Text = "Updating Exported Project - Structure in " + nodeProfileItemName + " has changed");

						var nodeProfileItem = this.Dispatcher.Invoke(() => SearchTreeViewItemByHeaderText(_TreeViewExportData, nodeProfileItemName));

						List<TreeViewItem> toDeleteItems = new List<TreeViewItem>();
						// first remove old childs not fond on disk
						if (nodeProfileItem != null)
						{
							foreach (var subIt in this.Dispatcher.Invoke(() => nodeProfileItem.Items))
							{
								try
								{
									DirectoryInfo di = this.Dispatcher.Invoke(() => (subIt as TreeViewItem).Tag as DirectoryInfo);

									if (di != null)
									{
										// Profile children normally carry ExportInfo;
										// DirectoryInfo is checked first so both tag types are
										// compared against the folders on disk.
										if (!subDirs.Contains(di.FullName))
										{
											this.Dispatcher.Invoke(() => toDeleteItems.Add(subIt as TreeViewItem));
										}
									}
									else
									{
										ExportInfo exportInfo = this.Dispatcher.Invoke(() => (subIt as TreeViewItem).Tag as ExportInfo);

										if (exportInfo != null && !subDirs.Contains(exportInfo.DirectoryInfo.FullName))
										{
											this.Dispatcher.Invoke(() => toDeleteItems.Add(subIt as TreeViewItem));
										}
									}
								}
								catch (Exception ex) { }
							}

							// update items
							foreach (var item in this.Dispatcher.Invoke(() => toDeleteItems))
							{
								// Removal happens after the loop because the Items collection
								// cannot change while it is being enumerated.
								this.Dispatcher.Invoke(() => nodeProfileItem.Items.Remove(item));
							}

							// add new items
							foreach (var subDir in subDirs)
							{
								// check for exist
								var text = subDir.Substring(subDir.LastIndexOf("\\") + 1);

								var subDirItem = this.Dispatcher.Invoke(() => SearchTreeViewItem(nodeProfileItem, text));
								if (subDirItem == null)
								{
									// check for export Info
									if (File.Exists(subDir + "\\ExportInfo.xml"))
									{
										// for Create and Change --> add or update new Exported Project
										try
										{
											XmlDocument xmlExportInfo = new XmlDocument();
											xmlExportInfo.Load(subDir + "\\ExportInfo.xml");
											ExportInfo exportInfo = ExportInfo.CreateFromXml(xmlExportInfo);

											DirectoryInfo diExport = new DirectoryInfo(subDir);
											exportInfo.DirectoryInfo = diExport;

											BitmapImage iconBitmap = IconExport;
											if (exportInfo.HasDeleteLocked)
											{
												iconBitmap = IconExportLocked;
											}

											var nodeProjectItem = this.Dispatcher.Invoke(() => CreateTreeViewItem(subDir.Substring(subDir.LastIndexOf("\\") + 1), iconBitmap));

											this.Dispatcher.Invoke(() => nodeProjectItem.Tag = exportInfo);
											this.Dispatcher.Invoke(() => nodeProfileItem.Items.Add(nodeProjectItem));
										}
										catch (Exception ex) { }
									}
								}
							}
						}

						var selectedItem = this.Dispatcher.Invoke(() => _TreeViewExportData.SelectedItem) as TreeViewItem;

						// Update display if actual data was selected
						if (selectedItem != null)
						{
							// test for deselect and select to refresh data
							this.Dispatcher.Invoke(() => selectedItem.IsSelected = false);
							this.Dispatcher.Invoke(() => selectedItem.IsSelected = true);
						}

						Thread.Sleep(1000);

						// Set import backup finished
						this.Dispatcher.Invoke(() => _ProgCopy.Visibility = Visibility.Hidden);
						this.Dispatcher.Invoke(() => _TxtProg.Visibility = Visibility.Hidden);
					}
					else
					{
						/// delete and readd whole directory structure in special cases
						ThreadStart thStart = new ThreadStart(updateExportedDirectories);
						thUpdateDirectory = new Thread(thStart);
						thUpdateDirectory.Start();
					}
				}
			}
		}

		/// DoClick Event for the Sync Button to Refresh the Panel
		private void _BtnRefresh_Click(object sender, RoutedEventArgs e)
		{
			// Refresh DateTree (there is none without a server configuration)
			if (thUpdateDirectory != null && !thUpdateDirectory.IsAlive)
			{
				ThreadStart thStart = new ThreadStart(updateExportedDirectories);
				thUpdateDirectory = new Thread(thStart);
				thUpdateDirectory.Start();
			}
		}

		/// Function to update the Process Info State for Label Log
		private void updateProcessInfoState()
		{
			try
			{
				// ExportPath is concatenated directly, so it has to end with a path separator for
				// this to point inside the export folder.
				processStorageInfo = ProcessStorageInfo.GetFromFile(processingServer.ExportPath + "ProcessInfo.xml");

				if (processStorageInfo != null)
				{
					if (processStorageInfo.HasWarning)
					{
						this.Dispatcher.Invoke(() => _Txt_ExportStorageInfo.Foreground = Brushes.DarkOrange);
						this.Dispatcher.Invoke(() => _Txt_ExportStorageSizeInfo.Foreground = Brushes.DarkOrange);
					}
					else
					{
						this.Dispatcher.Invoke(() => _Txt_ExportStorageInfo.Foreground = Brushes.DarkGreen);
						this.Dispatcher.Invoke(() => _Txt_ExportStorageSizeInfo.Foreground = Brushes.DarkGreen);
					}

					this.Dispatcher.Invoke(() => _Txt_ExportStorageInfo.Text = processStorageInfo.LabelMessage);
					this.Dispatcher.Invoke(() => _Txt_ExportStorageSizeInfo.Text = processStorageInfo.StorageMessage);
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// (Re)Create all Entries in the TreeView --> Reads Exported Project Directories
		private void updateExportedDirectories()
		{
			// Serializes full rebuilds; exportedPaths is cleared and refilled inside this lock.
			lock (exportedPaths)
			{
				if (processingServer != null)
				{
					// update info label for free space to add export
					updateProcessInfoState();

					// Watcher events are off during the scan so the rebuild does not queue events
					// about its own progress; they are enabled again at the end.
					_FileSystemWatcher.EnableRaisingEvents = false;

					this.Dispatcher.Invoke(() => _ProgCopy.Visibility = Visibility.Visible);
					this.Dispatcher.Invoke(() => _TxtProg.Visibility = Visibility.Visible);

					// to freeze, actual selected item in tree view
					var selectedItems = this.Dispatcher.Invoke(() => _TreeViewExportData.SelectedItems);
					string selectedItemText = string.Empty;
					this.Dispatcher.Invoke(() =>
					{
						if (selectedItems.Count > 0)
						{
							// Header is the StackPanel built by CreateTreeViewItem; Children[1] is
							// its TextBlock holding the folder name.
							selectedItemText = ((((selectedItems[0] as TreeViewItem).Header as StackPanel).Children[1]) as TextBlock).Text;
						}
					});

					// Save the names of expanded child nodes
					List<string> expandedItemNames = new List<string>();
					this.Dispatcher.Invoke(() =>
					{
						foreach (var item in _TreeViewExportData.Items)
						{
							var tvi = _TreeViewExportData.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
							if (tvi != null && tvi.IsExpanded)
							{
								string tviName = (((tvi.Header as StackPanel).Children[1]) as TextBlock).Text;
								expandedItemNames.Add(tviName);
							}
							SaveExpandedChildNodeNames(tvi, expandedItemNames);
						}
					});



					this.Dispatcher.Invoke(() => _TxtProg.Text = "Start scanning Exported Project Directories...");

					Thread.Sleep(1000);

					// first scan all project directories; this runs on a plain thread, where an uncaught
					// exception would end the application, so an unreadable export folder is reported
					String[] directories;
					try
					{
						directories = Directory.GetDirectories(processingServer.ExportPath);
					}
					catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
					{
						this.Dispatcher.Invoke(() => MessageBox.Show("Reading the export folder failed:\n\n" + ex.Message, "Exports Not Updated!", MessageBoxButton.OK));
						this.Dispatcher.Invoke(() => _ProgCopy.Visibility = Visibility.Hidden);
						this.Dispatcher.Invoke(() => _TxtProg.Visibility = Visibility.Hidden);
						return;
					}

					exportedPaths.Clear();

					this.Dispatcher.Invoke(() => _TxtProg.Text = "Found " + directories.Length + " Directories to scan for exported projects...");

					Thread.Sleep(1500);

					exportedPaths.AddRange(directories);


					// add all project directories to data tree with exported project sub-directories
					TreeViewItem mainItem = this.Dispatcher.Invoke(() => CreateTreeViewItem(processingServer.Name, IconHome));

					DirectoryInfo di = new DirectoryInfo(processingServer.ExportPath);
					this.Dispatcher.Invoke(() => mainItem.Tag = di);

					foreach (var dir in exportedPaths)
					{
						// create project directory structure
						TreeViewItem nodeProfileItem = this.Dispatcher.Invoke(() => CreateTreeViewItem(dir.Substring(dir.LastIndexOf("\\") + 1), IconDoc));
						DirectoryInfo diProfile = new DirectoryInfo(dir);
						this.Dispatcher.Invoke(() => nodeProfileItem.Tag = diProfile);
						this.Dispatcher.Invoke(() => mainItem.Items.Add(nodeProfileItem));

						// scan sub-directories and if the contain a Export Info XML - add them to Tree View;
						// a profile folder that cannot be read is left out like one without exports
						string[] subDirectories = new string[0];
						try
						{
							subDirectories = Directory.GetDirectories(dir);
						}
						catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException) { }

						this.Dispatcher.Invoke(() => _TxtProg.Text = "Scanning " + dir + " for exported projects in " + subDirectories.Length + " Directories...");

						Thread.Sleep(1500);

						foreach (var subDir in subDirectories)
						{
							if (File.Exists(subDir + "\\ExportInfo.xml"))
							{
								try
								{
									XmlDocument xmlExportInfo = new XmlDocument();
									xmlExportInfo.Load(subDir + "\\ExportInfo.xml");
									ExportInfo exportInfo = ExportInfo.CreateFromXml(xmlExportInfo);

									// check for selected filters
									bool isInFilter = false;
									// With no filter set, every export is shown. Otherwise the
									// filters are combined with OR: matching any camera substring,
									// the note substring or the lock flag is enough. Example:
									// camera filter "gate" with Locked only shows every locked
									// export plus every export with a camera containing "gate".
									if (_FilterCameraNames.Count == 0 && _FilterNote.Equals(string.Empty) && !_FilterLockedOnly)
									{
										isInFilter = true;
									}
									else
									{
										if (_FilterCameraNames.Count > 0)
										{
											foreach (var cameraName in exportInfo.CameraNames)
											{
												foreach (var filterName in _FilterCameraNames)
												{
													// Camera and note matching is case-insensitive
													// substring matching, so "cam" matches "Camera 12".
													if (cameraName.ToLower().Contains(filterName.ToLower()))
													{
														isInFilter = true;
														break;
													}
												}

												if (isInFilter)
												{
													break;
												}
											}
										}

										if (!_FilterNote.Equals(string.Empty) && !isInFilter)
										{
											if (exportInfo.ExportNote.ToLower().Contains(_FilterNote.ToLower()))
											{
												isInFilter = true;
											}
										}

										if (_FilterLockedOnly && !isInFilter)
										{
											if (exportInfo.HasDeleteLocked)
											{
												isInFilter = true;
											}
										}

									}

									if (isInFilter)
									{
										// add export data information to project directory structure
										DirectoryInfo diExport = new DirectoryInfo(subDir);
										exportInfo.DirectoryInfo = diExport;

										BitmapImage iconBitmap = IconExport;
										if (exportInfo.HasDeleteLocked)
										{
											iconBitmap = IconExportLocked;
										}

										TreeViewItem nodeProjectItem = this.Dispatcher.Invoke(() => CreateTreeViewItem(subDir.Substring(subDir.LastIndexOf("\\") + 1), iconBitmap));
										this.Dispatcher.Invoke(() => nodeProjectItem.Tag = exportInfo);
										this.Dispatcher.Invoke(() => nodeProfileItem.Items.Add(nodeProjectItem));
									}

								}
								catch (Exception ex)
								{
									// ignore exceptions to don't crash every thing
								}
							}
						}

						// if profile directory has no data delete it
						if (this.Dispatcher.Invoke(() => nodeProfileItem.Items.Count == 0))
						{
							this.Dispatcher.Invoke(() => mainItem.Items.Remove(nodeProfileItem));
						}
					}

					// add refreshed data at once, to don't make a lock or problems with iteration
					this.Dispatcher.Invoke(() => _TreeViewExportData.Items.Clear());
					this.Dispatcher.Invoke(() => _TreeViewExportData.Items.Add(mainItem));

					// Restore the names of expanded child nodes
					this.Dispatcher.Invoke(() =>
					{
						// On the first load nothing was expanded, so the root is selected and
						// expanded by default.
						if (expandedItemNames.Count == 0)
						{
							mainItem.IsSelected = true;
							mainItem.IsExpanded = true;
						}
						else
						{
							foreach (var item in _TreeViewExportData.Items)
							{
								var tvi = _TreeViewExportData.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
								if (tvi != null)
								{
									// Expanded state is restored by name, so every node whose text
									// matches a saved name expands, including same-named nodes in
									// other profiles.
									RestoreExpandedNodesByName(tvi, expandedItemNames, selectedItemText);
								}
							}
						}
					});

					this.Dispatcher.Invoke(() => _TreeViewExportData.Focus());

					this.Dispatcher.Invoke(() => _ProgCopy.Visibility = Visibility.Hidden);
					this.Dispatcher.Invoke(() => _TxtProg.Visibility = Visibility.Hidden);

					// Re-enabled only at the end of a successful scan; an exception thrown earlier
					// leaves raising off until another action turns it on.
					_FileSystemWatcher.EnableRaisingEvents = true;
				}
			}
		}

		/// Create a simple labeled TreeView item with Header and image
		private TreeViewItem CreateTreeViewItem(string headerText, BitmapImage image)
		{
			// Create a StackPanel with an image and text to act as the header
			StackPanel headerPanel = new StackPanel
			{
				Orientation = Orientation.Horizontal
			};
			Image headerImage = new Image
			{
				Source = image,
				Width = 16,
				Height = 16
			};
			TextBlock headerTextBlock = new TextBlock
			{
				Text = headerText,
				Margin = new Thickness(5, 0, 0, 0)
			};

			headerPanel.Children.Add(headerImage);
			headerPanel.Children.Add(headerTextBlock);

			// Create a new TreeViewItem with the header
			TreeViewItem newItem = new TreeViewItem
			{
				Header = headerPanel,
				HorizontalContentAlignment = HorizontalAlignment.Left,
				VerticalContentAlignment = VerticalAlignment.Center
			};

			return newItem;
		}

		/// Search a specific Tree View Item by his header text shown in the UI within root child nodes
		public static TreeViewItem SearchTreeViewItemByHeaderText(TreeView treeView, string searchText)
		{
			// Iterate through the root nodes of the TreeView
			foreach (var item in treeView.Items)
			{
				TreeViewItem rootNode = treeView.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;

				if (rootNode != null)
				{
					// Search recursively from the root node
					TreeViewItem foundItem = SearchTreeViewItem(rootNode, searchText);
					if (foundItem != null)
					{
						return foundItem;
					}
				}
			}

			return null;
		}

		/// Search a specific Tree View Item by his header text shown in the UI recursive
		private static TreeViewItem SearchTreeViewItem(TreeViewItem treeViewItem, string searchText)
		{
			if (treeViewItem == null)
			{
				return null;
			}

			StackPanel headerPanel = treeViewItem.Header as StackPanel;
			if (headerPanel != null && headerPanel.Children.Count > 1)
			{
				TextBlock headerTextBlock = headerPanel.Children[1] as TextBlock;

				if (headerTextBlock != null && headerTextBlock.Text == searchText)
				{
					// Found the target TreeViewItem
					return treeViewItem;
				}
			}

			// Search recursively through child nodes
			foreach (var item in treeViewItem.Items)
			{
				TreeViewItem childNode = treeViewItem.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
				TreeViewItem foundItem = SearchTreeViewItem(childNode, searchText);
				if (foundItem != null)
				{
					// Expand the parent node to ensure the child is visible
					treeViewItem.IsExpanded = true;
					return foundItem;
				}
			}

			// If not found in the child nodes
			return null;
		}

		/// Recursive saves expanded elements in Tree View
		private void SaveExpandedChildNodeNames(TreeViewItem parentItem, List<string> expandedItemNames)
		{
			if (parentItem == null)
			{
				return; // No parent node
			}

			foreach (var item in parentItem.Items)
			{
				var tvi = parentItem.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
				if (tvi != null && tvi.IsExpanded)
				{
					string tviName = (((tvi.Header as StackPanel).Children[1]) as TextBlock).Text;
					expandedItemNames.Add(tviName);
				}
				SaveExpandedChildNodeNames(tvi, expandedItemNames); // Recursively process the children
			}
		}

		/// Recursive restores elements in Tree View
		private void RestoreExpandedNodesByName(TreeViewItem parentItem, List<string> expandedItemNames, string selectedItemText)
		{
			if (parentItem == null)
			{
				return;
			}

			string tviName = (((parentItem.Header as StackPanel).Children[1]) as TextBlock).Text;
			if (tviName.Equals(selectedItemText))
			{
				parentItem.IsSelected = true;
			}

			if (expandedItemNames.Contains(tviName))
			{
				parentItem.IsExpanded = true;
			}

			foreach (var item in parentItem.Items)
			{
				// Items are added to the tree as TreeViewItem objects, so they are recursed into
				// directly without using the container generator.
				if (item.GetType() == typeof(TreeViewItem))
				{
					RestoreExpandedNodesByName(item as TreeViewItem, expandedItemNames, selectedItemText);
				}
			}
		}

		#endregion Update Functions

		#region Expanding and Preview widget

		/// Event Handler for the Data Tree View if selected entry is changed
		private void SelectedItem_Changed(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			// Runs for every selection change, including the deselect and reselect used to refresh
			// the view.
			// An item no longer selected drops the red it got when the tree view lost focus.
			if (e.OldValue is TreeViewItem oldItem)
			{
				oldItem.ClearValue(TreeViewItem.BackgroundProperty);
			}

			if (e.NewValue is TreeViewItem selectedItem)
			{
				var selectedItems = _TreeViewExportData.SelectedItems;

				// First hide preview images label
				_BtnNextImage.Visibility = Visibility.Hidden;
				_BtnPrevImage.Visibility = Visibility.Hidden;

				// With several items selected only Delete is offered; the preview index is set to
				// -1 and the image list cleared.
				if (selectedItems.Count > 1)
				{
					// Only show delete button
					_BtnDel.Visibility = Visibility.Visible;
					_BtnOpenLocation.Visibility = Visibility.Hidden;
					_BtnCopyExport.Visibility = Visibility.Hidden;
					_BtnOpenExport.Visibility = Visibility.Hidden;
					_ChkLockExport.Visibility = Visibility.Hidden;
					_BtnSaveNote.Visibility = Visibility.Hidden;
					_TxtExportNote.Visibility = Visibility.Hidden;

					// Create textblock for information field
					StringBuilder sb = new StringBuilder();

					sb.AppendLine("Directory Information:");
					sb.AppendLine("Multiple Folders selected: " + selectedItems.Count);

					_Txt_ExportInfo.Text = sb.ToString();

					_SelectedPreviewImage = -1;
					_Img_Preview.Source = null;
					_Img_Lable.Text = string.Empty;
					_ListPreviewImages.Clear();
				}
				else
				{
					// Check if information about export was attached (expanded item only then)
					if (selectedItem.Tag is ExportInfo exportInfo)
					{
						// Show all buttons
						_BtnOpenLocation.Visibility = Visibility.Visible;
						_BtnDel.Visibility = Visibility.Visible;
						_BtnCopyExport.Visibility = Visibility.Visible;
						_BtnOpenExport.Visibility = Visibility.Visible;
						_BtnSaveNote.Visibility = Visibility.Visible;
						_TxtExportNote.Visibility = Visibility.Visible;
						_ChkLockExport.Visibility = Visibility.Visible;
						_ChkLockExport.Visibility = Visibility.Visible;
						// Export is locked from deletion
						_ChkLockExport.Checked -= _ChkLockExport_Checked;
						_ChkLockExport.Unchecked -= _ChkLockExport_Unchecked;
						_ChkLockExport.IsChecked = exportInfo.HasDeleteLocked;
						_ChkLockExport.Checked += _ChkLockExport_Checked;
						_ChkLockExport.Unchecked += _ChkLockExport_Unchecked;
						_TxtExportNote.Text = exportInfo.ExportNote;

						// Create textblock for information field
						StringBuilder sb = new StringBuilder();

						sb.AppendLine("Directory Information:");
						if (exportInfo.DirectoryInfo.Exists)
						{
							long dirSize = DirectoryInfoHelper.GetDirectorySize(exportInfo.DirectoryInfo);
							sb.AppendLine("Total Size:\t " + DirectoryInfoHelper.FormatSize(dirSize));
							sb.AppendLine(string.Format("Creation Date:\t {0}", exportInfo.DirectoryInfo.CreationTime));
							sb.AppendLine(string.Format("Last Access Date:\t {0}", exportInfo.DirectoryInfo.LastAccessTime));
							sb.AppendLine(string.Format("Last Write Date:\t {0}", exportInfo.DirectoryInfo.LastWriteTime));
							sb.AppendLine();
						}
						else
						{
							sb.AppendLine("Directory Information not found!\n");
						}

						sb.AppendLine("Exported Project Information:");
						sb.AppendLine("Name:\t\t" + exportInfo.Name);
						sb.AppendLine("Date Time:\t" + exportInfo.StartDate + " - " + exportInfo.EndData);
						int counter = 0;
						foreach (string item in exportInfo.CameraNames)
						{
							if (counter == 0)
							{
								sb.Append("Cameras: \t" + item + "\n");
							}
							else
							{
								sb.Append("\t\t" + item + "\n");
							}
							counter++;
						}

						_Txt_ExportInfo.Text = sb.ToString();

						// show preview images, get file information
						_ListPreviewImages.Clear();
						if (Directory.Exists(exportInfo.DirectoryInfo?.ToString() + "\\Client Files\\img"))
						{
							DirectoryInfo previewImagesDirectory = new DirectoryInfo(exportInfo.DirectoryInfo?.ToString() + "\\Client Files\\img");
							foreach (var fi in previewImagesDirectory.GetFiles())
							{
								// The extension check is case-sensitive, so ".JPG" files are not
								// listed.
								if (fi.FullName.EndsWith(".jpg") || fi.FullName.EndsWith(".jpeg"))
								{
									string label = fi.Name.Replace(".jpeg", "").Replace(".jpg", "") + " - " + exportInfo.CommandDate.ToString();
									var uriSource = new Uri(fi.FullName);
									// Each image is fully decoded while the item is selected, so
									// folders with many images slow down selection.
									ImageSource imageSource = BitmapFromUri(uriSource);
									_ListPreviewImages.Add(new Object[] { imageSource, label });
								}
							}

							if (_ListPreviewImages.Count > 0)
							{
								_SelectedPreviewImage = 0;
								_Img_Preview.Source = _ListPreviewImages[_SelectedPreviewImage][0] as BitmapImage;
								_Img_Lable.Text = _ListPreviewImages[_SelectedPreviewImage][1].ToString();
							}

							if (_ListPreviewImages.Count > 1)
							{
								_BtnNextImage.Visibility = Visibility.Visible;
								_BtnPrevImage.Visibility = Visibility.Visible;
							}
						}
						else
						{
							_SelectedPreviewImage = -1;
							_Img_Preview.Source = null;
							_ListPreviewImages.Clear();
							_Img_Lable.Text = string.Empty;
						}


					}
					else
					{
						// show preview image and no images
						_Img_Preview.Source = null;
						_ListPreviewImages.Clear();
						_Img_Lable.Text = string.Empty;

						// Show or hide delete button
						_BtnOpenLocation.Visibility = Visibility.Visible;
						_BtnDel.Visibility = Visibility.Hidden;
						_BtnCopyExport.Visibility = Visibility.Hidden;
						_BtnOpenExport.Visibility = Visibility.Hidden;
						_ChkLockExport.Visibility = Visibility.Hidden;
						_BtnSaveNote.Visibility = Visibility.Hidden;
						_TxtExportNote.Visibility = Visibility.Hidden;

						// Create textblock for information field
						StringBuilder sb = new StringBuilder();

						sb.AppendLine("Directory Information:");

						if (selectedItem.Tag is DirectoryInfo di)
						{
							if (di.Exists)
							{
								long dirSize = DirectoryInfoHelper.GetDirectorySize(di);
								sb.AppendLine("Total Size:\t " + DirectoryInfoHelper.FormatSize(dirSize));
								sb.AppendLine(string.Format("Creation Date:\t {0}", di.CreationTime));
								sb.AppendLine(string.Format("Last Access Date:\t {0}", di.LastAccessTime));
								sb.AppendLine(string.Format("Last Write Date:\t {0}", di.LastWriteTime));
								sb.AppendLine();
							}
						}

						_Txt_ExportInfo.Text = sb.ToString();
					}
				}
			}

			e.Handled = true;
		}

		/// Convert URI to BitmapImage
		public static BitmapImage BitmapFromUri(Uri source)
		{
			var bitmap = new BitmapImage();
			bitmap.BeginInit();
			bitmap.UriSource = source;
			// OnLoad reads the whole file during EndInit and releases the file, so the export
			// folder can still be deleted or copied while its preview is shown.
			bitmap.CacheOption = BitmapCacheOption.OnLoad;
			bitmap.EndInit();
			return bitmap;
		}

		/// Clear preview Image, label and local lists
		private void ClearListPreviewImage()
		{
			_Img_Preview.Source = null;
			_Img_Lable.Text = string.Empty;
			_ListPreviewImages.Clear();
		}

		/// Selects Preview Images previous
		private void _BtnPrevImage_Click(object sender, RoutedEventArgs e)
		{
			// The index wraps around: going back from 0 jumps to the last image, and going forward
			// from the last jumps to 0. The buttons are only shown when there are at least two
			// images.
			if (_SelectedPreviewImage == 0)
			{
				_SelectedPreviewImage = _ListPreviewImages.Count - 1;
			}
			else
			{
				_SelectedPreviewImage = _SelectedPreviewImage - 1;
			}

			_Img_Preview.Source = _ListPreviewImages[_SelectedPreviewImage][0] as BitmapImage;
			_Img_Lable.Text = _ListPreviewImages[_SelectedPreviewImage][1].ToString();
		}

		/// Selects Preview Images next
		private void _BtnNextImage_Click(object sender, RoutedEventArgs e)
		{
			if (_SelectedPreviewImage == (_ListPreviewImages.Count - 1))
			{
				_SelectedPreviewImage = 0;
			}
			else
			{
				_SelectedPreviewImage = _SelectedPreviewImage + 1;
			}

			_Img_Preview.Source = _ListPreviewImages[_SelectedPreviewImage][0] as BitmapImage;
			_Img_Lable.Text = _ListPreviewImages[_SelectedPreviewImage][1].ToString();
		}
		#endregion Expanding and Preview widget

		#region Buttons

		/// Open the folder of actual selected export
		private void _BtnOpenLocation_Click(object sender, RoutedEventArgs e)
		{
			if (_TreeViewExportData.SelectedItem != null)
			{
				TreeViewItem ti = _TreeViewExportData.SelectedItem as TreeViewItem;

				string path = string.Empty;

				// Check if information about export was attached (expanded item only then)
				if (ti.Tag.GetType() == typeof(ExportInfo))
				{
					if (ti.Tag is ExportInfo exportInfo)
					{
						path = exportInfo.DirectoryInfo.FullName;
					}
				}
				else
				{
					path = (ti.Tag as DirectoryInfo).FullName;
				}

				if (!path.Equals(string.Empty))
				{
					Process.Start("explorer.exe", path);
				}
			}
		}

		/// Deletes the whole Exported Project Folder, 
		private void _BtnDel_Click(object sender, RoutedEventArgs e)
		{

			// Watcher events are off during deletion so removing folders does not trigger handlers
			// for changes the tree has already applied here.
			_FileSystemWatcher.EnableRaisingEvents = false;

			// Remove Image info label
			var selectedItems = _TreeViewExportData.SelectedItems;
			_Img_Preview.Source = null;
			_ListPreviewImages.Clear();
			_Img_Lable.Text = string.Empty;

			List<TreeViewItem> selList = new List<TreeViewItem>();
			foreach (TreeViewItem item in selectedItems)
			{
				selList.Add(item);
			}


			if (selList.Count > 1)
			{
				if (MessageBox.Show("Are you sure you want to delete the selecteded export folders?\n\nThis action cannot be undone!\n\n", "Delete Export Folder?",
			MessageBoxButton.YesNo) == MessageBoxResult.Yes)
				{

					foreach (TreeViewItem item in selList)
					{

						var profileItem = (item.Parent as TreeViewItem);
						string path = string.Empty;

						// Check if information about export was attached (expanded item only then)
						if (item.Tag.GetType() == typeof(ExportInfo))
						{
							if (item.Tag is ExportInfo exportInfo)
							{
								path = exportInfo.DirectoryInfo.FullName;
							}
						}

						if (!path.Equals(string.Empty))
						{
							try
							{
								DirectoryInfo di = new DirectoryInfo(path);
								// Deletes the export folder recursively with no recycle bin; an
								// error leaves the node in the tree and is not reported.
								di.Delete(true);

								// Remove Exported Project from the TreeView
								profileItem.Items.Remove(item);

								// update the tree-view
								_TreeViewExportData.Items.Refresh();
								_TreeViewExportData.UpdateLayout();
							}
							catch (Exception ex) { }
						}
					}
				}
			}
			else if (_TreeViewExportData.SelectedItem != null)
			{
				TreeViewItem ti = _TreeViewExportData.SelectedItem as TreeViewItem;

				var profileItem = (ti.Parent as TreeViewItem);
				string path = string.Empty;

				// Check if information about export was attached (expanded item only then)
				if (ti.Tag.GetType() == typeof(ExportInfo))
				{
					if (ti.Tag is ExportInfo exportInfo)
					{
						path = exportInfo.DirectoryInfo.FullName;
					}
				}

				if (!path.Equals(string.Empty))
				{
					if (MessageBox.Show("Are you sure you want to delete the selected export folder:\n\n     " + path + "\n\nThis action cannot be undone!\n\n", "Delete Export Folder?",
			MessageBoxButton.YesNo) == MessageBoxResult.Yes)
					{
						try
						{
							DirectoryInfo di = new DirectoryInfo(path);
							di.Delete(true);

							// Remove Exported Project from the TreeView
							profileItem.Items.Remove(ti);

							// update the tree-view
							_TreeViewExportData.Items.Refresh();
							_TreeViewExportData.UpdateLayout();
						}
						catch (Exception ex) { }
					}
				}
			}

			_FileSystemWatcher.EnableRaisingEvents = true;
		}

		/// Open the start file of the Exported Project 
		private void _BtnOpenExport_Click(object sender, RoutedEventArgs e)
		{
			if (_TreeViewExportData.SelectedItem != null)
			{
				TreeViewItem ti = _TreeViewExportData.SelectedItem as TreeViewItem;

				string path = string.Empty;

				// Check if information about export was attached (expanded item only then)
				if (ti.Tag.GetType() == typeof(ExportInfo))
				{
					if (ti.Tag is ExportInfo exportInfo)
					{
						// Opens the project file with its associated program.
						path = exportInfo.DirectoryInfo.FullName + "\\Client Files\\Project.scp";
					}

				}
				else
				{
					path = (ti.Tag as DirectoryInfo).FullName;
				}

				if (!path.Equals(string.Empty))
				{
					Process.Start(path);
				}
			}
		}


		/// Copy the selected export information to a user chosen path
		private void _BtnCopyExport_Click(object sender, RoutedEventArgs e)
		{
			if (_TreeViewExportData.SelectedItem != null)
			{
				TreeViewItem ti = _TreeViewExportData.SelectedItem as TreeViewItem;

				DirectoryInfo selectedDirectory = null;
				// The default is the Calbevia player unless the ExportInfo says otherwise.
				bool isCalbevia = true;

				// Check if information about export was attached (expanded item only then)
				if (ti.Tag.GetType() == typeof(ExportInfo))
				{
					if (ti.Tag is ExportInfo exportInfo)
					{
						selectedDirectory = exportInfo.DirectoryInfo;
						isCalbevia = exportInfo.IsCalbevia;
					}
				}

				if (selectedDirectory.Exists)
				{
					// Open dialog and copy
					string copyFolder = string.Empty;

					if (exportFolderBrowserDialog == null)
					{
						exportFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
					}

					if (exportFolderBrowserDialog.ShowDialog(this.GetIWin32Window()) == System.Windows.Forms.DialogResult.OK)
					{
						// initialize copy progress data
						_ProgCopy.Visibility = Visibility.Visible;
						_TxtProg.Visibility = Visibility.Visible;
						_TxtProg.Text = "Initializing Copy of Exported Project";

						copyFolder = exportFolderBrowserDialog.SelectedPath;

						// The copy goes into a new subfolder named after the export, inside the
						// folder the user chose.
						copyFolder = copyFolder + "\\" + selectedDirectory.Name + "\\";

						// The copy runs on its own thread to keep the UI responsive; progress text
						// is updated through the Dispatcher.
						Thread th = new Thread(new ParameterizedThreadStart(doCopyExport));

						th.Start(new object[] { selectedDirectory.FullName, copyFolder, isCalbevia });
					}
				}
			}
		}

		/// Execute directory copy
		private void doCopyExport(object obj)
		{
			string srcDir = (obj as object[])[0].ToString();
			string dstDir = (obj as object[])[1].ToString();
			bool isCalbevia = (bool)(obj as object[])[2];

			// This runs on a plain thread, where an uncaught exception would end the application,
			// so a failed copy or extraction is reported and the progress hidden.
			try
			{
				this.Dispatcher.Invoke(() => _TxtProg.Text = "Copying all files in Exported Project...");

				Thread.Sleep(1000);

				// copy pre-postprocessing data
				CopyDirectory(srcDir, dstDir, true);

				// include client player data
				string clientFiles = AppDomain.CurrentDomain.BaseDirectory + "ClientPlayer\\SmartClient-Player.zip";
				if (!isCalbevia)
				{
					clientFiles = AppDomain.CurrentDomain.BaseDirectory + "ClientPlayer\\VideoClient-Player.zip";
				}
				if (File.Exists(clientFiles))
				{
					if (isCalbevia)
					{
						this.Dispatcher.Invoke(() => _TxtProg.Text = "Extracting all files for the Calbevia Smart Client Player...");
					}
					else
					{
						this.Dispatcher.Invoke(() => _TxtProg.Text = "Extracting all files for the Siveillance Video Player...");
					}

					// Unpacks the player next to the copied export. ExtractToDirectory throws when a
					// file from the archive already exists, for example after copying to the same
					// target twice.
					ZipFile.ExtractToDirectory(clientFiles, dstDir);
				}
				else
				{
					this.Dispatcher.Invoke(() => MessageBox.Show("Export was copied without Video Player.\n" +
						"If you want to include the Video Player make sure that the data are available in\n\n" +
						clientFiles + "\n\n", "Export Copied without Video Player!", MessageBoxButton.OK));
				}

				// Hide progress values after copy finishes
				this.Dispatcher.Invoke(() => _TxtProg.Text = "Copying Exported Files finished!");

				Thread.Sleep(2000);

				this.Dispatcher.Invoke(() => _ProgCopy.Visibility = Visibility.Hidden);
				this.Dispatcher.Invoke(() => _TxtProg.Visibility = Visibility.Hidden);

				// Open destination folder after copy
				Process.Start("explorer.exe", dstDir);
			}
			catch (Exception ex)
			{
				this.Dispatcher.Invoke(() => MessageBox.Show("Copying the export failed:\n\n" + ex.Message, "Export Not Copied!", MessageBoxButton.OK));
				this.Dispatcher.Invoke(() => _ProgCopy.Visibility = Visibility.Hidden);
				this.Dispatcher.Invoke(() => _TxtProg.Visibility = Visibility.Hidden);
			}
		}

		/// Copy function for directory structures and their data
		public void CopyDirectory(string sourceDir, string destinationDir, bool recursive)
		{
			// Get information about the source directory
			var dir = new DirectoryInfo(sourceDir);

			// Check if the source directory exists
			if (!dir.Exists)
			{
				this.Dispatcher.Invoke(() => _TxtProg.Text = "Source directory not found: " + dir.FullName);
				Thread.Sleep(2000);
				return;
			}

			// Cache directories before we start copying
			DirectoryInfo[] dirs = dir.GetDirectories();

			// Create the destination directory
			this.Dispatcher.Invoke(() => _TxtProg.Text = "Creating Directory: " + destinationDir);
			Thread.Sleep(50);
			Directory.CreateDirectory(destinationDir);

			// Get the files in the source directory and copy to the destination directory
			FileInfo[] filesInFolder = dir.GetFiles();
			int fileCounter = 1;
			foreach (FileInfo file in filesInFolder)
			{
				this.Dispatcher.Invoke(() => _TxtProg.Text = "Copying File (" + (fileCounter) + " / " + filesInFolder.Length + "): " + file.Name);

				string targetFilePath = Path.Combine(destinationDir, file.Name);
				// Existing files at the target are overwritten.
				file.CopyTo(targetFilePath, true);
				fileCounter++;
			}

			// If recursive and copying subdirectories, recursively call this method
			if (recursive)
			{
				foreach (DirectoryInfo subDir in dirs)
				{
					string newDestinationDir = Path.Combine(destinationDir, subDir.Name);
					CopyDirectory(subDir.FullName, newDestinationDir, true);
				}
			}
		}

		/// DoCheck Event for Locking the Export from Deleting
		private void _ChkLockExport_Checked(object sender, RoutedEventArgs e)
		{
			if (_TreeViewExportData.SelectedItem != null)
			{
				_FileSystemWatcher.EnableRaisingEvents = false;

				TreeViewItem ti = _TreeViewExportData.SelectedItem as TreeViewItem;

				string path = string.Empty;

				// Check if information about export was attached (expanded item only then)
				if (ti.Tag.GetType() == typeof(ExportInfo))
				{
					ExportInfo exportInfo = ti.Tag as ExportInfo;
					if (exportInfo != null)
					{
						path = exportInfo.DirectoryInfo.FullName + "\\ExportInfo.xml";
					}

					if (!path.Equals(string.Empty))
					{
						setLockForExport(true, path, exportInfo);

						StackPanel headerPanel = new StackPanel
						{
							Orientation = Orientation.Horizontal
						};
						Image headerImage = new Image
						{
							Source = exportInfo.HasDeleteLocked ? IconExportLocked : IconExport,
							Width = 16,
							Height = 16
						};
						TextBlock headerTextBlock = new TextBlock
						{
							Text = exportInfo.DirectoryInfo.FullName.Substring(exportInfo.DirectoryInfo.FullName.LastIndexOf("\\") + 1),
							Margin = new Thickness(5, 0, 0, 0)
						};

						headerPanel.Children.Add(headerImage);
						headerPanel.Children.Add(headerTextBlock);

						ti.Header = headerPanel;
					}
				}

				_FileSystemWatcher.EnableRaisingEvents = true;
			}
		}

		/// DoUncheck Event for Locking the Export from Deleting
		private void _ChkLockExport_Unchecked(object sender, RoutedEventArgs e)
		{
			if (_TreeViewExportData.SelectedItem != null)
			{
				_FileSystemWatcher.EnableRaisingEvents = false;

				TreeViewItem ti = _TreeViewExportData.SelectedItem as TreeViewItem;

				string path = string.Empty;

				// Check if information about export was attached (expanded item only then)
				if (ti.Tag.GetType() == typeof(ExportInfo))
				{
					ExportInfo exportInfo = ti.Tag as ExportInfo;
					if (exportInfo != null)
					{
						path = exportInfo.DirectoryInfo.FullName + "\\ExportInfo.xml";
					}

					if (!path.Equals(string.Empty))
					{
						setLockForExport(false, path, exportInfo);

						StackPanel headerPanel = new StackPanel
						{
							Orientation = Orientation.Horizontal
						};
						Image headerImage = new Image
						{
							Source = exportInfo.HasDeleteLocked ? IconExportLocked : IconExport,
							Width = 16,
							Height = 16
						};
						TextBlock headerTextBlock = new TextBlock
						{
							Text = exportInfo.DirectoryInfo.FullName.Substring(exportInfo.DirectoryInfo.FullName.LastIndexOf("\\") + 1),
							Margin = new Thickness(5, 0, 0, 0)
						};

						headerPanel.Children.Add(headerImage);
						headerPanel.Children.Add(headerTextBlock);

						ti.Header = headerPanel;
					}
				}

				_FileSystemWatcher.EnableRaisingEvents = true;
			}
		}

		/// Set the lock information for the Export from Deleting - rewrite XML
		private void setLockForExport(bool doLock, string exportInfoPath, ExportInfo exportInfo)
		{
			if (!exportInfoPath.Equals(string.Empty))
			{
				try
				{
					XmlDocument xmlNewExportInfo = new XmlDocument();
					xmlNewExportInfo.Load(exportInfoPath);
					// Only the HasDeleteLock attribute of ExportJob/Information is rewritten (added
					// if missing); the in-memory ExportInfo changes only once the file is saved.
					(xmlNewExportInfo.SelectSingleNode("ExportJob").SelectSingleNode("Information") as XmlElement).SetAttribute("HasDeleteLock", doLock.ToString());

					xmlNewExportInfo.Save(exportInfoPath);

					exportInfo.HasDeleteLocked = doLock;
				}
				catch (Exception ex)
				{
					MessageBox.Show("Saving the export lock failed:\n\n" + ex.Message, "Export Lock Not Saved!", MessageBoxButton.OK);

					// Show the lock state the file still has
					_ChkLockExport.Checked -= _ChkLockExport_Checked;
					_ChkLockExport.Unchecked -= _ChkLockExport_Unchecked;
					_ChkLockExport.IsChecked = exportInfo.HasDeleteLocked;
					_ChkLockExport.Checked += _ChkLockExport_Checked;
					_ChkLockExport.Unchecked += _ChkLockExport_Unchecked;
				}
			}
		}


		/// Event Handler for Button to Save the Export Note
		private void _BtnSaveNote_Click(object sender, RoutedEventArgs e)
		{
			if (_TreeViewExportData.SelectedItem != null)
			{
				_FileSystemWatcher.EnableRaisingEvents = false;

				TreeViewItem ti = _TreeViewExportData.SelectedItem as TreeViewItem;

				string path = string.Empty;

				// Check if information about export was attached (expanded item only then)
				if (ti.Tag.GetType() == typeof(ExportInfo))
				{
					ExportInfo exportInfo = ti.Tag as ExportInfo;
					if (exportInfo != null)
					{
						path = exportInfo.DirectoryInfo.FullName + "\\ExportInfo.xml";
					}

					if (!path.Equals(string.Empty))
					{
						setExportNotification(_TxtExportNote.Text, path, exportInfo);
					}
				}

				_FileSystemWatcher.EnableRaisingEvents = true;
			}
		}

		/// Set Export Note to XML file
		private void setExportNotification(string exportNote, string exportInfoPath, ExportInfo exportInfo)
		{
			if (!exportInfoPath.Equals(string.Empty))
			{
				try
				{
					// add if not exists
					XmlDocument xmlNewExportInfo = new XmlDocument();
					xmlNewExportInfo.Load(exportInfoPath);
					XmlNode node = xmlNewExportInfo.SelectSingleNode("ExportJob").SelectSingleNode("Information");
					XmlAttribute atr = node.Attributes["ExportNote"];

					// The ExportNote attribute is created if it is missing, so older ExportInfo
					// files get a note on their first save.
					if (atr == null)
					{
						atr = node.OwnerDocument.CreateAttribute("ExportNote");
						atr.Value = exportNote;
						node.Attributes.Append(atr);
					}
					else
					{
						atr.Value = exportNote;
					}

					xmlNewExportInfo.Save(exportInfoPath);

					exportInfo.ExportNote = exportNote;
				}
				catch (Exception ex)
				{
					MessageBox.Show("Saving the export note failed:\n\n" + ex.Message, "Export Note Not Saved!", MessageBoxButton.OK);
				}
			}
		}

		#endregion Buttons

		#region Cleanup

		/// Event Handler for Application is closing
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Terminate the update thread when closing
			try
			{
				if (thUpdateDirectory != null)
				{
					// Thread.Abort ends a rebuild that is still running while the window closes.
					// The background tasks started in the constructor are not stopped here.
					thUpdateDirectory.Abort();
				}
			}
			catch (Exception ex)
			{

			}
		}

		/// Highlight the selected tree view item when the tree view loses focus
		private void _TreeViewExportData_LostFocus(object sender, RoutedEventArgs e)
		{
			if (_TreeViewExportData.SelectedItem is TreeViewItem selectedItem)
			{
				selectedItem.Background = Brushes.Red;
			}
		}

		#endregion Cleanup

		#region Filter

		/// Show filter popup
		private void _BtnFilterClicked(object sender, RoutedEventArgs e)
		{
			_PopupFilter.IsOpen = true;
		}

		/// Apply Filter Data 
		private void _BtnApply_Click(object sender, RoutedEventArgs e)
		{
			// IsChecked is nullable, so comparing it to true turns the indeterminate state into
			// false.
			ApplyFilter(_ChkFilterLockExport.IsChecked == true, _TxtCameraFilter.Text, _TxtNoteFilter.Text);

			_PopupFilter.IsOpen = false;
		}

		/// Apply Filter Data 
		private void ApplyFilter(bool isLockedOnly, string cameraFilter, string noteFilter)
		{
			_FilterLockedOnly = isLockedOnly;
			_FilterNote = noteFilter;

			// split cameras with by ;
			_FilterCameraNames.Clear();
			// Empty parts are dropped, so "cam1;;cam2;" gives two filters. Parts are not trimmed,
			// so a space after ';' is part of the filter text.
			string[] cameraParts = cameraFilter.Split(';');
			foreach (string cameraPart in cameraParts)
			{
				if (!cameraPart.Equals(string.Empty))
				{
					_FilterCameraNames.Add(cameraPart);
				}
			}

			// Refresh Filter
			doRefresh();
		}


		/// Reset all filter data for import data
		private void _BtnFilterDeleteClicked(object sender, RoutedEventArgs e)
		{
			_FilterLockedOnly = false;
			_FilterCameraNames.Clear();
			_FilterNote = string.Empty;

			// Refresh Filter
			doRefresh();
		}

		/// Refresh Tree View Data
		private void doRefresh()
		{
			// Filter changes only take effect through a rebuild; if one is already running, the
			// new filter is applied at the next rebuild. Without a server configuration there is no tree.
			if (thUpdateDirectory != null && !thUpdateDirectory.IsAlive)
			{
				ThreadStart thStart = new ThreadStart(updateExportedDirectories);
				thUpdateDirectory = new Thread(thStart);
				thUpdateDirectory.Start();
			}
		}
		#endregion Filter
	}
}

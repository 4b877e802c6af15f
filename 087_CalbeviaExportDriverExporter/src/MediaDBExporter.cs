/*
 * Exports recorded media for a set of cameras over a time range through the VideoOS SDK, saves one
 * JPEG snapshot per camera, and reports progress to subscribers. A caller invokes startExport with
 * camera ids or camera items. It sets up the DBExporter with the cameras, their related
 * microphones, speakers and metadata, bookmarks, the export name and optional 256-bit encryption,
 * then writes the snapshots and starts the export. Once the export has started, a 2.5 s timer
 * polls the exporter's progress and error state and raises progressEventHandler on each change. On
 * error or at 100 the timer ends and releases the exporter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Timers;
using SELRANO.ExportManager.Shared.Configuration;
using VideoOS.Platform;
using VideoOS.Platform.Data;


namespace CalbeviaExportDriver.Exporter
{
	public delegate void DBMediaExporterProgressEventHandler(object sender, DBMediaExporterProgressEvent e);
	
	/// <summary>
	/// Event data for progress reports; the exporter below always passes null as ReferenceObject.
	/// </summary>
	public class DBMediaExporterProgressEvent : EventArgs {
		private string _errorMessage;
		private bool _hasErrorCode;
		private int _progress;
		private object _referenceObject;
		public DBMediaExporterProgressEvent(int progress, bool hasErrorCode, string errorMessage, object referenceObject){
			_progress = progress;
			_hasErrorCode = hasErrorCode;
			_errorMessage = errorMessage;
			_referenceObject = referenceObject;
		}

		public int Progress{
			get{
				return _progress;
			}
			set{
				_progress = value;
			}
		}
		public string ErrorMessage{
			get{
				return _errorMessage;
			}
			set{
				_errorMessage = value;
			}
		}
		public bool ErrorCode{
			get{
				return _hasErrorCode;
			}
			set{
				_hasErrorCode = value;
			}
		}
		public object ReferenceObject{
			get{
				return _referenceObject;
			}
			set{
				_referenceObject = value;
			}
		}

	}

	public class MediaDBExporter
	{
		System.Timers.Timer progressTimer;
		private string metaText = "";
		private int initValue = -1;
		private int progress;
		private VideoOS.Platform.Data.DBExporter dbExportClient;
		private DateTime _startTime;
		private DateTime _endTime;
		
		private string _exportedPath;
		
		private ExtendedDRARIVELSystemInfo _SystemInfo;

		private List<Item> _CameraItems = new List<Item>();

		private List<Item> _SoundRelatedItems = new List<Item>();
		
		private List<Item> _MetaDataRelatedItems = new List<Item>();

		public event DBMediaExporterProgressEventHandler progressEventHandler;

		private string errorMessage;
		/// <summary>
		/// Result of the SDK StartExport call; the polling handler is attached only when it is
		/// true.
		/// </summary>
		private bool isStarted;

		public MediaDBExporter(string metaTextString)
		{
			metaText = metaTextString;
			dbExportClient = new VideoOS.Platform.Data.DBExporter(true);
			progressTimer = new System.Timers.Timer(2500);
		}

		public int Progress{
			get{
				
				return progress;
			}
			set{
				
				progress = value;
			}
		}
		public string RecordingTime{
			get{
				return _startTime.ToLocalTime().ToString()+"-"+_endTime.ToLocalTime().ToString();
			}
		}
		public string ExportedPath{
			get{
				
				return _exportedPath;
			}
		}
		public string MetaText{
			get{
				
				return metaText;
			}
			set{
				
				metaText = value;
			}
		}

		/// <summary>
		/// Resolves each Guid to a camera Item and drops ids that do not resolve, so an export can
		/// proceed with fewer cameras than requested or with none.
		/// </summary>
		public void startExport(ExtendedDRARIVELSystemInfo systemInfo, List<Guid> cameraNames, DateTime receivedTime, DateTime startTime, DateTime endTime, string exportedPath, bool zipCompress, bool encrypt, string password, string exportName)
		{
			this._SystemInfo = systemInfo;
			List<Item> _tempCameraItems = new List<Item>();
			foreach(Guid _guid in cameraNames){
				
				Item i =this._SystemInfo.GetItemById(_guid, VideoOS.Platform.Kind.Camera);
				if(i!=null){
					_tempCameraItems.Add(i);
				}
			}
			startExport(systemInfo, _tempCameraItems, receivedTime, startTime, endTime, exportedPath, zipCompress, encrypt, password, exportName);

		}
		
		/// <summary>
		/// The caller must be subscribed to progressEventHandler before calling, because both
		/// success progress and start failure are reported only through that event.
		/// </summary>
		public void startExport(ExtendedDRARIVELSystemInfo systemInfo, List<Item> cameraNames,  DateTime receivedTime, DateTime startTime, DateTime endTime, string exportedPath, bool zipCompress, bool encrypt, string password, string exportName)
		{
			errorMessage = "";
			this._SystemInfo = systemInfo;
			this._CameraItems = cameraNames;
			this._startTime = startTime.ToLocalTime();
			this._endTime = endTime.ToLocalTime();
			this._exportedPath = exportedPath;
			progressTimer.Start();
			dbExportClient.Init();
			dbExportClient.Path = _exportedPath;
			dbExportClient.CameraList = _CameraItems;
			// Collects every related device of each camera, so a microphone shared by two cameras
			// is added to the audio list twice.
			foreach(Item i in _CameraItems){
				foreach(Item h in i.GetRelated()){
					if(h.FQID.Kind.Equals(VideoOS.Platform.Kind.Microphone) || h.FQID.Kind.Equals(VideoOS.Platform.Kind.Speaker)){
						_SoundRelatedItems.Add(h);
					}else if(h.FQID.Kind.Equals(VideoOS.Platform.Kind.Metadata)){
						_MetaDataRelatedItems.Add(h);
					}
				}
			}
			dbExportClient.AudioList = _SoundRelatedItems;
			dbExportClient.MetadataList = _MetaDataRelatedItems;
			dbExportClient.IncludeBookmarks = true;
			dbExportClient.ExportName = exportName;

			// Encryption is applied only when a non-empty password accompanies the flag; with an
			// empty password the export runs unencrypted without any error.
			if(encrypt && !password.Equals(string.Empty))
			{
				dbExportClient.Encryption = encrypt;
				dbExportClient.Password = password;
				dbExportClient.EncryptionStrength = EncryptionStrength._256;
				
			}
			
			// Any snapshot failure is swallowed, so the cameras after the failing one get no
			// image, but the media export still starts.
			try{
				createSnapshotImages(receivedTime, _CameraItems, exportedPath);
			}catch(Exception){
				
			}
			// StartExport gets both ends from the stored local-time copies, so both ends reach
			// the SDK as UTC.
			isStarted = dbExportClient.StartExport(_startTime.ToUniversalTime(), _endTime.ToUniversalTime());

			// Progress events come from the timer's Elapsed callback, which System.Timers.Timer
			// raises on a thread-pool thread, so subscribers must marshal to the UI themselves.
			if(isStarted)
			{
			    progressTimer.Elapsed += new ElapsedEventHandler(progressTimer_Elapsed);
			    progressTimer.Start();
			}
			else
			{
			    // On failure the event fires once with the SDK error text; ErrorCode is true only
			    // if LastError is non-zero.
			    int lastError = dbExportClient.LastError;
			    errorMessage = dbExportClient.LastErrorString;
			    dbExportClient.EndExport();
				if (progressEventHandler != null)
					progressEventHandler(this, new DBMediaExporterProgressEvent(this.progress, (lastError != 0), errorMessage, null));

			}


		}
		/// <summary>
		/// Saves the frame nearest to receivedTime for each camera as img\&lt;camera name&gt;.jpeg
		/// under the export path, overwriting a file of the same name.
		/// </summary>
		private void createSnapshotImages(DateTime receivedTime,  List<Item> cameraItems, string exportedPath){
			JPEGVideoSource jpegVideoSource = null;
			if(!Directory.Exists(exportedPath+"\\img\\")){
				Directory.CreateDirectory(exportedPath+"\\img\\");
			}
			foreach(Item i in cameraItems)
			{
				jpegVideoSource = new JPEGVideoSource(i);
				jpegVideoSource.Init();
				// A camera with no frame near receivedTime returns null and is skipped without an
				// image.
				object nearestFrame = jpegVideoSource.GetNearest(receivedTime);
				if(nearestFrame != null)
				{
					using(MemoryStream memoryStream = new MemoryStream((nearestFrame as VideoOS.Platform.Data.JPEGData).Bytes))
					{
						using(Image image = Image.FromStream(memoryStream, true))
						{
							image.Save(exportedPath+"\\img\\" + i.Name + ".jpeg");
						}
					}
				}
				jpegVideoSource.Close();
				jpegVideoSource = null;
			}
			
		}
		
		/// <summary>
		/// Nulling the client makes later timer ticks do nothing, because the handler checks for
		/// null first.
		/// </summary>
		public void Close()
		{
			if(dbExportClient != null)
			{
				dbExportClient.Close();
				dbExportClient = null;
			}
		}
		


		/// <summary>
		/// Polls every 2500 ms; the stored progress starts at 0, so the first event fires when the
		/// SDK reports a value other than 0.
		/// </summary>
		private void progressTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			if(dbExportClient != null)
			{
				int newProgress = dbExportClient.Progress;
				int lastError = dbExportClient.LastError;
				string lastErrorString = dbExportClient.LastErrorString;
				// Unchanged progress raises no event, even if an error has appeared meanwhile.
				if(newProgress != progress)
				{
					progress = newProgress;
					// Negative progress or any non-zero error ends the export, for example
					// progress -1 or LastError 5; the event below still fires with the final
					// values after the client is released.
					if(progress < 0 || lastError != 0 || lastError > 0)
					{
						progressTimer.Stop();

						dbExportClient.EndExport();
						dbExportClient.Close();
						dbExportClient = null;

					}
					else if(progress >= 100)
					{	
											
						progressTimer.Stop();

						dbExportClient.EndExport();
						dbExportClient.Close();
						dbExportClient = null;
					}
					// Raised for every change, including the final 100 or error tick, so
					// subscribers see the terminal state exactly once.
					if (progressEventHandler != null)
						progressEventHandler(this, new DBMediaExporterProgressEvent(this.progress, (lastError != 0), lastErrorString, null));
				}
			}
		}


	}
}

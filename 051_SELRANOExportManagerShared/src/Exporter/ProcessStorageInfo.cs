/*
 * Carries storage figures and a status message for an export process and stores them as a small
 * ProcessInfo/StorageInfo XML file. CreateAndSaveXml writes the file by replacing it through a
 * temporary file and a short-lived backup. GetFromFile reads it back and retries when the file is
 * briefly unreadable. LabelMessage and StorageMessage turn the values into display text, using
 * FormatSize for byte counts.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace SELRANO.ExportManager.Shared.Exporter
{
    public class ProcessStorageInfo
    {
        #region Private veriables

        private long _MaxStorage;
        private long _FreeableStorage;
        private long _LockedStorage;
        private string _Message;

        private bool _HasWarning;
        #endregion

        #region Constructor & Destructor & Initialization

        public ProcessStorageInfo(long maxStorage, long freeableStorage, long lockedStorage, string message, bool hasWarning)
        {
            _MaxStorage = maxStorage;
            _FreeableStorage = freeableStorage;
            _LockedStorage = lockedStorage;
            _Message = message;
            _HasWarning = hasWarning;
        }
        #endregion

        #region Public properties

        public long MaxStorage { get { return _MaxStorage; } set { _MaxStorage = value; } }
        public long FreeableStorage { get { return _FreeableStorage; } set { _FreeableStorage = value; } }
        public long LockedStorage { get { return _LockedStorage; } set { _LockedStorage = value; } }

        public string Message { get { return _Message; } set { _Message = value; } }
        public bool HasWarning { get { return _HasWarning; } set { _HasWarning = value; } }

        /// <summary>
        /// Adds the "WARNING: " prefix when HasWarning is set; a null Message adds nothing after
        /// it.
        /// </summary>
        public string LabelMessage
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (HasWarning)
                {
                    sb.Append("WARNING: ");
                }
                sb.Append(Message);
                return sb.ToString();
            }
        }
        /// <summary>
        /// Empty when none of the three sizes is positive. Otherwise it starts with a newline and
        /// shows used space as freeable plus locked. For example, freeable 1,073,741,824, locked
        /// 536,870,912 and max 10,737,418,240 give "1.5 GB of 10 GB (Locked = 512 MB)".
        /// </summary>
        public string StorageMessage
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (_MaxStorage > 0 || _LockedStorage > 0 || _FreeableStorage > 0)
                {
                    sb.Append("\n" + FormatSize(FreeableStorage + _LockedStorage) + " of " + FormatSize(MaxStorage) + " (Locked = " + FormatSize(_LockedStorage) + ")");
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Divides by 1024 until the value is below 1024 or the unit reaches TB, then prints at
        /// most two decimals in the current culture. So 1536 gives "1.5 KB" and 1023 gives "1023
        /// B". Values of 1024 TB or more stay in TB, and negative sizes stay in bytes.
        /// </summary>
        public static string FormatSize(long size)
        {
            String[] unit = { "B", "KB", "MB", "GB", "TB" };

            double sizeConverted = size;
            int i;
            for (i = 0; sizeConverted >= 1024 && i < unit.Length - 1; i++, sizeConverted /= 1024) { }
            return string.Format("{0:0.##} {1}", sizeConverted, unit[i]);
        }

        /// <summary>
        /// Makes up to three attempts with no pause between them; a missing file returns zeros with
        /// a warning message at once. An I/O error retries, and any other error, such as a missing
        /// attribute, stores its message and retries. After three failures the result holds the
        /// last error text with no warning flag, plus any values parsed before the error.
        /// FileShare.ReadWrite lets the read proceed while a writer holds the file open.
        /// </summary>
        public static ProcessStorageInfo GetFromFile(string path)
        {
            long max = 0;
            long freeable = 0;
            long locked = 0;

            string message = string.Empty;
            bool hasWarning = false;

            int maxRetries = 3; // Maximum number of retries
            while (maxRetries > 0)
            {
                if (File.Exists(path))
                {
                    try
                    {
                        using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(fileStream);
                            XmlNode node = doc.SelectSingleNode("ProcessInfo").SelectSingleNode("StorageInfo");
                            max = long.Parse(node.Attributes["max"].InnerText);
                            freeable = long.Parse(node.Attributes["freeable"].InnerText);
                            locked = long.Parse(node.Attributes["locked"].InnerText);

                            message = node.Attributes["message"].InnerText;
                            hasWarning = bool.Parse(node.Attributes["warning"].InnerText);
                        }
                    }
                    catch (IOException)
                    {
                        maxRetries--;
                        continue; // Retry loop
                    }
                    catch (Exception ex)
                    {
                        message = ex.Message;
                        maxRetries--;
                        continue; // Retry loop for other exceptions
                    }
                    break; // Exit loop if successful
                }
                else
                {
                    message = "No Storage Info available yet!";
                    hasWarning = true;
                    break; // Exit loop if file does not exist
                }
            }

            return new ProcessStorageInfo(max, freeable, locked, message, hasWarning);
        }

        /// <summary>
        /// Writes the XML to a fresh temporary file, then swaps it in. The old backup is deleted,
        /// the current file is copied to the backup (storage.xml becomes storage.bak), the current
        /// file is deleted and the temporary file is moved into place. The delete comes first
        /// because File.Move fails when the target exists.
        /// </summary>
        public void CreateAndSaveXml(string path)
        {
            // https://stackoverflow.com/questions/5015719/how-to-check-if-a-file-is-in-use
            string tempPath = Path.GetTempFileName();
            string backupPath = path.Replace(".xml", ".bak");

            try
            {
                string directoryPath = Path.GetDirectoryName(path);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                // Create XML document
                XmlDocument doc = new XmlDocument();
                XmlElement processinfoElement = doc.CreateElement("ProcessInfo");
                doc.AppendChild(processinfoElement);
                XmlElement infoElement = doc.CreateElement("StorageInfo");
                infoElement.SetAttribute("max", MaxStorage.ToString());
                infoElement.SetAttribute("freeable", FreeableStorage.ToString());
                infoElement.SetAttribute("locked", LockedStorage.ToString());
                infoElement.SetAttribute("message", Message);
                infoElement.SetAttribute("warning", HasWarning.ToString());
                processinfoElement.AppendChild(infoElement);

                // Save XML to temporary file
                doc.Save(tempPath);

                // Replace the original file with retries
                int maxRetries = 3;
                // Each I/O failure uses up one of three attempts, with a 100 ms wait between them.
                // The third failure rethrows, and the outer Exception handler logs it again before
                // rethrowing.
                int delay = 100; // Wait time between retries (in milliseconds)

                while (maxRetries > 0)
                {
                    try
                    {
                        // Log the operations
                        if (File.Exists(backupPath))
                        {
                            File.Delete(backupPath);
                            Console.WriteLine("Deleted backup file: " + backupPath);
                        }
                        if (File.Exists(path))
                        {
                            File.Copy(path, backupPath); // Create backup first
                            Console.WriteLine("Backup created: " + backupPath);
                        }
                        if (File.Exists(path))
                        {
                            File.Delete(path); // Remove original file
                            Console.WriteLine("Deleted original file: " + path);
                        }
                        File.Move(tempPath, path); // Move the temporary file to the target path
                        Console.WriteLine("Moved temporary file to: " + path);
                        break; // Success
                    }
                    catch (IOException ioEx)
                    {
                        maxRetries--;
                        Console.WriteLine($"IO Exception: {ioEx.Message}. Retries left: {maxRetries}");
                        if (maxRetries == 0)
                        {
                            Console.WriteLine("Failed to replace file after 3 attempts: " + ioEx.Message);
                            throw; // Throw exception after max retries
                        }
                        System.Threading.Thread.Sleep(delay); // Wait before retrying
                    }
                }
            }
            catch (UnauthorizedAccessException uaEx)
            {
                Console.WriteLine("Permission error: " + uaEx.Message);
                throw; // Re-throw the exception
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unexpected error: " + ex.Message);
                throw; // Re-throw the exception
            }
            finally
            {
                // Clean up temporary and backup files
                if (File.Exists(tempPath))
                {
                    // The temporary file is still present here only when the move never happened.
                    File.Delete(tempPath);
                    Console.WriteLine("Deleted temporary file: " + tempPath);
                }
                // The backup is removed even after success, so it exists only while a replacement
                // is in progress.
                if (File.Exists(backupPath))
                {
                    File.Delete(backupPath);
                    Console.WriteLine("Deleted backup file: " + backupPath);
                }
            }
        }
        #endregion
    }
}

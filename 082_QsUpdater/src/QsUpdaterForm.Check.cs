/*
 * Works out which updates and hotfixes the installed TorteLor applications still need, then drives
 * the check, download and install background workers, either unattended or as a one-off
 * notification check. The local side reads install folders from HKLM and version levels from each
 * folder's HotFix.ini. The remote side asks a web service and falls back to a plain text file; in
 * client-server mode it reads a local repository share instead. Results pass between methods
 * through form fields such as _appVer, _lastVerClient, _lastVerServer and _lastVerServerOnLine.
 * Failures are not thrown: they are stored in _exception or _exceptionServer, which callers test
 * with CheckAndLogError once each worker has finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Timers;
using System.Windows.Forms;
using QsUpdater.Properties;
using Microsoft.Win32;
using Newtonsoft.Json;
using XDMessaging;
using UpdateHotfixService;

namespace QsUpdater
{
    #region Form

    public partial class QsUpdaterForm : DevExpress.XtraEditors.XtraForm
    {
        #region GetInfo

        /// <summary>
        /// Returns the newest hotfix level published for appName at version appVer, as at most
        /// three characters. When nothing can be read, the result is "000". This method always goes
        /// online, whatever the value of _clientServer. It records connection failures in
        /// _exceptionServer, while GetHotfixToDownload records them in _exception.
        /// </summary>
        private string GetHotfixToDownloadServer(string appName, string appVer, string hotfixVer)
        {
            // Stays empty unless the service or the fallback file supplies a value, and the
            // default level is kept in that case.
            var onlineVer = string.Empty;
            var htfVer = "000";
            try
            {
                // _webServicesHotfix is a format string whose {0} and {1} receive the application
                // name and version.
                var webRequest =
                    (HttpWebRequest)
                        WebRequest.Create(string.Format(_webServicesHotfix, appName, appVer));
                
                // Every request in this file goes through AuthenticationAndProxySettings before it
                // is sent, so credential and proxy handling is shared and set up in one place.
                AuthenticationAndProxySettings(ref webRequest);
                webRequest.Timeout = _timeout;
                webRequest.Method = WebRequestMethods.Http.Get;
                // The result is checked for null, so a missing response and a non-OK status both
                // lead to the fallback file below rather than to the catch.
                var httpResponse = webRequest.GetResponseNoException();
                if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        onlineVer = streamReader.ReadToEnd();
                        if (!String.IsNullOrEmpty(onlineVer))
                        {
                            // The service body becomes the hotfix level. A short answer is
                            // zero-padded, for example "7" becomes "007", so it matches the
                            // three-digit form read from hotfix.txt.
                            onlineVer = onlineVer.PadLeft(3, '0');
                        }                       
                    }
                }
                else
                {
                    // The fallback is a static file at _hotfixrep + appName + "/" + appVer +
                    // "/hotfix.txt", which has the same layout as the repository file read by
                    // GetHotFixInfoOnServer.
                    webRequest =
                        (HttpWebRequest)
                            WebRequest.Create(_hotfixrep + appName + "/" + appVer + "/hotfix.txt");
                    AuthenticationAndProxySettings(ref webRequest);
                    webRequest.Timeout = _timeout;
                    webRequest.Method = WebRequestMethods.Http.Get;
                    // Unlike the first request, GetResponse throws a WebException on HTTP error
                    // statuses, so a missing fallback file ends up in the catch below.
                    httpResponse = (HttpWebResponse)webRequest.GetResponse();
                    if (httpResponse.StatusCode == HttpStatusCode.OK)
                    {
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            // The loop does not stop at the first match, so if several "HTX VER"
                            // lines exist, the last one wins.
                            while (streamReader.Peek() >= 0)
                            {
                                var readLine = streamReader.ReadLine();
                                if (!string.IsNullOrEmpty(readLine) &&
                                    (readLine.IndexOf("HTX VER", StringComparison.Ordinal) != -1))
                                {
                                    // Splitting "HTX VER: 012" on ':' with empty entries removed
                                    // gives ["HTX VER", " 012"]. After trimming, element 1 gives
                                    // "012".
                                    var htfRow = readLine.Split((new [] { ':' }), StringSplitOptions.RemoveEmptyEntries);
                                    onlineVer = htfRow[1].Trim();
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only exceptions that CheckWebFileExist rejects are turned into the user-facing
                // no-connection message. Any other exception leaves _exceptionServer unchanged,
                // and the method returns "000".
                if (!CheckWebFileExist(ex))
                {
                    _exceptionServer = Resources.Nessunaconnessioneainternet;
                }
            }

            if (!string.IsNullOrEmpty(onlineVer))
            {
                // Keeps the last three characters: "1012" gives "012", and a value of three
                // characters or fewer is returned as it is.
                htfVer = GetLast(onlineVer, 3);
            }

            if (string.IsNullOrEmpty(hotfixVer))
            {
                hotfixVer = "000";
            }

            if (string.IsNullOrEmpty(htfVer))
            {
                htfVer = "000";
            }

            return htfVer;
        }
        
        /// <summary>
        /// Reads the hotfix level for appName from the local repository share, in the folder named
        /// after _lastVerServer. UpdateToDownLoadServer must therefore have set _lastVerServer
        /// first. The returned HotFixInfo pairs that version with the level, which stays "000" when
        /// the file is missing.
        /// </summary>
        private HotFixInfo GetHotFixInfoOnServer(string appName)
        {
            // The path has the form <_hotfixRepository><appName>\<_lastVerServer>\hotfix.txt.
            // _hotfixRepository is concatenated directly, so it has to end with a separator.
            var updIni = _hotfixRepository + appName + "\\" + _lastVerServer + "\\hotfix.txt";
            var hotfixVer = "000";
            var htfVer = "000";

            if (File.Exists(updIni))
            {
                var allLines = File.ReadAllLines(updIni); // read all lines from Ini file
                foreach (var readLine in allLines)
                {
                    if (!string.IsNullOrEmpty(readLine) && (readLine.IndexOf("HTX VER", StringComparison.Ordinal) != -1))
                    {
                        var htfRow = readLine.Split((new [] { ':' }), StringSplitOptions.RemoveEmptyEntries);
                        // As in the other readers, the last "HTX VER" line in the file decides the
                        // value.
                        hotfixVer = htfRow[1].Trim();
                    }
                }
                // hotfixVer starts as "000", so when no line matches, GetLast simply returns
                // "000".
                if (!string.IsNullOrEmpty(hotfixVer))
                {
                    htfVer = GetLast(hotfixVer, 3);
                }
            }

           return new HotFixInfo(_lastVerServer, htfVer);
        }

        /// <summary>
        /// Finds the newest update version for the client and always stores it in _lastVerClient,
        /// through the finally block. The client version is a separate result from the server
        /// version, which UpdateToDownLoadServer stores in _lastVerServer. In client-server mode
        /// the version comes from the repository's update.txt. Otherwise it comes from the update
        /// web service, with a fallback file on _updaterep.
        /// </summary>
        private void UpdateToDownLoad()
        {
            // Starts from the installed version (_appVer, which GetHotFixInfo sets). Any lookup
            // that finds nothing, or that fails, therefore leaves _lastVerClient equal to the
            // current version, which means no update.
            var resultUpd = _appVer;
            try
            {
                if (_clientServer)
                {
                    var updIni = string.Format("{0}{1}\\{2}", _updateRepository, _majorver, "update.txt");
                    if (File.Exists(updIni))
                    {
                        var allLines = File.ReadAllLines(updIni); // read all lines from Ini file
                        foreach (var readLine in allLines)
                        {
                            if (!string.IsNullOrEmpty(readLine) && (readLine.IndexOf("UPD VER", StringComparison.Ordinal) != -1))
                            {
                                var updRow = readLine.Split((new[] { ':' }), StringSplitOptions.RemoveEmptyEntries);
                                resultUpd = updRow[1].Trim();
                            }
                        }
                    }
                }
                else
                {
                    // _webServicesUpdate takes the major version as {0}.
                    var updRes = string.Format(_webServicesUpdate, _majorver);
                    // In test mode, the TESTMODE suffix is appended to the service URL before the
                    // request is created.
                    if (_test)
                    {
                        updRes += (TESTMODE);
                    }

                    var webRequest = (HttpWebRequest)WebRequest.Create(updRes);
                    AuthenticationAndProxySettings(ref webRequest);
                    webRequest.Timeout = _timeout;
                    webRequest.Method = WebRequestMethods.Http.Get;
                    // A null result or a non-OK status falls through to the static update.txt on
                    // _updaterep, and not to the catch.
                    var httpResponse = webRequest.GetResponseNoException();
                    if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.OK)
                    {
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            // The whole response body becomes the version, exactly as returned.
                            resultUpd = streamReader.ReadToEnd();
                        }
                    }
                    else
                    {
                        // The fallback URL uses forward slashes because it is a web path:
                        // <_updaterep><_majorver>/update.txt.
                        updRes = string.Format("{0}{1}/{2}", _updaterep, _majorver, "update.txt");
                        webRequest = (HttpWebRequest)WebRequest.Create(updRes);
                        AuthenticationAndProxySettings(ref webRequest);
                        webRequest.Timeout = _timeout;
                        webRequest.Method = WebRequestMethods.Http.Get;
                        httpResponse = (HttpWebResponse)webRequest.GetResponse();
                        if (httpResponse.StatusCode == HttpStatusCode.OK)
                        {
                            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                while (streamReader.Peek() >= 0)
                                {
                                    var readLine = streamReader.ReadLine();
                                    if (!string.IsNullOrEmpty(readLine) &&
                                        readLine.IndexOf("UPD VER", StringComparison.Ordinal) != -1)
                                    {
                                        var updRow = readLine.Split((new[] { ':' }), StringSplitOptions.RemoveEmptyEntries);
                                        // The value after the first ':' of the last "UPD VER" line
                                        // is used. For example, "UPD VER: 12.3.0" gives "12.3.0".
                                        resultUpd = updRow[1].Trim();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors land in _exception, the client-side error field that
                // backgroundWorkerCheck_DoWork clears before each run.
                if (!CheckWebFileExist(ex))
                {
                    _exception = Resources.Nessunaconnessioneainternet;
                }
            }
            finally
            {
                // Runs even after an exception, so _lastVerClient is always refreshed, falling
                // back to _appVer.
                _lastVerClient = resultUpd;
            }
        }

        /// <summary>
        /// Fills two server-side fields. _lastVerServer receives the version held in the local
        /// update repository, and _lastVerServerOnLine receives the newest published version. Check
        /// compares the two with CompareVersions. Both sources are always queried, and errors go to
        /// _exceptionServer.
        /// </summary>
        private void UpdateToDownLoadServer()
        {
            var resultUpd = string.Empty;
            try
            {
                // The repository file is read whenever it exists. If it has no "UPD VER" line,
                // _lastVerServer keeps whatever value it had before.
                var updIni = string.Format("{0}{1}\\{2}", _updateRepository, _majorver, "update.txt");
                if (File.Exists(updIni))
                {
                    var allLines = File.ReadAllLines(updIni); // read all lines from Ini file
                    foreach (var readLine in allLines)
                    {
                        if (!string.IsNullOrEmpty(readLine) && (readLine.IndexOf("UPD VER", StringComparison.Ordinal) != -1))
                        {
                            var updRow = readLine.Split((new[] { ':' }), StringSplitOptions.RemoveEmptyEntries);
                            _lastVerServer = updRow[1].Trim();
                        }
                    }
                }
                else
                {
                    // Without a repository file, the server is taken to be at the base release of
                    // the major version. For example, "12" becomes "12.0.0".
                    _lastVerServer = _majorver + ".0.0";
                }

                // The online lookup follows the same service-then-file pattern as
                // UpdateToDownLoad, including the TESTMODE suffix.
                var updRes = string.Format(_webServicesUpdate, _majorver);
                if (_test)
                {
                    updRes += (TESTMODE);
                }

                var webRequest = (HttpWebRequest)WebRequest.Create(updRes);
                AuthenticationAndProxySettings(ref webRequest);
                webRequest.Timeout = _timeout;
                webRequest.Method = WebRequestMethods.Http.Get;
                // A null result or a non-OK status falls back to update.txt on _updaterep.
                var httpResponse = webRequest.GetResponseNoException();
                if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        resultUpd = streamReader.ReadToEnd();
                        if (!string.IsNullOrEmpty(resultUpd))
                        {
                            // The body is trimmed here, and only a non-empty body replaces the
                            // previous value of _lastVerServerOnLine.
                            _lastVerServerOnLine = resultUpd.Trim();
                        }
                    }
                }
                else
                {
                    updRes = string.Format("{0}{1}/{2}", _updaterep, _majorver, "update.txt");
                    webRequest = (HttpWebRequest)WebRequest.Create(updRes);
                    AuthenticationAndProxySettings(ref webRequest);
                    webRequest.Timeout = _timeout;
                    webRequest.Method = WebRequestMethods.Http.Get;
                    httpResponse = (HttpWebResponse)webRequest.GetResponse();
                    if (httpResponse.StatusCode == HttpStatusCode.OK)
                    {
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            while (streamReader.Peek() >= 0)
                            {
                                var readLine = streamReader.ReadLine();
                                if (!string.IsNullOrEmpty(readLine) &&
                                    readLine.IndexOf("UPD VER", StringComparison.Ordinal) != -1)
                                {
                                    var updRow = readLine.Split((new[] {':'}), StringSplitOptions.RemoveEmptyEntries);
                                    // The last matching "UPD VER" line in the fallback file
                                    // decides the online version.
                                    _lastVerServerOnLine = updRow[1].Trim();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The same CheckWebFileExist filter as the other lookups applies, but the message
                // goes to the server error field.
                if (!CheckWebFileExist(ex))
                {
                    _exceptionServer = Resources.Nessunaconnessioneainternet;
                }
            }
        }

        /// <summary>
        /// Reads the installed version and hotfix level from &lt;appPath&gt;\HotFix.ini. The file
        /// must exist; no exception is caught here. For the lines "CompleteVersion=12.1.0",
        /// "[12.1.0]" and "HTX=005", the result is HotFixInfo("12.1.0", "005"). As a side effect,
        /// the version is also stored in _appVer.
        /// </summary>
        private HotFixInfo GetHotFixInfo(string appPath)
        {
            var resultHtf = "";
            var htfVer = "000";
            var isCurrentUp = false;
            // A missing HotFix.ini makes the StreamReader constructor throw, and the exception
            // propagates to the caller.
            using (var streamReader = new StreamReader(Path.Combine(appPath, "HotFix.ini")))
            {
                while (streamReader.Peek() >= 0)
                {
                    var readRow = streamReader.ReadLine();
                    // Only the first CompleteVersion line counts, because resultHtf is no longer
                    // empty after it. The key test ignores case.
                    if (string.IsNullOrEmpty(resultHtf) && readRow.StartsWith("CompleteVersion", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var keyRow = readRow.Split('=');
                        readRow = keyRow[0];
                        resultHtf = keyRow[1];
                        // _appVer is overwritten for every folder read. After several calls, it
                        // holds the version of the last HotFix.ini parsed, which UpdateToDownLoad
                        // then uses as its default.
                        _appVer = resultHtf;
                    }
                    else if (!string.IsNullOrEmpty(resultHtf) && readRow.Equals("["+ resultHtf +"]"))
                    {
                        // The section header must equal "[" + version + "]" exactly, with case and
                        // spacing included, or the level stays "000".
                        isCurrentUp = true;
                    }
                    else if (isCurrentUp)
                    {
                        var keyRow = readRow.Split('=');
                        readRow = keyRow[0];
                        // The first line after the matching section header is taken as the hotfix
                        // entry. Its text after the first '=' becomes the level, without trimming.
                        htfVer = keyRow[1];
                        // Stops reading at once, so later sections cannot override the level.
                        break;
                    }
                }
            }

            return new HotFixInfo(resultHtf,htfVer);
        }

        /// <summary>
        /// Collects the install folders of appname for the current _majorver from the TorteLor
        /// registry keys under HKLM. A folder counts only if it contains hotfix.ini, and each
        /// folder appears once. qsKeys holds the subkey names, tested by prefix.
        /// </summary>
        private List<string> GetAppPaths(string appname, List<object> qsKeys)
        {
            var appPathsList = new List<string>();
            // COMMON has a fixed folder instead of registry entries, so it is added only if
            // hotfix.ini exists there. No qsKeys entry matches COMMON in the loop below.
            if (appname.Equals("COMMON", StringComparison.InvariantCultureIgnoreCase))
            {
                if (File.Exists(Path.Combine(_commonFilePath, "hotfix.ini")))
                {
                    appPathsList.Add(_commonFilePath);
                }
            }
            // Each subkey name is tested against every product rule, so the rules act as
            // independent filters. Only the three QsMechInv branches are mutually exclusive.
            for (var i = 0; i < qsKeys.Count; i++)
            {
                var appKey = qsKeys[i].ToString();
                var appPath = "";
                // QsMechInv gathers folders from three key families, QsMech<major>_Inv, _Solid and
                // _Se. For each key, all three read Application\Path* values.
                if (appname.Equals("QsMechInv", StringComparison.InvariantCultureIgnoreCase))
                {
                    // With _majorver set to "12", this matches a key such as "QsMech12_Inv…", and
                    // the path values are read from SOFTWARE\TorteLor\<key>\Application\.
                    if (appKey.StartsWith($"QsMech{_majorver}_Inv", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var regkey =
                            Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + appKey +
                                                             "\\Application\\", false);
                        // OpenSubKey returns null when the key is absent, and such keys are
                        // skipped. Every value whose name starts with "Path" is considered, so a
                        // key can hold several install folders.
                        if (regkey != null)
                            foreach (var keyname in regkey.GetValueNames())
                            {
                                if (keyname.StartsWith("Path", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    appPath = regkey.GetValue(keyname, "").ToString();
                                    // A folder is accepted only if it is non-empty, holds
                                    // hotfix.ini, and is not already in the list. The duplicate
                                    // test uses ordinary case-sensitive string equality.
                                    if (!string.IsNullOrEmpty(appPath) && File.Exists(appPath + "\\hotfix.ini") &&
                                        !appPathsList.Contains(appPath))
                                    {
                                        appPathsList.Add(appPath);
                                    }
                                }
                            }
                    }
                    else if (appKey.StartsWith($"QsMech{_majorver}_Solid", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var regkey =
                            Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + appKey +
                                                             "\\Application\\", false);
                        if (regkey != null)
                            foreach (var keyname in regkey.GetValueNames())
                            {
                                if (keyname.StartsWith("Path", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    appPath = regkey.GetValue(keyname, "").ToString();
                                    if (!string.IsNullOrEmpty(appPath) && File.Exists(appPath + "\\hotfix.ini") &&
                                        !appPathsList.Contains(appPath))
                                    {
                                        appPathsList.Add(appPath);
                                    }
                                }
                            }

                    }
                    else if (appKey.StartsWith($"QsMech{_majorver}_Se", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var regkey =
                            Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + appKey +
                                                             "\\Application\\", false);
                        if (regkey != null)
                            foreach (var keyname in regkey.GetValueNames())
                            {
                                if (keyname.StartsWith("Path", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    appPath = regkey.GetValue(keyname, "").ToString();
                                    if (!string.IsNullOrEmpty(appPath) && File.Exists(appPath + "\\hotfix.ini") &&
                                        !appPathsList.Contains(appPath))
                                    {
                                        appPathsList.Add(appPath);
                                    }
                                }
                            }
                    }
                }
                // For DED, only a subkey named exactly DedPlus counts, and the version-specific
                // subkey is opened. For example, a major version of 12 opens
                // SOFTWARE\TorteLor\DedPlus\12.0\ and reads its InstallPath* values.
                if (appname.Equals("DED", StringComparison.InvariantCultureIgnoreCase) && appKey.Equals("DedPlus", StringComparison.InvariantCultureIgnoreCase))
                {
                    var regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + appKey + "\\" + string.Format("{0}.0\\", _majorver), false);
                    if (regkey != null)
                        foreach (var keyname in regkey.GetValueNames())
                        {
                            if (keyname.StartsWith("InstallPath", StringComparison.InvariantCultureIgnoreCase))
                            {
                                appPath = regkey.GetValue(keyname, "").ToString();
                                if (!string.IsNullOrEmpty(appPath) && File.Exists(appPath + "\\hotfix.ini") && !appPathsList.Contains(appPath))
                                {
                                    appPathsList.Add(appPath);
                                }
                            }
                        }
                }
                // DEDOFFICE keys are matched by the prefix "DedOffice<major> Plus", and the folder
                // is read from InstallDir* values under their Setup subkey.
                if (appname.Equals("DEDOFFICE", StringComparison.InvariantCultureIgnoreCase) &&
                    appKey.StartsWith(string.Format("DedOffice{0} Plus", _majorver), StringComparison.InvariantCultureIgnoreCase))
                {
                    var regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + appKey + "\\Setup\\", false);
                    if (regkey != null)
                        foreach (var keyname in regkey.GetValueNames())
                        {
                            if (keyname.StartsWith("InstallDir", StringComparison.InvariantCultureIgnoreCase))
                            {
                                appPath = regkey.GetValue(keyname, "").ToString();
                                if (!string.IsNullOrEmpty(appPath) && File.Exists(appPath + "\\hotfix.ini") && !appPathsList.Contains(appPath))
                                {
                                    appPathsList.Add(appPath);
                                }
                            }
                        }
                }
                // QsPlot, QsTopDwgViewer, HandShake and Configuratore all use the same shape. The
                // key name starts with the product name followed by the major version, and the
                // folder comes from InstallDir* values on the key itself.
                if (appname.Equals("QsPlot", StringComparison.InvariantCultureIgnoreCase)  && appKey.StartsWith(string.Format("QsPlot{0}", _majorver), StringComparison.InvariantCultureIgnoreCase))
                {
                    var regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + appKey, false);
                    if (regkey != null)
                        foreach (var keyname in regkey.GetValueNames())
                        {
                            if (keyname.StartsWith("InstallDir", StringComparison.InvariantCultureIgnoreCase))
                            {
                                appPath = regkey.GetValue(keyname, "").ToString();
                                if (!string.IsNullOrEmpty(appPath) && File.Exists(appPath + "\\hotfix.ini") && !appPathsList.Contains(appPath))
                                {
                                    appPathsList.Add(appPath);
                                }
                            }
                        }
                }
                if (appname.Equals("QsTopDwgViewer", StringComparison.InvariantCultureIgnoreCase)  && appKey.StartsWith(string.Format("QsTopDwgViewer{0}", _majorver), StringComparison.InvariantCultureIgnoreCase))
                {
                    var regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + appKey, false);
                    if (regkey != null)
                        foreach (var keyname in regkey.GetValueNames())
                        {
                            if (keyname.StartsWith("InstallDir", StringComparison.InvariantCultureIgnoreCase))
                            {
                                appPath = regkey.GetValue(keyname, "").ToString();
                                if (!string.IsNullOrEmpty(appPath) && File.Exists(appPath + "\\hotfix.ini") && !appPathsList.Contains(appPath))
                                {
                                    appPathsList.Add(appPath);
                                }
                            }
                        }
                }
                // DedNetFileServer is the same, except that the folder comes from InstallPath*
                // values.
                if (appname.Equals("DedNetFileServer", StringComparison.InvariantCultureIgnoreCase) && appKey.StartsWith(string.Format("DedNetFileServer{0}", _majorver), StringComparison.InvariantCultureIgnoreCase))
                {
                    var regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + appKey, false);
                    if (regkey != null)
                        foreach (var keyname in regkey.GetValueNames())
                        {
                            if (keyname.StartsWith("InstallPath", StringComparison.InvariantCultureIgnoreCase))
                            {
                                appPath = regkey.GetValue(keyname, "").ToString();
                                if (!string.IsNullOrEmpty(appPath) && File.Exists(appPath + "\\hotfix.ini") && !appPathsList.Contains(appPath))
                                {
                                    appPathsList.Add(appPath);
                                }
                            }
                        }
                }
                if (appname.Equals("HandShake", StringComparison.InvariantCultureIgnoreCase) && appKey.StartsWith(string.Format("HandShake{0}", _majorver), StringComparison.InvariantCultureIgnoreCase))
                {
                    var regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + appKey, false);
                    if (regkey != null)
                        foreach (var keyname in regkey.GetValueNames())
                        {
                            if (keyname.StartsWith("InstallDir", StringComparison.InvariantCultureIgnoreCase))
                            {
                                appPath = regkey.GetValue(keyname, "").ToString();
                                if (!string.IsNullOrEmpty(appPath) && File.Exists(appPath + "\\hotfix.ini") && !appPathsList.Contains(appPath))
                                {
                                    appPathsList.Add(appPath);
                                }
                            }
                        }
                }
                // TOP accepts QsMech<major> keys except the _Inv and _Solid families, and reads
                // InstallDir* values from the key itself.
                if (appname.Equals("TOP", StringComparison.InvariantCultureIgnoreCase)  && appKey.StartsWith(string.Format("QsMech{0}", _majorver), StringComparison.InvariantCultureIgnoreCase) && !appKey.StartsWith($"QsMech{_majorver}_Inv", StringComparison.InvariantCultureIgnoreCase) && !appKey.StartsWith($"QsMech{_majorver}_Solid", StringComparison.InvariantCultureIgnoreCase))
                {
                    var regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + appKey, false);
                    if (regkey != null)
                        foreach (var keyname in regkey.GetValueNames())
                        {
                            if (keyname.StartsWith("InstallDir", StringComparison.InvariantCultureIgnoreCase))
                            {
                                appPath = regkey.GetValue(keyname, "").ToString();
                                if (!string.IsNullOrEmpty(appPath) && File.Exists(appPath + "\\hotfix.ini") && !appPathsList.Contains(appPath))
                                {
                                    appPathsList.Add(appPath);
                                }
                            }
                        }
                }
                if (appname.Equals("Configuratore", StringComparison.InvariantCultureIgnoreCase)  && appKey.StartsWith(string.Format("Configuratore{0}", _majorver), StringComparison.InvariantCultureIgnoreCase))
                {
                    var regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TorteLor\\" + appKey, false);
                    if (regkey != null)
                        foreach (var keyname in regkey.GetValueNames())
                        {
                            if (keyname.StartsWith("InstallDir", StringComparison.InvariantCultureIgnoreCase))
                            {
                                appPath = regkey.GetValue(keyname, "").ToString();
                                if (!string.IsNullOrEmpty(appPath) && File.Exists(appPath + "\\hotfix.ini") && !appPathsList.Contains(appPath))
                                {
                                    appPathsList.Add(appPath);
                                }
                            }
                        }
                }
            }
            // The list keeps the order of discovery, with the COMMON folder first, and it can be
            // empty.
            return appPathsList;
        }

        /// <summary>
        /// Client-side counterpart of GetHotfixToDownloadServer, and it returns the level in the
        /// same way. In client-server mode it reads hotfix.txt from the local repository for
        /// appName at appVer. Otherwise it uses the hotfix web service with the file fallback.
        /// Errors are recorded in _exception.
        /// </summary>
        private string GetHotfixToDownload(string appName, string appVer, string hotfixVer)
        {
            var onlineVer = string.Empty;
            var htfVer = "000";
            try
            {
                if (_clientServer)
                {
                    // The repository path is <_hotfixRepository><appName>\<appVer>\hotfix.txt.
                    // Here appVer comes from the caller, whereas GetHotFixInfoOnServer uses
                    // _lastVerServer.
                    var updIni = _hotfixRepository + appName + "\\" + appVer + "\\hotfix.txt";
                    if (File.Exists(updIni))
                    {
                        var allLines = File.ReadAllLines(updIni); // read all lines from Ini file
                        foreach (var readLine in allLines)
                        {
                            if (!string.IsNullOrEmpty(readLine) &&
                                (readLine.IndexOf("HTX VER", StringComparison.Ordinal) != -1))
                            {
                                var htfRow = readLine.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                                onlineVer = htfRow[1].Trim();
                            }
                        }
                    }
                }
                else
                {
                    HttpWebRequest webRequest;
                    var webService = string.Format(_webServicesHotfix, appName, appVer);
                    webRequest = (HttpWebRequest)WebRequest.Create(webService);
                    AuthenticationAndProxySettings(ref webRequest);
                    webRequest.Timeout = _timeout;
                    webRequest.Method = WebRequestMethods.Http.Get;
                    // A null result or a non-OK status from the service moves on to the static
                    // hotfix.txt under _hotfixrep.
                    var httpResponse = webRequest.GetResponseNoException();
                    if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.OK)
                    {
                        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            onlineVer = streamReader.ReadToEnd();
                            if (!String.IsNullOrEmpty(onlineVer))
                            {
                                // Short service answers are zero-padded to three digits, so "5"
                                // becomes "005".
                                onlineVer = onlineVer.PadLeft(3, '0');
                            }
                        }
                    }
                    else
                    {
                        webRequest =
                            (HttpWebRequest)
                                WebRequest.Create(_hotfixrep + appName + "/" + appVer + "/hotfix.txt");
                        AuthenticationAndProxySettings(ref webRequest);
                        webRequest.Timeout = _timeout;
                        webRequest.Method = WebRequestMethods.Http.Get;
                        // Here an HTTP error status throws instead of returning, which sends
                        // control to the catch below.
                        httpResponse = (HttpWebResponse) webRequest.GetResponse();
                        if (httpResponse.StatusCode == HttpStatusCode.OK)
                        {
                            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                while (streamReader.Peek() >= 0)
                                {
                                    var readLine = streamReader.ReadLine();
                                    if (!string.IsNullOrEmpty(readLine) &&
                                        (readLine.IndexOf("HTX VER", StringComparison.Ordinal) != -1))
                                    {
                                        var htfRow = readLine.Split((new[] {':'}), StringSplitOptions.RemoveEmptyEntries);
                                        onlineVer = htfRow[1].Trim();
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only errors that CheckWebFileExist does not accept produce the no-connection
                // message, and the method still returns a level.
                if (!CheckWebFileExist(ex))
                {
                    _exception = Resources.Nessunaconnessioneainternet;
                }
            }

            if (!string.IsNullOrEmpty(onlineVer))
            {
                // Reduces the level to its last three characters. For example, "0012" gives "012".
                htfVer = GetLast(onlineVer, 3);
            }
            
            
            if (string.IsNullOrEmpty(hotfixVer))
            {
                hotfixVer = "000";
            }

            if (string.IsNullOrEmpty(htfVer))
            {
                htfVer = "000";
            }

            // Always a non-empty string. It is "000" when no level could be found.
            return htfVer;
        }

        /// <summary>
        /// Returns the last tail_length characters of source, or source itself when it is that
        /// short or shorter. For example, ("12345", 3) gives "345" and ("5", 3) gives "5". The
        /// callers check that source is not empty before calling.
        /// </summary>
        private string GetLast(string source, int tail_length)
        {
            if (tail_length >= source.Length)
                return source;
            return source.Substring(source.Length - tail_length);
        }

        #endregion

        #region progress bar

        /// <summary>
        /// The client tab's status bar shows a message with a running marquee, and its icon is
        /// cleared so that no earlier result icon remains.
        /// </summary>
        private void StartProgressBarMarquee(string msgToShow)
        {
            tsImage.Glyph = null;
            tsLabel.Caption = msgToShow;
            tsProgBar.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
        }

        /// <summary>
        /// Resets the client status bar to empty and hides the marquee.
        /// </summary>
        private void EndProgressBarMarquee()
        {
            tsImage.Glyph = null;
            tsLabel.Caption = string.Empty;
            tsProgBar.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
        }

        /// <summary>
        /// Same as StartProgressBarMarquee, but for the separate status bar items on the server
        /// tab.
        /// </summary>
        private void StartProgressBarServerMarquee(string msgToShow)
        {
            tsImageServer.Glyph = null;
            tsLabelServer.Caption = msgToShow;
            tsProgBarServer.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
        }

        /// <summary>
        /// Resets the server tab's status bar and hides its marquee.
        /// </summary>
        private void EndProgressBarServerMarquee()
        {
            tsImageServer.Glyph = null;
            tsLabelServer.Caption = string.Empty;
            tsProgBarServer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
        }

        #endregion

        #region check and install

        /// <summary>
        /// Is true only when every entry in _htfToDwnl is marked Installed, and also when the list
        /// is empty.
        /// </summary>
        private bool AllHotfixInstalled()
        {
            return _htfToDwnl.All(item => item.Installed);
        }

        /// <summary>
        /// Server counterpart; it is likewise true when _htfToDwnlServer is empty.
        /// </summary>
        private bool AllHotfixInstalledServer()
        {
            return _htfToDwnlServer.All(item => item.Installed);
        }

        #endregion

        #region others

        /// <summary>
        /// Appends one line to QsUpdaterLog.txt in the user's temp folder. The file is created on
        /// first use and is never truncated.
        /// </summary>
        private void Logger(string ex)
        {
            var pathTemp = Path.GetTempPath();
            using (var sw = new StreamWriter(Path.Combine(pathTemp, "QsUpdaterLog.txt"), true))
            {
                sw.WriteLine(ex);
            }
        }

        /// <summary>
        /// Runs the whole check, download and install sequence unattended. The server tab's steps
        /// run first, then the client tab's steps, and the flags can force either part. Each step
        /// is started through its button handler and is awaited before the next step is looked at.
        /// The first error that CheckAndLogError finds stops the remaining steps.
        /// </summary>
        private void RunSilent(bool forceServer = false, bool forceClient = false)
        {
            // Without forcing, silent mode works on exactly one side, chosen by Server. A caller
            // can force both sides, and the server side then finishes before the client side
            // starts.
            var workOnServer = forceServer || (Silent && Server);
            var workOnClient = forceClient || (Silent && !Server);

            if (workOnServer)
            {
                xtraTabControl1.SelectedTabPage = tabserver;
                StartProgressBarServerMarquee(Resources.ControlloaggiornamentiehotfixdisponibiliAttendere);
                // The check worker decides which buttons are enabled. That Enabled state is what
                // this method later reads to choose the next step.
                backgroundWorkerCheckServer.RunWorkerAsync();
                // Busy-waits on the UI thread. DoEvents keeps the form responsive and lets the
                // workers' completion events run, and the loop polls once per second.
                do
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(1000);
                } while (backgroundWorkerCheckServer.IsBusy);
                // Stops before downloading when the check recorded a server error.
                if (CheckAndLogError(_exceptionServer))
                    return;
                if (btnDownloadUpdateServer.Enabled)
                {
                    // The click handler is called directly with a null sender, so the handler must
                    // not depend on it.
                    btnDownloadUpdateServer_Click(null, EventArgs.Empty);
                    // The check worker is awaited as well, since the download step may start a new
                    // check when it finishes.
                    do
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(1000);
                    } while (backgroundWorkerDownloadUpdateServer.IsBusy || backgroundWorkerCheckServer.IsBusy);
                }
                if (CheckAndLogError(_exceptionServer))
                    return;

                if (btnDownLoadHotfixServer.Enabled)
                {
                    btnDownLoadHotfixServer_Click(null, EventArgs.Empty);
                    do
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(1000);
                    } while (backgroundWorkerDownLoadHotfixServer.IsBusy);
                }
                if (CheckAndLogError(_exceptionServer))
                    return;
            }

            // Returns here when the client side was not requested, even if the server steps ran.
            if (!workOnClient) return;
            xtraTabControl1.SelectedTabPage = tabclient;
            StartProgressBarMarquee(Resources.ControlloaggiornamentiehotfixdisponibiliAttendere);
            // Client sequence: check, download update, install update, then download hotfixes.
            // Each step runs only if its button was enabled by the step before it.
            backgroundWorkerCheck.RunWorkerAsync();
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(1000);
            } while (backgroundWorkerCheck.IsBusy);
            if (CheckAndLogError(_exception))
                return;
            if (btnDownLoadUpdate.Enabled)
            {
                btnDownLoadUpdate_Click(null, EventArgs.Empty);
                do
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(1000);
                } while (backgroundWorkerDownloadUpdate.IsBusy);
            }
            if (CheckAndLogError(_exception))
                return;
            if (btnInstallUpdate.Enabled)
            {
                btnInstallUpdate_Click(null, EventArgs.Empty);
                do
                {
                    Application.DoEvents();
                    // Installing may trigger a fresh check, so the loop waits for both workers
                    // before the hotfix button state is read.
                    System.Threading.Thread.Sleep(1000);
                } while (backgroundWorkerInstallUpdate.IsBusy || backgroundWorkerCheck.IsBusy);
            }
            if (CheckAndLogError(_exception))
                return;
            if (btnDownload.Enabled)
            {
                btnDownload_Click(null, EventArgs.Empty);
                do
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(1000);
                } while (backgroundWorkerDownload.IsBusy);
            }
            // The final result is only logged, because no step follows it.
            CheckAndLogError(_exception);
        }

        #endregion

        #region new management

        /// <summary>
        /// Opens HKCU\&lt;_regApp&gt; for read and write. The result is null when the key does not
        /// exist, and every caller checks for that.
        /// </summary>
        private static RegistryKey GetUpdRegKey()
        {
            return Registry.CurrentUser.OpenSubKey(_regApp, RegistryKeyPermissionCheck.ReadWriteSubTree);
        }

        /// <summary>
        /// Stores a timestamp in two values: a QWORD holding DateTime.ToBinary, which
        /// DateTime.FromBinary can restore with its Kind, and a readable copy under
        /// "&lt;name&gt;_String" in the current culture's format.
        /// </summary>
        private static void RegSetDate(RegistryKey key, string name, DateTime dateTime)
        {
            try
            {
                key.SetValue(name, dateTime.ToBinary(), RegistryValueKind.QWord);
                key.SetValue(name + "_String", dateTime.ToString());
            }
            catch (Exception)
            {
                throw;
            }
        }
      
        /// <summary>
        /// Publishes the check result for other programs. It writes ToUpdate and ToHotfix as "1" or
        /// "0" strings under the updater's HKCU key, and then broadcasts one message on
        /// _broadcasterChannel. Nothing happens unless _newManagement is set and the key exists.
        /// </summary>
        private void NotifyToControlPanel(bool toUpdate, bool toHotfix)
        {
            if (!_newManagement)
            {
                return;

            }
            var regKey = _newManagement ? GetUpdRegKey() : null;
            if (regKey == null) return;
            if (toUpdate)
            {
                regKey.SetValue("ToUpdate", "1");
            }
            else
            {
                regKey.SetValue("ToUpdate", "0");
            }

            if (toHotfix)
            {
                regKey.SetValue("ToHotfix", "1");
            }
            else
            {
                regKey.SetValue("ToHotfix", "0");
            }

            // Exactly one message is sent, with update taking precedence over hotfix. For example,
            // toUpdate=false and toHotfix=true writes ToUpdate=0 and ToHotfix=1 and sends
            // "hotfix". With both false, it sends "updated".
            if (toUpdate) {
                _broadcaster.SendToChannel(_broadcasterChannel, "update");
            } else if (toHotfix) {
                _broadcaster.SendToChannel(_broadcasterChannel, "hotfix");
            } else {
                _broadcaster.SendToChannel(_broadcasterChannel, "updated");
            }
        }

        /// <summary>
        /// Notification mode. It runs the check worker for the side chosen by Server and then
        /// decides whether an update or only hotfixes are pending. If something is pending, it
        /// shows a desktop alert and sets wait, and it then reports the result through
        /// NotifyToControlPanel. An error from the check returns early, so neither the alert nor
        /// the control-panel values are produced.
        /// </summary>
        private void Check()
        {
            var notifyNeedUpdate = false;
            var notifyNeedHotfix = false;

            var regKey = GetUpdRegKey();
            if (_newManagement && regKey != null)
            {
                // LastCheckNotif is written with the full current time before the check runs, so
                // an attempt is recorded even if the check then fails.
                RegSetDate(regKey, "LastCheckNotif", DateTime.Now);
            }
            if (Server)
            {
                // The worker fills _lastVerServer, _lastVerServerOnLine and _htfToDwnlServer,
                // which the comparison below reads.
                backgroundWorkerCheckServer.RunWorkerAsync();
                do
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(1000);
                } while (backgroundWorkerCheckServer.IsBusy);
                if (CheckAndLogError(_exceptionServer))
                    return;

                
                // Versions are compared part by part as numbers, so "12.10.0" is newer than
                // "12.9.0"; text that does not parse as a version is compared as a string.
                notifyNeedUpdate |= CompareVersions(_lastVerServer, _lastVerServerOnLine) < 0;
                // Hotfixes are looked at only when no update is pending, so the two flags are
                // never both true.
                if (!notifyNeedUpdate)
                {
                    // The loop stops at the first uninstalled entry; it has the same effect as
                    // Any(item => !item.Installed).
                    foreach (var item in _htfToDwnlServer.Where(item => !item.Installed))
                    {
                        notifyNeedHotfix = true;
                        break;
                    }
                }
            }
            else
            {
                backgroundWorkerCheck.RunWorkerAsync();
                do
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(1000);
                } while (backgroundWorkerCheck.IsBusy);
                if (CheckAndLogError(_exception))
                    return;

                // On the client side, CheckNeedUpdate makes the update decision, after the check
                // worker has filled in _lastVerClient.
                notifyNeedUpdate |= CheckNeedUpdate(); 
                if (!notifyNeedUpdate)
                {
                    foreach (var item in _htfToDwnl.Where(item => !item.Installed))
                    {
                       notifyNeedHotfix = true;
                        break;
                    }
                }
            }

            // The alert and the LastShownNotif timestamp appear only when something is pending.
            // The control-panel values are written in every case that reaches the end.
            if (notifyNeedUpdate || notifyNeedHotfix)
            {
                var alert = new DevExpress.XtraBars.Alerter.AlertControl();
                // Clicking the alert asks for installation and releases the wait, while closing it
                // only releases the wait. Both handlers run later on the UI thread.
                alert.AlertClick += (sender, e) =>
                {
                    install = true;
                    wait = false;
                };
                alert.FormClosing += (sender, e) =>
                {
                    wait = false;
                };
                // The alert closes itself after 3000 ms, which raises FormClosing and clears wait.
                alert.AutoFormDelay = 3000;
                // The update text includes the version found in _lastVerClient, while the hotfix
                // text is fixed.
                alert.Show(null, new DevExpress.XtraBars.Alerter.AlertInfo("TorteLor",
                    (notifyNeedUpdate
                        ? Resources.Disponibilenuovaversione_ + _lastVerClient + " !!!"
                        : Resources.DisponibilinuoviHotfix___), Resources.QsUpdater.ToBitmap()));
                // Set after Show returns; the alert's handlers are what set it back to false.
                wait = true;
                if (_newManagement && regKey != null)
                {
                    // LastShownNotif stores DateTime.Today, that is, midnight of the current day,
                    // while LastCheckNotif keeps the full time.
                    RegSetDate(regKey, "LastShownNotif", DateTime.Today);
                }
            }
            // Reached whether or not an alert was shown, so the registry flags are also reset to
            // "0" when nothing is pending.
            NotifyToControlPanel(notifyNeedUpdate, notifyNeedHotfix);
        }
        
        #endregion

        /// <summary>
        /// Treats any non-empty error text as a failure. It logs the text with a timestamp and
        /// returns true so the caller can stop. Null or empty text returns false and logs nothing.
        /// </summary>
        private bool CheckAndLogError(string exception)
        {
            if (!string.IsNullOrEmpty(exception))
            {
                Logger(DateTime.Now + " : " + exception);
                return true;
            }

            return false;
        }

        #region Async

        #region check

        /// <summary>
        /// Client check on the worker thread. It first rebuilds the hotfix list and then finds the
        /// newest update version. Both steps write form fields that RunSilent and Check read once
        /// the worker is no longer busy.
        /// </summary>
        private void backgroundWorkerCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Clears the error left by a previous run, so an old failure does not stop the
                // next silent step.
                _exception = string.Empty;
                // If this call throws, UpdateToDownLoad is skipped and _lastVerClient keeps its
                // earlier value.
                HotfixListToDownload();
                UpdateToDownLoad();
            }
            catch (Exception ex)
            {
                // Any unhandled exception is turned into its message in _exception, so callers see
                // the failure through CheckAndLogError and not as a worker error.
                _exception = ex.Message;
            }
        }
        #endregion
        #endregion
    }
    #endregion

}

/*
 * Adapts a Windows Installer Session to the ISession interface: the property indexer, run modes
 * and logging forward straight to the wrapped session. Persisted properties live outside the
 * session: each value is a text file in the current user's temp folder, named after the property,
 * and a later call with the same name reads it back. I/O and access errors in these file
 * operations are swallowed.
 */
using Microsoft.Deployment.WindowsInstaller;

namespace VideoOS.Installer.Common.Utilities
{
    public class InstallerSession : ISession
    {
        Session _session;

        public InstallerSession(Session session)
        {
            _session = session;
        }

        public string this[string property]
        {
            get { return _session[property]; }
            set { _session[property] = value; }
        }

        public void SetMode(InstallRunMode mode, bool value)
        {
            _session.SetMode(mode, value);
        }

        public bool GetMode(InstallRunMode mode)
        {
            return _session.GetMode(mode);
        }

        /// <summary>
        /// Overwrites any earlier value. If the write fails, the value is silently not stored, and
        /// the caller cannot tell success from failure.
        /// </summary>
        public void SetPersistedProperty(string name, string value)
        {
            string filePath = GetFilePathFromName(name);
            try
            {
                System.IO.File.WriteAllText(filePath, value);
            }
            catch (System.IO.IOException)
            {
            }
            catch (System.UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// Returns null both when no file exists and when reading fails, so the caller sees the two
        /// cases the same way.
        /// </summary>
        public string GetPersistedProperty(string name)
        {
            string filePath = GetFilePathFromName(name);
            try
            {
                if (System.IO.File.Exists(filePath))
                {
                    return System.IO.File.ReadAllText(filePath);
                }
            }
            catch (System.IO.IOException)
            {
            }
            catch (System.UnauthorizedAccessException)
            {
            }
            return null;
        }

        /// <summary>
        /// Removing a name that has no file does nothing, and a failed delete is ignored.
        /// </summary>
        public void RemovePersistedProperty(string name)
        {
            string filePath = GetFilePathFromName(name);
            if (System.IO.File.Exists(filePath))
            {
                try
                {
                    System.IO.File.Delete(filePath);
                }
                catch (System.IO.IOException)
                {
                }
                catch (System.UnauthorizedAccessException)
                {
                }
            }
        }

        /// <summary>
        /// Each character from GetInvalidPathChars becomes an underscore. For example, "a|b" is
        /// stored as a_b in the temp folder.
        /// </summary>
        static string GetFilePathFromName(string name)
        {
            // Replace all illegal characters
            foreach (char c in System.IO.Path.GetInvalidPathChars())
            {
                name = name.Replace(c, '_');
            }
            return System.IO.Path.Combine(System.IO.Path.GetTempPath(), name);
        }

        public void Log(string msg)
        {
            _session.Log(msg);
        }

        public void Log(string format, params object[] args)
        {
            _session.Log(format, args);
        }
    }
}

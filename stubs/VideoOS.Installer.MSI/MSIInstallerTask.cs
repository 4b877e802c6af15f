// Stand-in for the installer framework's VideoOS.Installer.MSI: the base of task plug-ins that install an MSI package.
// Run(fileName) is what the installer engine calls after the adapter's Install step: DoRun installs the package
// through msiexec with the task's parameters as properties, then PostRun. Where msiexec is not there (any machine
// but Windows) the start fails, and the failure is logged and kept in Result / LastError.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.SoftwareManager.Core.Task;

namespace VideoOS.Installer.MSI
{
    public abstract class MSIInstallerTask
    {
        protected List<IPackageParameter> _parameters;

        protected TaskResult _result = TaskResult.NotRun;

        /// <summary>Separator the tasks write around their log sections.</summary>
        protected const string _dashes = "--------------------";

        /// <summary>Raised by NotifyObservers when Message or progress changed.</summary>
        public event EventHandler Updated;

        public virtual string DisplayName { get; set; }

        public virtual bool RunInFinalizeMode => false;

        public virtual bool RunInHardwareManufacturerMode => false;

        /// <summary>When set, only the plug-in's own steps run and the package itself is not installed.</summary>
        public bool RunOnlyPlugin { get; set; }

        /// <summary>The package the task works on, as handed to Run.</summary>
        public string FileName { get; protected set; }

        public TaskResult Result => _result;

        public Exception LastError { get; protected set; }

        public string Message { get; set; }

        public virtual string DefaultMessage => string.Format(CultureInfo.InvariantCulture, "{0} {1}", Verb, DisplayName);

        public int MaximumProgress { get; set; }

        public int CurrentProgress { get; set; }

        /// <summary>The msiexec switch of this task: /i installs, /x removes.</summary>
        protected virtual string MsiExecSwitch => "/i";

        protected virtual string Verb => "Installing";

        /// <summary>Runs the task on the package and returns its result; errors are logged and kept in LastError.</summary>
        public TaskResult Run(string fileName)
        {
            FileName = fileName;
            try
            {
                DoRun();
                PostRun();
            }
            catch (Exception ex)
            {
                LastError = ex;
                _result = TaskResult.Failed;
                LogManager.Write(ex);
            }
            return _result;
        }

        protected void NotifyObservers()
        {
            LogManager.Write(string.Format(CultureInfo.InvariantCulture, "{0}: {1} ({2}/{3})", DisplayName, Message, CurrentProgress, MaximumProgress));
            Updated?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void DoRun()
        {
            Message = DefaultMessage;
            NotifyObservers();
            var properties = (_parameters ?? new List<IPackageParameter>())
                .Where(p => !string.IsNullOrEmpty(p.Target))
                .Select(p => string.Format(CultureInfo.InvariantCulture, "{0}=\"{1}\"", p.Target, p.Value));
            var startInfo = new ProcessStartInfo("msiexec",
                string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" /qn {2}", MsiExecSwitch, FileName, string.Join(" ", properties)))
            {
                UseShellExecute = false
            };
            LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Running {0} {1}", startInfo.FileName, startInfo.Arguments), TraceEventType.Information);
            try
            {
                using (var process = Process.Start(startInfo))
                {
                    process.WaitForExit();
                    _result = process.ExitCode == 0 || process.ExitCode == 3010 ? TaskResult.Success : TaskResult.Failed;
                    if (_result == TaskResult.Failed)
                    {
                        LastError = new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "msiexec returned {0}", process.ExitCode));
                    }
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                LastError = ex;
                _result = TaskResult.Failed;
            }
            LogManager.Write(string.Format(CultureInfo.InvariantCulture, "{0}: package step {1}{2}", DisplayName, _result, LastError == null ? string.Empty : " (" + LastError.Message + ")"),
                _result == TaskResult.Success ? TraceEventType.Information : TraceEventType.Error);
        }

        protected virtual void PostRun()
        {
        }
    }
}

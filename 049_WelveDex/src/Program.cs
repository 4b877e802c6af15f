/*
 * Starts the viewer. It hooks an assembly resolver so libraries outside the exe folder can be
 * found, logs UI-thread exceptions, parses the command line, then runs MainViewerForm either as a
 * normal window or owned by an external window handle. Command-line switches can kill an earlier
 * copy of the same exe in the same session, pause for a debugger, run silently, or only reset
 * options without showing the form. Main returns the form's ErrorLevel once the message loop ends,
 * or the Ok code if startup throws before that.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WelveDex.Constants;
using WelveDex.Forms;
using WelveDex.Helpers;
using WelveDex.Various;

namespace WelveDex
{
    static class Program
    {
        /// <summary>
        /// Process exit code; it starts as the Ok code in Main and is replaced by the form's
        /// ErrorLevel only when ShowForm reaches its last line.
        /// </summary>
        static int _errorLevel;

        /// <summary>
        /// Must run before any type from the QualenixLib or DevExpress folders is touched, so that
        /// ShowForm and MainViewerForm can bind to them.
        /// </summary>
        private static void LoadTrick()
        {
            var currentDomain = AppDomain.CurrentDomain;
            currentDomain.AssemblyResolve += MyResolveEventHandler;//Resolve handler (the key to this sample)
        }

        /// <summary>
        /// Search order is app\QualenixLib, app\DevExpress, CommonProgramFiles\QS, then
        /// CommonProgramFiles\QS\QualenixLib. Returns null when none holds the file, so the runtime
        /// reports the original load failure.
        /// </summary>
        private static Assembly MyResolveEventHandler(object sender, ResolveEventArgs args)
        {
            //This handler is called only when the common language runtime tries to bind to the assembly and fails.

            Assembly parent = null;

            // Assembly names arrive as display names such as "Foo, Version=..., Culture=...", so
            // the text before the first comma becomes "Foo.dll". A name without a comma gets
            // ".dll" appended unless it already ends with it, compared case-insensitively.
            int i = args.Name.IndexOf(',');
            string assemblyFile;
            if (i > 0)
            {
                assemblyFile = args.Name.Substring(0, i) + ".dll";
            }
            else
            {
                assemblyFile = args.Name;
                if (!args.Name.EndsWith(".dll", StringComparison.InvariantCultureIgnoreCase))
                    assemblyFile += ".dll";
            }

            // check current app folder
            string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // GetDirectoryName can return null, in which case the app-folder checks are skipped
            // and only CommonProgramFiles is searched.
            if (folder != null)
            {
                string fileName = Path.Combine(Path.Combine(folder, "QualenixLib"), assemblyFile);
                if (File.Exists(fileName))
                {
                    // The first hit wins, so a copy in QualenixLib shadows one with the same name
                    // in DevExpress.
                    parent = Assembly.LoadFrom(fileName);
                    return parent;
                }
                fileName = Path.Combine(Path.Combine(folder, "DevExpress"), assemblyFile);
                if (File.Exists(fileName))
                {
                    parent = Assembly.LoadFrom(fileName);
                    return parent;
                }
            }
            // check programfile/QS
            string filePath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "QS"), assemblyFile);
            // The QualenixLib subfolder is tried only when the file is missing from the QS folder
            // itself.
            if (!File.Exists(filePath))
            {
                filePath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"QS\QualenixLib"), assemblyFile);
            }
            if (File.Exists(filePath))
                parent = Assembly.LoadFrom(filePath);

            return parent;
        }


        /// <summary>
        /// Set by ShowForm to the folder holding the executing assembly; it is null until then.
        /// </summary>
        public static string ApplicationFolder
        {
            get;
            set;
        }

        public static Process PriorProcess()
        // Returns a System.Diagnostics.Process pointing to
        // a pre-existing process with the same name as the
        // current one, if any; or null if the current process
        // is unique.
        {
            Process curr = Process.GetCurrentProcess();
            Process[] procs = Process.GetProcessesByName(curr.ProcessName);
            foreach (Process p in procs)
            {
                // A process counts as prior only if it has a different Id, runs in the same
                // Windows session and was started from the same executable path, so copies started
                // from another folder or in another session are ignored. The first match in
                // GetProcessesByName order is returned.
                if (
                    (p.Id != curr.Id) &&
                    (p.SessionId == curr.SessionId) &&
                    (p.MainModule.FileName == curr.MainModule.FileName)
                    )
                    return p;
            }
            return null;
        }


        [STAThread]
        static int Main()
        {
            // LoadTrick must run before ShowForm, because MainViewerForm depends on assemblies
            // that only the resolver can locate.
            StartupHelper.ActivateMultiCoreJit("DwgTopViewerStartup");
            LoadTrick();
            _errorLevel = Enums.ErrorCode(Enums.ReservedErrorcodes.Ok);
            try
            {
                Application.ThreadException += MyCommonExceptionHandlingMethod;
                // In CatchException mode, UI-thread exceptions go to
                // MyCommonExceptionHandlingMethod, which only logs them, so the message loop keeps
                // running; other exceptions from ShowForm reach the catch below.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                ShowForm();
                return _errorLevel;
            }
            catch (Exception e)
            {
                Trace.WriteLine($"QSDWGV: Error running application: {ExceptionsHelper.ExceptionToString(e)} ");
                return _errorLevel;
            }
        }
        /// <summary>
        /// Writes the formatted exception to the trace listeners and to the console; it neither
        /// changes _errorLevel nor closes the form.
        /// </summary>
        private static void MyCommonExceptionHandlingMethod(Object sender, ThreadExceptionEventArgs t)
        {
            Exception e = t.Exception;
            string s = ExceptionsHelper.ExceptionToString(e);
            Trace.WriteLine($"QSDWGV: Error running application: {s} ");
            Console.WriteLine(s);
        }

        private static void ShowForm()
        {
            Trace.WriteLine($"QSDWGV: starting application" );
            string[] args = Environment.GetCommandLineArgs();
            // Arguments splits the command line into named Parameters and positional
            // SequentialParameters; singleton, debug, silent, handle and optreset are read from
            // them below.
            var argData = new Arguments(args, true);


            // With singleton=1, an earlier instance of the same executable in the same session is
            // killed before this one builds its form; any other value leaves it running.
            if (argData.Parameters.ContainsKey("singleton")) {
                string singleton = argData.Parameters["singleton"];
                if (singleton == "1")
                {
                    Process priorProcess = Program.PriorProcess();
                    if (priorProcess != null)
                    {
                        priorProcess.Kill();
                    }
                }
            }

            // The message box blocks startup, so a debugger can be attached before the form is
            // created.
            if (argData.Parameters.ContainsKey("debug"))
                MessageBox.Show("Attach debugger...");

            AppDomain currentDomain = AppDomain.CurrentDomain;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ApplicationFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Only the presence of silent matters; its value is ignored.
            var silent = argData.Parameters.ContainsKey("silent");
        
            Trace.WriteLine($"QSDWGV: creating main form");
            MainViewerForm form = new MainViewerForm(silent, argData);
            NativeWindow nt = null;
            // handle is a decimal window handle, e.g. "1312" gives IntPtr 1312. Non-numeric text
            // makes Convert.ToInt32 throw, which reaches Main's catch and leaves the Ok exit code.
            if (argData.Parameters.ContainsKey("handle"))
            {
                nt = new NativeWindow();
                string ptr = argData.Parameters["handle"];
                IntPtr newptr = new IntPtr(Convert.ToInt32(ptr));
                nt.AssignHandle(newptr);
            }
            // optreset takes priority: options are reset and no message loop starts, so the form
            // is never shown.
            if (argData.SequentialParameters.Contains("optreset"))
                form.ResetAllOpt();
            else if (nt != null)
            {
                var context = new MyApplicationContext(form, nt);
                Application.Run(context);
            }
            else 
                Application.Run(form);
            // The resolver is removed only after the message loop returns; an exception from the
            // form skips this and the next line.
            currentDomain.AssemblyResolve -= MyResolveEventHandler;
            _errorLevel = form.ErrorLevel;
        }



        /// <summary>
        /// Runs the message loop for a form owned by a foreign window handle; the loop ends when
        /// that form closes, not when the owner window does.
        /// </summary>
        public class MyApplicationContext : ApplicationContext
        {
            private MainViewerForm _mainForm;
            private NativeWindow _nt;

            public MyApplicationContext(MainViewerForm form, NativeWindow nt)
            {
                Application.ApplicationExit += new EventHandler(this.OnApplicationExit);

                _mainForm = form;
                _mainForm.Closed += new System.EventHandler(OnFormClosed);
                _mainForm.Closing += new System.ComponentModel.CancelEventHandler(OnFormClosing);
                _nt = nt;
                _mainForm.Show(_nt);
            }

            private void OnApplicationExit(object sender, EventArgs e)
            {
                try
                {


                }
                catch { }
            }

            private void OnFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
            {

            }

            private void OnFormClosed(object sender, EventArgs e)
            {
                // The foreign handle is detached from the NativeWindow before the loop is told to
                // exit.
                _nt.ReleaseHandle();
                this.ExitThread();
            }

        }


    }
}

using System;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Immutable carrier for one progress report: a percentage and the text describing the current
    /// activity.
    /// </summary>
    internal class ProgressChangedEventArgs : EventArgs
    {
        private int _progress;

        public int Progress
        {
            get { return _progress; }
        }

        private string _message;

        public string Message
        {
            get { return _message; }
        }

        //set the percentage and message
        public ProgressChangedEventArgs(int progress, string message)
        {
            _progress = progress;
            _message = message;
        }
    }


    // Summary:
    //     ProgressPlugin
    public class ProgressPlugin
    {
        internal delegate void ProgressChangedEventHandler(object sender, ProgressChangedEventArgs e);
        private ProgressChangedEventHandler progressChanged;

        public string LatestMessage { get; set; }

        // Summary:
        //     The progress is made up of numerous steps and this property will be used
        //     to calculate the percentage of each step.
        public int ProgressSteps { get; private set; }

        // Summary:
        //     Set the current step.
        public int CurrentStep { get; set; }

        internal event ProgressChangedEventHandler ProgressChanged
        {
            add
            {
                progressChanged += value;
            }
            remove
            {
                progressChanged -= value;
            }
        }

        // Summary:
        //     Notified that the text and progress bar should be updated/function has
        //     progressed.
        //
        // Parameters:
        //   percentage:
        //     progress completed in percentage
        //
        //   procedure:
        //     what the plugin is doing at the moment
        protected void OnProgressChanged(int percentage, string procedure)
        {
            // Copies the delegate first so a subscriber removed on another thread between the
            // check and the call does not cause a null invocation.
            ProgressChangedEventHandler handler = progressChanged;
            if (handler != null)
                handler(this, new ProgressChangedEventArgs(percentage, procedure));
        }

        /// <summary>
        /// Integer division truncates, e.g. 3 steps give 33, so the steps sum to 99 rather than
        /// 100.
        /// </summary>
        public int StepInPercent
        {
            get
            {
                return 100 / ProgressSteps;
            }
        }

        /// <summary>
        /// Percentage reached after the current step completes, e.g. step 0 of 2 gives 50.
        /// </summary>
        public int NextStepInPercent
        {
            get
            {
                return ((CurrentStep + 1) * StepInPercent);
            }
        }

        // Summary:
        //     The server's TCP port.
        protected int ServerPort { get; private set; }

        // Summary:
        //     Constructor for the progress plugin with a single progress step.
        //
        // Parameters:
        //   serverPort:
        //     the server's TCP port.
        public ProgressPlugin(int serverPort) 
            : this(serverPort, 1)
        { 
        }

        /// <summary>
        /// ProgressSteps must be positive; zero would make StepInPercent divide by zero.
        /// </summary>
        public ProgressPlugin(int serverPort, int progressSteps)
        {
            if (progressSteps <= 0)
                throw new ArgumentOutOfRangeException("progressSteps");

            this.ServerPort = serverPort;
            this.ProgressSteps = progressSteps;
            this.CurrentStep = 0;
        }
    }
}

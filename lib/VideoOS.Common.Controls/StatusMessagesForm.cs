/*
 * Shows the status messages cached for each service instance of a manager in one details list, and
 * rebuilds the whole list when the form is created and on every status message update. The manager
 * supplies each instance's CachedServiceState and is told when the form closes. UpdateState and
 * CloseForm hand their work to the UI thread with BeginInvoke when they are called from another
 * thread.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using VideoOS.Common.Integration.ServiceController;

namespace VideoOS.Common.Controls
{
    /// <summary>The tray program that opens a <see cref="StatusMessagesForm"/> and owns the cached service states.</summary>
    public interface IStatusMessagesFormManager
    {
        /// <summary>Called while the form closes, so the manager can forget it.</summary>
        void FormClosing();

        /// <summary>The cached state of a service instance (0-based).</summary>
        CachedServiceState GetCachedState(int instance);
    }

    /// <summary>
    /// Lists the status messages of every service instance of its manager, newest first, and
    /// refreshes when a status message state arrives. UpdateState and CloseForm may be called
    /// from any thread.
    /// </summary>
    public class StatusMessagesForm : Form
    {
        private readonly IStatusMessagesFormManager _manager;
        private readonly int _instanceCount;
        private readonly ListView _list;

        public StatusMessagesForm(IStatusMessagesFormManager manager, int instanceCount)
        {
            _manager = manager ?? throw new ArgumentNullException(nameof(manager));
            _instanceCount = instanceCount;

            _list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            // The Instance column exists only when there is more than one instance. FillList
            // applies the same test to build three-cell or two-cell rows.
            if (instanceCount > 1)
                _list.Columns.Add("Instance", 70);
            _list.Columns.Add("Time", 140);
            _list.Columns.Add("Message", 480);
            Controls.Add(_list);
            ClientSize = new System.Drawing.Size(700, 300);
            StartPosition = FormStartPosition.CenterScreen;

            FillList();
        }

        public void UpdateState(StateUpdatedEventArgs e)
        {
            if (e == null || e.ObjectType != typeof(StatusMessageState))
                return;
            // A disposed form has no window to invoke on, so late updates are dropped.
            if (IsDisposed)
                return;
            // BeginInvoke queues the rebuild without waiting, so a background caller is not held
            // up by the refresh.
            if (InvokeRequired)
                BeginInvoke(new Action(FillList));
            else
                FillList();
        }

        public void CloseForm()
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(new Action(Close));
            else
                Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // The manager is told only when no handler cancelled the close.
            if (!e.Cancel)
                _manager.FormClosing();
        }

        private void FillList()
        {
            _list.BeginUpdate();
            try
            {
                _list.Items.Clear();
                // Math.Max makes instance 0 be read even when instanceCount is zero or less.
                for (int instance = 0; instance < Math.Max(1, _instanceCount); instance++)
                {
                    CachedServiceState cache = _manager.GetCachedState(instance);
                    if (cache == null)
                        continue;
                    StatusMessageState state;
                    // Only the read of the state reference happens under the cache lock; its
                    // messages are enumerated after the lock is released.
                    lock (cache.SyncRoot)
                        state = cache.StatusMessageState;
                    foreach (StatusMessage message in state.Messages)
                    {
                        string time = message.Time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                        var item = _instanceCount > 1
                            ? new ListViewItem(new[] { (instance + 1).ToString(CultureInfo.InvariantCulture), time, message.Text ?? string.Empty })
                            : new ListViewItem(new[] { time, message.Text ?? string.Empty });
                        if (message.IsWarningOrError)
                            item.ForeColor = System.Drawing.Color.Red;
                        // Inserting each row at the top reverses the order of enumeration. For
                        // example, instance 0 messages A and B, followed by instance 1 message C,
                        // are listed C, B, A.
                        _list.Items.Insert(0, item);
                    }
                }
            }
            finally
            {
                _list.EndUpdate();
            }
        }
    }
}

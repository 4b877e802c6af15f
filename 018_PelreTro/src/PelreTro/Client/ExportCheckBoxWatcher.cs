using Telvonex.ApplicationTracking;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Automation;
using Telvonex.LoggerRegistryConfig;
using System.Threading;
using System.Collections.Concurrent;

namespace PelreTro.Client
{
	/// <summary>
	/// This class is used to check if the parent window has member ViewItemCheckBox with class name ViewItemCheckBox
	/// Only one ViewItemCheckBox is visible at a time. This one is used to check if a dewarping view is selected.
	/// The element is watched for changes to IsOffscreenProperty. When a check box is checked (visible) the view to dewarp/export is selected.
	/// </summary>
	internal class ExportCheckBoxWatcher : IDisposable
    {
		private bool disposed = false;
		private AutomationElement parentWindowElement;
		private AutomationElement observedCheckBox;
		private Func<Rect> GetPluginWindowRect;
		private Action<bool, double> ExportModeChanged;
		private AutomationPropertyChangedEventHandler PropertyChangedHandler;
		private const string SelectionCheckBoxClassName = "ViewItemCheckBox";
		/// <summary>
		/// Every UI Automation call, subscription and unsubscription is queued onto this one
		/// background thread, so the caller's UI thread never blocks on the automation client.
		/// </summary>
		private Thread automationThread;
		private readonly BlockingCollection<Action> automationActions = new BlockingCollection<Action>();

		public ExportCheckBoxWatcher(IntPtr parentWindowElement, Func<Rect> GetPluginWindowRect, Action<bool, double> ExportModeChanged)
		{
			this.GetPluginWindowRect = GetPluginWindowRect;
			this.ExportModeChanged = ExportModeChanged;
			this.PropertyChangedHandler = new AutomationPropertyChangedEventHandler(OnIsOffscreenChanged);

			automationThread = new Thread(AutomationThreadLoop)
			{
				IsBackground = true,
				Name = "ExportSelectionModeWatcher.AutomationThread"
			};
			automationThread.Start();

			// Queued rather than run inline, so the parent element is resolved on the automation
			// thread; if that fails the field stays null and Start does nothing.
			RunOnAutomationThread(() =>
			{
				try
				{
					this.parentWindowElement = AutomationElement.FromHandle(parentWindowElement);
				}
				catch (Exception e)
				{
					if (e is COMException)
					{
						Log.Error($"{e.GetType().Name} trying to get parent window: {e.Message}");
					}
					else
					{
						Tracker.Instance.TrackException(e, "Exception trying to get parent window");
					}
				}
			});
		}

		/// <summary>
		/// Hooks the first selection check box that lies inside the plugin window; if none exists
		/// yet, it waits for structure changes in the parent window.
		/// </summary>
		public void Start()
		{
			RunOnAutomationThread(() =>
			{
				try
				{
					// If there is no parent element, something went wrong
					if (this.parentWindowElement == null)
					{
						return;
					}
					// We try to find a checkbox in the parentWindowElement
					AutomationElementCollection actionBar = this.parentWindowElement.FindAll(TreeScope.Descendants,
						new PropertyCondition(AutomationElement.ClassNameProperty, SelectionCheckBoxClassName));
					if (actionBar != null && actionBar.Count > 0)
					{
						foreach (AutomationElement btn in actionBar)
						{
							if (TryHookButton(btn))
								break;
						}
					}
					if (this.observedCheckBox == null)
					{
						// If not found. Start listen to changes to the parentWindow so when creating the actionbar we can hook the button.
						Automation.AddStructureChangedEventHandler(this.parentWindowElement, TreeScope.Descendants, OnStructureChanged);
					}
				}
				catch (Exception e)
				{
					if (e is InvalidOperationException ||
						e is COMException ||
						e is ElementNotAvailableException)
					{
						Log.Error($"{e.GetType().Name} in ExportSelectionModeWatcher.Start: {e.Message}");
					}
					else
					{
						Tracker.Instance.TrackException(e, "Exception in ExportSelectionModeWatcher.Start");
					}
				}
			});
		}

		private void OnStructureChanged(object sender, StructureChangedEventArgs e)
		{
			try
			{
				// We only want to check for changes if we havn't hooked an actionbar yet
				if (this.observedCheckBox == null && this.parentWindowElement != null)
				{
					AutomationElementCollection actionBars = this.parentWindowElement.FindAll(TreeScope.Descendants,
						new PropertyCondition(AutomationElement.ClassNameProperty, SelectionCheckBoxClassName));
					foreach (AutomationElement btn in actionBars)
					{
						if (TryHookButton(btn))
						{
							// Button found, remove event handler as we do not need it anymore.
							RunOnAutomationThread(() =>
							{
								try
								{
									Automation.RemoveStructureChangedEventHandler(this.parentWindowElement, OnStructureChanged);
								}
								catch (Exception ex)
								{
									if (ex is InvalidOperationException ||
										ex is COMException ||
										ex is ElementNotAvailableException)
									{
										Log.Error($"{ex.GetType().Name} in RemoveStructureChangedEventHandler: {ex.Message}");
									}
									else
									{
										Tracker.Instance.TrackException(ex, "Exception in RemoveStructureChangedEventHandler");
									}
								}
							});
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (ex is InvalidOperationException ||
					ex is COMException ||
					ex is ElementNotAvailableException)
				{
					Log.Error($"{ex.GetType().Name} in OnStructureChanged: {ex.Message}");
				}
				else
				{
					Tracker.Instance.TrackException(ex, "Exception in OnStructureChanged");
				}
			}
		}

		/// <summary>
		/// Only one check box in the window is expected to match, so the first one inside the
		/// plugin window is the one watched. The callback fires at once with the current state so
		/// the caller starts in sync.
		/// </summary>
		private bool TryHookButton(AutomationElement viewItemCheckBox)
		{
			Rect checkboxBounds = (Rect)viewItemCheckBox.GetCurrentPropertyValue(AutomationElement.BoundingRectangleProperty);
			// The checkbox has to lie within the plugin window
			Rect pluginWindowRect = GetPluginWindowRect();
			if (IsRectWithin(checkboxBounds, pluginWindowRect))
			{
				bool isOffscreen = (bool)viewItemCheckBox.GetCurrentPropertyValue(AutomationElement.IsOffscreenProperty);
				// Bottom is passed because, per the note in OnIsOffscreenChanged, Top and Bottom
				// stay stable while Left and Right shift with the grid width.
				ExportModeChanged(isOffscreen, checkboxBounds.Bottom);
				// Start to listen to changes to the visibility of the button. Actually we want to listen to changes for IsOffscreenProperty
				// if true the button is not visible, if false the button is visible.
				RunOnAutomationThread(() =>
				{
					try
					{
						Automation.AddAutomationPropertyChangedEventHandler(viewItemCheckBox, TreeScope.Element, OnIsOffscreenChanged, AutomationElement.IsOffscreenProperty);
					}
					catch (Exception e)
					{
						Tracker.Instance.TrackException(e, "Exception in AddAutomationPropertyChangedEventHandler");
					}
				});
				// Set before the queued subscription runs, so Dispose can remove that subscription
				// later.
				this.observedCheckBox = viewItemCheckBox;

				return true;
			}
			return false;
		}

		private void OnIsOffscreenChanged(object sender, AutomationPropertyChangedEventArgs e)
		{
			try
			{
				// We only want to react on changes for IsOffscreenProperty
				if (e.Property == AutomationElement.IsOffscreenProperty)
				{
					// IsOffscreen true means the box is hidden, so not in export mode; false means
					// it is shown and the view is selected.
					bool isOffscreen = (bool)e.NewValue;
					if (this.observedCheckBox != null)
					{
						// XProtect GridView.Width is propergated to all AutomationElements. This means that the Left and Right will change more than one would expect.
						// Seems like the Top and Bottom of the boundry is the only thing that is not changed.
						Rect checkboxBounds = (Rect)this.observedCheckBox.GetCurrentPropertyValue(AutomationElement.BoundingRectangleProperty);
						ExportModeChanged(isOffscreen, checkboxBounds.Bottom);
					}
				}
			}
			catch (Exception ex)
			{
				if (ex is InvalidOperationException ||
					ex is COMException ||
					ex is ElementNotAvailableException)
				{
					Log.Error($"{ex.GetType().Name} in OnIsOffscreenChanged: {ex.Message}");
				}
				else
				{
					Tracker.Instance.TrackException(ex, "Exception in OnIsOffscreenChanged");
				}
			}
		}

		/// <summary>
		/// Runs until CompleteAdding is called in Dispose. A failing action is tracked and the loop
		/// carries on with the next one.
		/// </summary>
		private void AutomationThreadLoop()
		{
			foreach (Action a in this.automationActions.GetConsumingEnumerable())
			{
				try
				{
					a();
				}
				catch (Exception e)
				{
					Tracker.Instance.TrackException(e, "Exception in AutomationThread");
				}
			}
			Log.Debug("AutomationThread finished!");
		}

		private void RunOnAutomationThread(Action action)
		{
			// After CompleteAdding, new actions are dropped silently instead of letting Add throw.
			if (!this.automationActions.IsCompleted)
			{
				this.automationActions.Add(action);
			}
		}

		/// <summary>
		/// Edges count as inside. For example, a box from 10 to 20 lies within a window from 10 to
		/// 20.
		/// </summary>
		private static bool IsRectWithin(Rect inner, Rect outer)
		{
			if (inner.Left >= outer.Left &&
				inner.Top >= outer.Top &&
				inner.Right <= outer.Right &&
				inner.Bottom <= outer.Bottom)
				return true;
			else
				return false;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				// Handlers are removed on the automation thread and the queue is closed in
				// finally, so the thread always ends even if removal fails.
				RunOnAutomationThread(() =>
				{
					try
					{
						if (this.parentWindowElement != null)
						{
							Automation.RemoveStructureChangedEventHandler(this.parentWindowElement, OnStructureChanged);
						}
						if (this.observedCheckBox != null)
						{
							Automation.RemoveAutomationPropertyChangedEventHandler(this.observedCheckBox, this.PropertyChangedHandler);
						}
					}
					catch (Exception e)
					{
						if (e is InvalidOperationException ||
							e is COMException ||
							e is ElementNotAvailableException)
						{
							Log.Error($"{e.GetType().Name} in Dispose: {e.Message}");
						}
						else
						{
							Tracker.Instance.TrackException(e, "Exception in Dispose");
						}
					}
					finally
					{
						this.automationActions.CompleteAdding();
					}
				});
			}

			disposed = true;
		}
	}
}

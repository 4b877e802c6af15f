/*
 * Turns a FailoverStatus into one of three status icons, with a tooltip and a line of text.
 * Refresh checks the flags in order of precedence: server unavailable, then unknown, then the
 * connect state, then the watching state. Last, for some watching states, a local recorder
 * communication error can override the result. Each step builds or changes a StatusInfo, and
 * SetStatus then applies it to the images and the label.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using VideoOS.Management.Common;
using VideoOS.Reporting.Web.Plugin.Business.Model;

namespace VideoOS.Reporting.Web.Controls
{
    /// <summary>
    /// User control to view the current status of Failover
    /// </summary>
    public partial class FailoverServerStatus : UserControl
    {
        /// <summary>
        /// Chooses which of the three images SetStatus makes visible.
        /// </summary>
        private enum Status
        {
            ServerError,
            ServerUnknown,
            ServerOk
        }

        /// <summary>
        /// Mutable so that UpdateStatusFromLocalCommunicationErrorState can overwrite an already
        /// built result in place.
        /// </summary>
        private class StatusInfo
        {
            public Status Image { get; set; }

            public string Tooltip { get; set; }

            public string Text { get; set; }
        }

        /// <summary>
        /// Both arguments must be non-null; a null throws ArgumentNullException before any control
        /// is changed.
        /// </summary>
        public void Refresh(FailoverStatus failoverStatus, CultureInfo culture)
        {
            if (failoverStatus == null)
            {
                throw new ArgumentNullException(nameof(failoverStatus));
            }

            if (culture == null)
            {
                throw new ArgumentNullException(nameof(culture));
            }

            // Check what status the failover service has
            StatusInfo statusInfo;
            // Checked first, so when ServerUnavailable and Unknown are both set, the unavailable
            // error wins and ConnectStatus is never read.
            if (failoverStatus.ServerUnavailable)
            {
                statusInfo = new StatusInfo
                {
                    Image = Status.ServerError,
                    Tooltip = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusOverallError", culture).ToString(),
                    Text = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusDetailsServerUnavailable", culture).ToString()
                };
            }
            else if (failoverStatus.Unknown)
            {
                // Text is empty here, so the label is cleared and only the icon tooltip tells the
                // user anything.
                statusInfo = new StatusInfo
                {
                    Image = Status.ServerUnknown,
                    Tooltip = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusOverallUnkonwn", culture).ToString(),
                    Text = string.Empty
                };
            }
            else
            {
                // Reached only when neither flag is set.
                statusInfo = ResolveStatusFromAvailableFailoverStatus(failoverStatus, culture);
            }

            // Finalize
            SetStatus(statusInfo);
        }

        /// <summary>
        /// Resolves the status text and icon from the connection state.
        /// </summary>
        private static StatusInfo ResolveStatusFromAvailableFailoverStatus(FailoverStatus failoverStatus, CultureInfo culture)
        {
            StatusInfo statusInfo;

            // Broken, Reconnecting and Connecting all give the error icon and the same tooltip;
            // only the detail text differs.
            switch (failoverStatus.ConnectStatus)
            {
                case ConnectStatus.Broken:
                    {
                        statusInfo = new StatusInfo
                        {
                            Image = Status.ServerError,
                            Tooltip = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusOverallError", culture).ToString(),
                            Text = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusDetailsDisconnectedFromManagementServer", culture).ToString()
                        };
                        break;
                    }

                case ConnectStatus.Reconnecting:
                    {
                        statusInfo = new StatusInfo
                        {
                            Image = Status.ServerError,
                            Tooltip = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusOverallError", culture).ToString(),
                            Text = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusDetailsReconnectingToManagementServer", culture).ToString()
                        };
                        break;
                    }

                case ConnectStatus.Connecting:
                    {
                        statusInfo = new StatusInfo
                        {
                            Image = Status.ServerError,
                            Tooltip = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusOverallError", culture).ToString(),
                            Text = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusDetailsConnectingToManagementServer", culture).ToString()
                        };
                        break;
                    }

                // Only a connected failover server goes on to be judged by its watching state.
                case ConnectStatus.Connected:
                    {
                        statusInfo = ResolveStatusFromConnectedFailoverStatus(failoverStatus, culture);
                        break;
                    }

                // Any other ConnectStatus value falls back to the unknown icon with the
                // failover-unknown text.
                default:
                    {
                        statusInfo = new StatusInfo
                        {
                            Image = Status.ServerUnknown,
                            Tooltip = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusOverallUnkonwn", culture).ToString(),
                            Text = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusFailoverUnknown", culture).ToString()
                        };
                        break;
                    }
            }

            return statusInfo;
        }

        private static StatusInfo ResolveStatusFromConnectedFailoverStatus(FailoverStatus failoverStatus, CultureInfo culture)
        {
            StatusInfo statusInfo;
            // Every branch here except the default shows the OK icon, apart from FatalError.
            switch (failoverStatus.WatchingState)
            {
                // Starting and Stopping share the same "starting" text.
                case WatchingState.Starting:
                case WatchingState.Stopping:
                    {
                        statusInfo = new StatusInfo
                        {
                            Image = Status.ServerOk,
                            Tooltip = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusOverallOk", culture).ToString(),
                            Text = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusFailoverStarting", culture).ToString()
                        };
                        // Example: Connected, Normal and SslError give the error icon, the SSL
                        // tooltip and the communication-error text instead of the OK result.
                        UpdateStatusFromLocalCommunicationErrorState(statusInfo, failoverStatus, culture);
                        break;
                    }

                case WatchingState.Normal:
                case WatchingState.Running:
                case WatchingState.Recording:
                case WatchingState.ConfigurationDone:
                    {
                        statusInfo = new StatusInfo
                        {
                            Image = Status.ServerOk,
                            Tooltip = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusOverallOk", culture).ToString(),
                            Text = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusFailoverWaitingWatching", culture).ToString()
                        };
                        UpdateStatusFromLocalCommunicationErrorState(statusInfo, failoverStatus, culture);
                        break;
                    }

                // No communication-error override is applied here, so local recorder errors do not
                // change the in-failover display.
                case WatchingState.InFailover:
                case WatchingState.FailoverRunning:
                    {
                        statusInfo = new StatusInfo
                        {
                            Image = Status.ServerOk,
                            Tooltip = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusOverallOk", culture).ToString(),
                            Text = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusFailoverInFailover", culture).ToString()
                        };
                        break;
                    }

                // Cancelling shows the stopped text and, like the in-failover case, ignores local
                // communication errors.
                case WatchingState.Cancelling:
                    {
                        statusInfo = new StatusInfo
                        {
                            Image = Status.ServerOk,
                            Tooltip = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusOverallOk", culture).ToString(),
                            Text = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusFailoverStopped", culture).ToString()
                        };
                        break;
                    }

                // Already an error, but the override below can still replace the tooltip and text
                // with the communication-error ones.
                case WatchingState.FatalError:
                    {
                        statusInfo = new StatusInfo
                        {
                            Image = Status.ServerError,
                            Tooltip = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusOverallError", culture).ToString(),
                            Text = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusFailoverFatalError", culture).ToString()
                        };
                        UpdateStatusFromLocalCommunicationErrorState(statusInfo, failoverStatus, culture);
                        break;
                    }

                // Any unlisted watching state gives the unknown icon and the failover-unknown
                // text, with no override.
                default:
                    {
                        statusInfo = new StatusInfo
                        {
                            Image = Status.ServerUnknown,
                            Tooltip = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusOverallUnkonwn", culture).ToString(),
                            Text = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusFailoverUnknown", culture).ToString()
                        };
                        break;
                    }
            }

            return statusInfo;
        }

        /// <summary>
        /// Hides all three images first, so only the current status stays visible; without this, an
        /// image turned on by an earlier call on the same control would stay on.
        /// </summary>
        private void SetStatus(StatusInfo status)
        {
            ImageServerError.Visible = false;
            ImageServerUnknown.Visible = false;
            ImageServerOK.Visible = false;
            // Status has three values and each has a case, so exactly one image becomes visible,
            // and only that image gets the tooltip.
            switch (status.Image)
            {
                case Status.ServerError:
                    ImageServerError.Visible = true;
                    ImageServerError.ToolTip = status.Tooltip;
                    break;

                case Status.ServerUnknown:
                    ImageServerUnknown.Visible = true;
                    ImageServerUnknown.ToolTip = status.Tooltip;
                    break;

                case Status.ServerOk:
                    ImageServerOK.Visible = true;
                    ImageServerOK.ToolTip = status.Tooltip;
                    break;
            }

            // Always overwritten, so an empty Text clears any earlier message.
            LabelLabel.Text = status.Text;
        }

        /// <summary>
        /// Changes the given StatusInfo in place. SslError and AuthorizationVerificationFailed both
        /// force the error icon and the same communication-error text, and differ only in the
        /// tooltip. Any other value leaves the status as it was built.
        /// </summary>
        private static void UpdateStatusFromLocalCommunicationErrorState(StatusInfo status, FailoverStatus failoverStatus, CultureInfo culture)
        {
            switch (failoverStatus.LocalRecorderCommunicationErrors)
            {
                case CommunicationErrors.SslError:
                    {
                        status.Image = Status.ServerError;
                        status.Tooltip = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusFailoverTooltipSslError", culture).ToString();
                        status.Text = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusFailoverCommunicationError", culture).ToString();
                        break;
                    }

                case CommunicationErrors.AuthorizationVerificationFailed:
                    {
                        status.Image = Status.ServerError;
                        status.Tooltip = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusFailoverTooltipAuthorizationError", culture).ToString();
                        status.Text = HttpContext.GetGlobalResourceObject("ServerOverview", "StatusFailoverCommunicationError", culture).ToString();
                        break;
                    }
            }
        }
    }
}

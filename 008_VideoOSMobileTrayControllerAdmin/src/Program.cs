/*
 * Runs one tray administration action chosen on the command line. Main reads the action name from
 * the first argument and applies the language in the second to the UI culture of this and later
 * threads. It then strips any noui flags, which turns off UI messages for elevated actions, and
 * passes the remaining arguments to ExecuteAction. ExecuteAction maps the action type to its
 * ElevatedAction subclass and calls Action on it. If the first argument does not parse, an error
 * is reported instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using VideoOS.Mobile.Helpers.Certificates;
using VideoOS.Mobile.TrayController.Common.ElevatedActions;
using VideoOS.Mobile.TrayController.Common.Properties;
using VideoOS.Mobile.TrayController.Common.Utilities;

namespace VideoOS.Mobile.TrayController.Administrator
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            var actionType = TrayActionType.StopService;

            // Enum.TryParse is case-sensitive here and also accepts numeric strings, so "1" parses
            // as the enum member with that value.
            if (args.Any() && Enum.TryParse(args[0], out actionType))
            {
                LocalizeThis(args[1]);
                var parameters = CheckNoUi(args.Skip(2).ToList());

                ExecuteAction(actionType, parameters);
            }
            else
                TrayUtil.ReportError(Resources.MsgElevatedProcessFailed);
        }

        private static List<string> CheckNoUi(List<string> args)
        {
            // Every noui entry is removed whatever its case, so ["NoUI", "x"] becomes ["x"] and
            // the action constructors never see the flag.
            if (args.RemoveAll(i => i.Equals("noui", StringComparison.InvariantCultureIgnoreCase)) > 0)
                ElevatedAction.ShowUiMessages = false;

            return args;
        }

        private static void LocalizeThis(string lang)
        {
            // CreateSpecificCulture turns a neutral name into a specific culture, so "de" gives
            // de-DE. Only this thread's UI culture changes, and the default culture for new
            // threads copies the current culture as it already is.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(lang);
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture;
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture;
        }

        private static void ExecuteAction(TrayActionType actionType, IList<string> parameters)
        {
            ElevatedAction action;

            var certificateUtils = new CertificateUtilsWrapper();

            // Execute specified action      
            switch (actionType)
            {
                case TrayActionType.StartService:
                    action = new StartServiceAction(parameters);
                    break;
                case TrayActionType.StopService:
                    action = new StopServiceAction(parameters);
                    break;
                case TrayActionType.RestartService:
                    action = new RestartServiceAction(parameters);
                    break;
                case TrayActionType.ChangeSCAddress:
                    action = new ChangeSurveillanceServerAction(parameters);
                    break;
                case TrayActionType.UnsafeChangeAddress:
                    action = new ChangeServerAddressSCAction(parameters);
                    break;
                case TrayActionType.ChangePorts:
                    action = new ChangePortsAction(parameters, certificateUtils);
                    break;
                case TrayActionType.ChangeExportFolder:
                    action = new ChangeExportFolderAction(parameters);
                    break;
                case TrayActionType.ServerConfigurator:
                    action = new ServerConfiguratorAction();
                    break;
                case TrayActionType.ChangePassword:
                    action = new ChangePasswordAction(parameters);                
                    break;
                // Action types with no case here run nothing and report nothing.
                default:
                    return;
            }

            action.Action();
        }
    }
}

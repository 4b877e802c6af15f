// Example host, page part: does what the installer does with a page-provider plug-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Interfaces.Content;
using VideoOS.Installer.UI.Framework;
using VideoOS.Installer.UI.Framework.IISSetup;
using VideoOS.Server.Admin.Utilities;

namespace InstallerHost
{
    internal static class PageHost
    {
        internal static int Run(Assembly plugin, string pageTypeNames)
        {
            Type[] loadable;
            try
            {
                loadable = plugin.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Under Mono a plug-in with WPF types loads only in part (no PresentationFramework): the other types are used.
                Console.WriteLine("Some types of {0} could not be loaded: {1}", plugin.GetName().Name, ex.LoaderExceptions.FirstOrDefault()?.Message);
                loadable = ex.Types.Where(t => t != null).ToArray();
            }
            var types = loadable.Where(t => !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null && Loads(t)).ToList();

            // The common warning page: each subscriber decides whether it has something to show.
            RunSubscribers<WarningPageContent>(types, "Warning", null);

            // The common certificate page: each subscriber's groups and endpoints (the server configurator later runs the named registrars).
            RunSubscribers<CertificatePageContent>(types, "Certificate", content =>
            {
                foreach (var endpoint in content.ClientEndpoints)
                    Console.WriteLine("  client endpoint {0}: {1} / {2}", endpoint.DisplayName, endpoint.RegistrationServiceType, endpoint.SetServerAddressType);
                foreach (var endpoint in content.ServerEndpoints)
                    Console.WriteLine("  server endpoint {0} (group {1}): {2} / {3}", endpoint.DisplayName, endpoint.GroupId, endpoint.RegistrationServiceType, endpoint.ServiceRegistrarTypeName);
            });

            // INSTALLERHOST_NO_ACTIONS=PageName: leaves that page's actions out, to look at a page whose actions need a server not here.
            string noActions = Environment.GetEnvironmentVariable("INSTALLERHOST_NO_ACTIONS");
            var actions = types.Where(t => typeof(PageSetupActionsBase).IsAssignableFrom(t))
                .Select(t => (PageSetupActionsBase)Activator.CreateInstance(t)).Where(a => a.PageName != noActions).ToList();
            if (actions.Any(a => a is IISSetupPageActions))
            {
                // Before the IIS page the installer reads the machine's IIS web sites (here: the IIS stand-in's).
                IISSetupPageActions.InstalledWebsites.Clear();
                IISSetupPageActions.InstalledWebsites.AddRange(IisHelper.GetIisWebsites(null).Select(site => new SiteInfo(site.Id, site.Name, "*", site.HttpPort, site.HttpsPort,
                    (int)(site.Status == IisWebsiteStatus.Running ? SiteObjectState.Started : site.Status == IisWebsiteStatus.Stopped ? SiteObjectState.Stopped : SiteObjectState.Unknown))));
                Console.WriteLine("IIS web sites: {0}", string.Join("; ", IISSetupPageActions.InstalledWebsites));
            }
            var pages = new List<IWizardPage>();
            foreach (var type in types.Where(t => typeof(IWizardPageProvider).IsAssignableFrom(t)))
            {
                List<IWizardPage> provided;
                try
                {
                    provided = ((IWizardPageProvider)Activator.CreateInstance(type)).GetWizardPages() ?? new List<IWizardPage>();
                }
                catch (TargetInvocationException ex)
                {
                    Console.WriteLine("Page provider {0} could not be created: {1}", type.Name, ex.InnerException?.Message);
                    continue;
                }
                Console.WriteLine("Page provider {0}: {1}", type.Name, string.Join(", ", provided.Select(p => p.PageName)));
                pages.AddRange(provided);
            }
            // Pages the installer creates by name (its flow names the page types).
            foreach (string name in (pageTypeNames ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                pages.Add((IWizardPage)Activator.CreateInstance(types.Single(t => t.Name == name || t.FullName == name)));
            }
            if (pages.Count == 0)
            {
                return 0;
            }

            using (var wizard = new Wizard(pages, actions))
            {
                wizard.Show();
                bool started = wizard.Start();
                for (int steps = 0; started && !wizard.Finished && wizard.Visible && steps < 50; steps++)
                {
                    // INSTALLERHOST_HOLD=seconds keeps each page up that long before Next, so a user (or xdotool) can type on it.
                    var until = DateTime.Now.AddSeconds(int.TryParse(Environment.GetEnvironmentVariable("INSTALLERHOST_HOLD"), out int hold) ? hold : 0);
                    do
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                    while (DateTime.Now < until && wizard.Visible);
                    var page = wizard.CurrentPage;
                    Console.WriteLine("Showing {0}; Next enabled: {1}", page.PageName, wizard.NextEnabled);
                    if (!wizard.NextEnabled)
                        break; // a user can't press a disabled Next
                    wizard.MoveToNextPage();
                    if (wizard.CurrentPage == page && !wizard.Finished)
                    {
                        Console.WriteLine("{0} does not let the user go on yet", page.PageName);
                        break;
                    }
                }
                Console.WriteLine("Wizard finished: {0}", wizard.Finished);
            }
            return 0;
        }

        /// <summary>Asks each subscriber of a common page whether it shows, prints its content and keeps the parameters it collects.</summary>
        private static void RunSubscribers<TContent>(List<Type> types, string page, Action<TContent> describe)
        {
            foreach (var type in types.Where(t => typeof(IWizardCommonPageSubscription<TContent>).IsAssignableFrom(t)))
            {
                var subscriber = (IWizardCommonPageSubscription<TContent>)Activator.CreateInstance(type);
                bool show = subscriber.BeforeActivate(GlobalData.ToDict());
                Console.WriteLine("{0} subscriber {1}: {2}", page, type.Name, show ? "shows" : "nothing to show");
                if (show)
                {
                    var content = subscriber.GetContent();
                    Console.WriteLine(content);
                    describe?.Invoke(content);
                    foreach (var pair in subscriber.CollectParameters(content) ?? new Dictionary<string, string>())
                    {
                        GlobalData.SetValue(pair.Key, pair.Value, type.Name + ".CollectParameters()");
                    }
                }
            }
        }

        /// <summary>False for a type whose fields need an assembly Mono lacks (a WPF control on a WinForms page).</summary>
        private static bool Loads(Type type)
        {
            try
            {
                typeof(IWizardPage).IsAssignableFrom(type);
                return true;
            }
            catch (TypeLoadException ex)
            {
                Console.WriteLine("Type {0} left out: {1}", type.Name, ex.Message);
                return false;
            }
        }
    }
}

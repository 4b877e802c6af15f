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

namespace InstallerHost
{
    internal static class PageHost
    {
        internal static int Run(Assembly plugin, string pageTypeNames)
        {
            var types = plugin.GetTypes().Where(t => !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null).ToList();

            // The common warning page: each subscriber decides whether it has something to show.
            foreach (var type in types.Where(t => typeof(IWizardCommonPageSubscription<WarningPageContent>).IsAssignableFrom(t)))
            {
                var subscriber = (IWizardCommonPageSubscription<WarningPageContent>)Activator.CreateInstance(type);
                bool show = subscriber.BeforeActivate(GlobalData.ToDict());
                Console.WriteLine("Warning subscriber {0}: {1}", type.Name, show ? "shows" : "nothing to show");
                if (show)
                {
                    var content = subscriber.GetContent();
                    Console.WriteLine(content);
                    foreach (var pair in subscriber.CollectParameters(content) ?? new Dictionary<string, string>())
                    {
                        GlobalData.SetValue(pair.Key, pair.Value, type.Name + ".CollectParameters()");
                    }
                }
            }

            var actions = types.Where(t => typeof(PageSetupActionsBase).IsAssignableFrom(t))
                .Select(t => (PageSetupActionsBase)Activator.CreateInstance(t)).ToList();
            var pages = new List<IWizardPage>();
            foreach (var type in types.Where(t => typeof(IWizardPageProvider).IsAssignableFrom(t)))
            {
                var provider = (IWizardPageProvider)Activator.CreateInstance(type);
                var provided = provider.GetWizardPages() ?? new List<IWizardPage>();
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
    }
}

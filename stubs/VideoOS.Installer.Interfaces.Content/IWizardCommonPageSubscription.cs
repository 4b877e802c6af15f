// Stand-in for the installer framework's VideoOS.Installer.Interfaces.Content: a plug-in's subscription to one of the
// installer's common pages (warning page, certificate page ...). The installer asks BeforeActivate with the global
// installer data; when true it shows GetContent() on the common page, then stores CollectParameters(content).
using System;
using System.Collections.Generic;

namespace VideoOS.Installer.Interfaces.Content
{
    public interface IWizardCommonPageSubscription<T>
    {
        Guid Id { get; }

        bool BeforeActivate(Dictionary<string, string> parameters);

        Dictionary<string, string> CollectParameters(T content);

        T GetContent();
    }
}

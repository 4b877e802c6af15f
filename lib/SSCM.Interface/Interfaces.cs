using System.Collections.Generic;

namespace SSCM.Interface
{
    /// <summary>
    /// Outcome of a call to the download manager. A started command stays pending until
    /// <see cref="ISSCM_1_0.ActionDone"/> is called with its <see cref="CommandId"/>.
    /// </summary>
    public interface ISSCMResult1_0
    {
        bool Success { get; }
        string CommandId { get; }
        string ErrorDescription { get; }
        /// <summary>For an added component: the folder its files are to be copied into.</summary>
        string Path { get; }
    }

    /// <summary>Version 1.0 of the download manager's interface.</summary>
    public interface ISSCM_1_0
    {
        ISSCMResult1_0 StartAddElement(string referencedFile, string description, string productName, string group, string version, string language,
            Dictionary<string, string> groupNames, Dictionary<string, string> versions, Dictionary<string, string> displayNames, bool showWithAllLanguages);
        ISSCMResult1_0 StartRemoveElement(string installerPath, string group, string version, string language);
        ISSCMResult1_0 StartAddSystem(string downloadPagePath, string name);
        ISSCMResult1_0 StartRemoveSystem(string name);
        ISSCMResult1_0 StartSuppress();
        /// <summary>Ends a started command: "cancel" drops it, any other status ("ok", "silent") carries it out.</summary>
        ISSCMResult1_0 ActionDone(string commandId, string status);
        ISSCMResult1_0 ShowManager();
    }

    /// <summary>Version 1.1 adds system ids, localized pages and per-culture versions and descriptions.</summary>
    public interface ISSCM_1_1 : ISSCM_1_0
    {
        ISSCMResult1_0 StartAddElement(string referencedFile, string description, string productName, string page, string group, string version, string language,
            Dictionary<string, string> groupNames, Dictionary<string, string> versions, Dictionary<string, string> displayNames,
            Dictionary<string, string> groupDescriptions, bool showWithAllLanguages);
        ISSCMResult1_0 StartAddSystem(string id, string downloadPagePath, string name);
        ISSCMResult1_0 StartAddPage(string systemName, string name, string fileName, string downloadPagePath, Dictionary<string, string> headers, string pageType);
        ISSCMResult1_0 StartRemovePage(string systemName, string name);
    }
}

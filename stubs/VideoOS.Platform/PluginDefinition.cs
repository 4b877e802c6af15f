// Stands in for the host SDK (VideoOS.Platform.PluginDefinition): the class a plug-in assembly exposes to the host.
// The host creates it, calls Init, reads what it offers and calls Close.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Background;
using VideoOS.Platform.Client;
using VideoOS.Platform.License;
using VideoOS.Platform.RuleAction;

namespace VideoOS.Platform
{
    public enum AdminPlacementHint { Content, File, VideoOSAll, AtEnd }

    public abstract partial class PluginDefinition
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public virtual string Manufacturer => "";
        public virtual string VersionString => "";
        public virtual Image Icon => null;
        public virtual Guid SharedNodeId => Guid.Empty;
        public virtual string SharedNodeName => null;
        public virtual bool ExcludeFromAboutBox { get; set; }
        public virtual bool UserControlFillEntirePanel => false;
        public virtual string CustomLicenseType => null;
        public AdminPlacementHint AdminPlacementHint { get; set; }
        public virtual void Init() { }
        public abstract void Close();
        public virtual List<ItemNode> ItemNodes => new List<ItemNode>();
        public virtual List<BackgroundPlugin> BackgroundPlugins => new List<BackgroundPlugin>();
        public virtual ActionManager ActionManager => null;
        public virtual List<SecurityAction> SecurityActions { get; set; } = new List<SecurityAction>();
        public virtual Collection<LicenseInformation> PluginLicenseRequest => new Collection<LicenseInformation>();
        public virtual List<ViewItemPlugin> ViewItemPlugins => new List<ViewItemPlugin>();
        public virtual List<ViewItemToolbarPlugin> ViewItemToolbarPlugins => new List<ViewItemToolbarPlugin>();
        public virtual List<WorkSpaceToolbarPlugin> WorkSpaceToolbarPlugins => new List<WorkSpaceToolbarPlugin>();
        public virtual List<ToolsOptionsDialogPlugin> ToolsOptionsDialogPlugins => new List<ToolsOptionsDialogPlugin>();
        public virtual List<OptionsDialogPlugin> OptionsDialogPlugins => new List<OptionsDialogPlugin>();
    }
}

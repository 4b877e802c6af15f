/*
 * Contract that exposes the COMMON_SMARTCLIENT_APPNAME string, annotated NotNull.
 */
using VideoOS.UI.Common.WPF.Annotations;

namespace VideoOS.Plugins.StickyNotes.SC.Presentation.Interfaces
{
    internal interface IOemResourcesController
    {
        [NotNull]
        string COMMON_SMARTCLIENT_APPNAME { get; }
    }
}

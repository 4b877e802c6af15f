/*
 * Delegates the whole update of the XML content table to the injected IXmlDocumentUpdateManager.
 * Once that returns without an exception, it raises UpdateNotification with the action's name;
 * with no subscribers, the null-conditional call does nothing.
 */
using EventServerInstallerCommon.XmlDocument;

namespace EventServerDbUpdate.UpdateActions
{
    public sealed class UpdateContentInXmlTableAction : IUpdateAction
    {
        private readonly IXmlDocumentUpdateManager _xmlDocumentUpdateManager;

        public string Name => nameof(UpdateContentInXmlTableAction);

        public UpdateContentInXmlTableAction(IXmlDocumentUpdateManager xmlDocumentUpdateManager)
        {
            _xmlDocumentUpdateManager = xmlDocumentUpdateManager;
        }

        public void Update()
        {
            _xmlDocumentUpdateManager.Update();

            UpdateNotification?.Invoke(this, new UpdateEventArgs(Name));
        }

        public event UpdateEventHandler UpdateNotification;
    }
}

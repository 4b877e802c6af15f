/*
 * Describes the Event Server's certificate group by passing fixed settings to the
 * ServerCertificateGroup base.
 */
using System;
using VideoOS.Installer.Interfaces.Content;

namespace EventServerTaskPlugin
{
    public class EventServerCommunicationGroup : ServerCertificateGroup
    {
        /// <summary>
        /// The group ID is EventServerCertificateGroupId, which GetContent also gives to the Event
        /// Server server endpoint, tying that endpoint to this group.
        /// </summary>
        public EventServerCommunicationGroup() : base(ServerConfiguratorData.EventServerCertificateGroupId, "EventServerCommunicationTitle",
            "EventServerCommunicationSubtitle", "EVENTSERVERENABLEENCRYPTION",
            "EVENTSERVERCERTIFICATETHUMBPRINT", "VideoOS.ServerConfigurator.CertificateConfigurator.Presenters.EventServerGroupPresenter, VideoOS.ServerConfigurator.CertificateConfigurator.Presenters, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89")
        {
        }
    }
}

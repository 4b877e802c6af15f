/*
 * Describes the image server certificate group. It passes the base class a fixed group id,
 * resource key names for its title and subtitle, the parameter names for the enable flag and the
 * thumbprint, and a presenter type name. It also forwards a caller-supplied delegate that yields
 * the legacy encryption setting.
 */
using System;
using VideoOS.Installer.Interfaces.Content;
using VideoOS.Installer.RecorderPlugins.Properties;

namespace VideoOS.Installer.RecorderPlugins
{
  public class ImageServerCommunicationGroup : ServerCertificateGroup
  {
    /// <summary>
    /// nameof passes the resource key names, not the localized text.
    /// </summary>
    public ImageServerCommunicationGroup(Func<LegacyEncryption> legacyEncryptionProvider) : base(ServerConfiguratorData.ImageServerCertificateGroupId, nameof(Strings.ImageServerCommunicationTitle), nameof(Strings.ImageServerCommunicationSubtitle), "IMAGESERVERENABLEENCRYPTION", "IMAGESERVERCERTIFICATETHUMBPRINT", "VideoOS.ServerConfigurator.CertificateConfigurator.Presenters.ImageServerGroupPresenter, VideoOS.ServerConfigurator.CertificateConfigurator.Presenters, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89", legacyEncryptionProvider)
    {
    }
  }
}

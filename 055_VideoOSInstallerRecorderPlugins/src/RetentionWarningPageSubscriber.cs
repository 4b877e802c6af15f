/*
 * Supplies a data-retention warning page for the install wizard. The page is shown only when
 * neither manufacturer mode nor upgrade is flagged in global data. Its message is formatted with
 * the product name and, when the privacy guide address parses as a URI, that URI is attached as a
 * link. The page collects no parameters back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using VideoOS.Common.Integration;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Interfaces.Content;
using VideoOS.Installer.RecorderPlugins.Properties;

namespace VideoOS.Installer.RecorderPlugins
{
  public class RetentionWarningPageSubscriber : IWizardCommonPageSubscription<WarningPageContent>
  {
    private IGlobalData _globalData;

    public RetentionWarningPageSubscriber()
    {
      _globalData = new GlobalDataWrapper();
    }

    internal RetentionWarningPageSubscriber(IGlobalData globalData)
    {
      _globalData = globalData ?? throw new ArgumentNullException(nameof(globalData));
    }

    public bool BeforeActivate(Dictionary<string, string> parameters)
    {
      // HasParameter is checked first so an absent flag counts as false instead of reaching
      // GetValueAsBoolean.
      var isManufacturer = _globalData.HasParameter("HARDWARE-MANUFACTURER-MODE") && _globalData.GetValueAsBoolean("HARDWARE-MANUFACTURER-MODE");

      var isUpgrade = _globalData.HasParameter("IS_UPGRADE") && _globalData.GetValueAsBoolean("IS_UPGRADE");

      return !isManufacturer && !isUpgrade;
    }

    public WarningPageContent GetContent()
    {
      ContentLinkText warningMessage;
      // RelativeOrAbsolute accepts relative strings too; a null or unparsable address fails and
      // the message is built without a link.
      if (Uri.TryCreate(OemResources.Instance.App.PrivacyGuideUrl, UriKind.RelativeOrAbsolute, out var uri))
      {
        warningMessage = new ContentLinkText(
          string.Format(
            CultureInfo.InvariantCulture,
            Resources.WarningMessage_GdprRetention,
            OemResources.Instance.App.ProductNameWithoutCompany,
            "{0}"),
          uri);
      }
      else
      {
        warningMessage = new ContentLinkText(
          string.Format(
            CultureInfo.InvariantCulture,
            Resources.WarningMessage_GdprRetention,
            OemResources.Instance.App.ProductNameWithoutCompany,
            string.Empty));
      }

      var content = new WarningPageContent(
        Resources.WarningPageHeadingDetails,
        warningMessage);
      return content;
    }

    public Dictionary<string, string> CollectParameters(WarningPageContent content)
    {
      // Null means the page contributes no parameters.
      return null;
    }

    /// <summary>
    /// A new Guid is built on each access but always with the same value, so comparisons by value
    /// hold.
    /// </summary>
    public Guid Id => new Guid("D0F30BBB-48AC-41DD-BA0D-CF8EADD7E7E2");
  }
}

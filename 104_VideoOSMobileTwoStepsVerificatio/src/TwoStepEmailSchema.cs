/*
 * Describes how the email provider's stored settings appear to consumers of the mapping schema. It
 * has nine single-value mappings from setting keys to localized labels, and no id-group or array
 * properties. Labels lose their trailing colons. The two checkbox settings are shown as Enabled or
 * Disabled text, and the password value passes through ParamMappers.MaskValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Mobile.Mappings;
using VideoOS.Mobile.TwoStepsVerification;

namespace VideoOS.Mobile.TwoStepsVerification.EMailProvider
{
    class TwoStepEmailSchema : IPropertiesSchema
    {
        public IEnumerable<IdGroupMapping> IdGroupProperties => Enumerable.Empty<IdGroupMapping>();
        public IEnumerable<ArrayMapping> ArrayProperties => Enumerable.Empty<ArrayMapping>();
        public IEnumerable<VideoOS.Mobile.Mappings.Mapping> SingleProperties { get; }

        public TwoStepEmailSchema()
        {
            // Removes every trailing colon, for example "Port:" becomes "Port".
            string Trim(string str) => str.TrimEnd(':');

            // Only the exact string bool.TrueString ("True") counts as enabled, so "true", empty
            // or null show Disabled. The dictionary and index arguments are ignored.
            string CheckboxMapper(Dictionary<string, string> _, int __, string value) => value == bool.TrueString ? Localization.CommonString_Enabled : Localization.CommonString_Disabled;

            // The labels are read once, in the constructor, with Localization's culture at that
            // moment.
            SingleProperties = new List<Mapping>
            {
                new Mapping(Trim(Localization.lblSMTPServer_Text), "TwoStepsVerificationEMailProviderSMTPServer"),
                new Mapping(Trim(Localization.lblSMTPServerPort_Text), "TwoStepsVerificationEMailProviderSMTPServerPort"),
                new Mapping(Trim(Localization.lblUseSSL_Text), "TwoStepsVerificationEMailProviderUseSSL", CheckboxMapper),
                new Mapping(Trim(Localization.lblUserName_Text), "TwoStepsVerificationEMailProviderUserName", isTextProperty: true),
                new Mapping(Trim(Localization.lblPassword_Text),  "TwoStepsVerificationEMailProviderPassword", ParamMappers.MaskValue, isTextProperty: true),
                new Mapping(Trim(Localization.lblUseSPA_Text), "TwoStepsVerificationEMailProviderUseSPA", CheckboxMapper),
                new Mapping(Trim(Localization.lblSender_Text), "TwoStepsVerificationEMailProviderSenderEmail", isTextProperty: true),
                new Mapping(Trim(Localization.lblSubject_Text), "TwoStepsVerificationEMailProviderSubject"),
                new Mapping(Trim(Localization.lblText_Text), "TwoStepsVerificationEMailProviderText")
            };
        }
    }
}

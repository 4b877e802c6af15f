/*
 * Describes the SMS provider's settings to the mapping layer as four single properties. Each
 * property pairs a display name with its storage key. No id-group or array properties are
 * declared.
 */
using System.Collections.Generic;
using System.Linq;
using VideoOS.Mobile.Mappings;

namespace VideoOS.Mobile.TwoStepsVerification.SMSProvider
{
    internal class TwoStepSMSSchema : IPropertiesSchema
    {
        #region Implementation of IPropertiesSchema

        public IEnumerable<IdGroupMapping> IdGroupProperties { get; } = Enumerable.Empty<IdGroupMapping>();
        public IEnumerable<ArrayMapping> ArrayProperties { get; } = Enumerable.Empty<ArrayMapping>();
        public IEnumerable<Mapping> SingleProperties { get; }

        #endregion

        public TwoStepSMSSchema()
        {
            // TrimEnd removes every trailing colon, so a label ending in ':' maps to its bare
            // name.
            string Trim(string str)
            {
                return str.TrimEnd(':');
            }

            SingleProperties = new List<Mapping>()
            {
                new Mapping(Trim(Localization.lblUrl_Text), "TwoStepsVerificationSMSProviderURL"),
                new Mapping(Trim(Localization.lblProductToken_Text), "TwoStepsVerificationSMSProviderProductToken"),
                new Mapping(Trim(Localization.lblSender_Text), "TwoStepsVerificationSMSProviderSender"),
                new Mapping(Trim(Localization.lblText_Text), "TwoStepsVerificationSMSProviderText"),
            };
        }
    }
}

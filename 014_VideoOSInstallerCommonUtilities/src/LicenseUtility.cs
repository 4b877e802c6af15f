/*
 * Reports whether the license XML held in global data contains the EvidenceLock feature. The XML
 * is the LicenseInformation value of IGlobalData, and the caller chooses the answer for when that
 * value is missing or cannot be parsed.
 */
using System;
using System.Diagnostics;
using System.Xml;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.Common.Utilities
{
    public class LicenseUtility : ILicenseUtility
    {
        IGlobalData _globalData;

        public LicenseUtility(IGlobalData globalData)
        {
            if (globalData == null)
                throw new ArgumentNullException(nameof(globalData));

            _globalData = globalData;
        }

        /// <summary>
        /// The XPath is relative to the document, so the root element must be LicenseInfo. A
        /// license that parses but lacks the feature returns false, not valueIfError. A load
        /// failure is logged through LogManager before the fallback is returned.
        /// </summary>
        public bool HasEvidenceLockFeature(bool valueIfError)
        {
            string rawXml;
            if (!_globalData.TryGetValue("LicenseInformation", out rawXml))
                return valueIfError;

            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(rawXml);
            }
            catch (Exception ex)
            {
                LogManager.Write("Loading license info xml failed.", TraceEventType.Error);
                LogManager.Write(ex);
                return valueIfError;
            }

            string xpath = "LicenseInfo/Features/Feature[@name='EvidenceLock']";
            return doc.SelectSingleNode(xpath) != null;
        }
    }
}

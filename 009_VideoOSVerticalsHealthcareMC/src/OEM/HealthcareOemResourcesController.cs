/*
 * Adds healthcare names to the OEM resources controller. Each property reads a keyed string
 * through the inherited GetResourceString on every access.
 */
using VideoOS.Plugins.Common.OEM;

namespace VideoOS.Verticals.Healthcare.MC.OEM
{
    public class HealthcareOemResourcesController : OemResourcesController, IHealthcareOemResourcesController
    {
        public string HealthcareApplicationNameFull => GetResourceString("HealthcareApplicationFullName");

        public string HealthcareApplicationShortName => GetResourceString("HealthcareApplicationShortName");

        public string HospitalAssistBundleName => GetResourceString("HospitalAssistBundleName");
    }
}

/*
 * Adds three healthcare name strings to the OEM resources: the full application name, the short
 * application name and the hospital assist bundle name.
 */
using VideoOS.Plugins.Common.OEM;

namespace VideoOS.Verticals.Healthcare.MC.OEM
{
    public interface IHealthcareOemResourcesController : IOemResourcesController
    {
        string HealthcareApplicationNameFull { get; }
        
        string HealthcareApplicationShortName { get; }
        
        string HospitalAssistBundleName { get; }

    }
}

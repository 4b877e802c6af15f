// The namespace of the site's business managers: RecorderStatusService imports it; none of its classes are in this part.
namespace VideoOS.Reporting.Web.Plugin.Business.Managers
{
}

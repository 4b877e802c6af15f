// Stand-in for IIS's managed administration API (Microsoft.Web.Administration, shipped with IIS, not served on NuGet):
// an application pool as the server administration library hands it out. Only the members the parts call.
namespace Microsoft.Web.Administration
{
    public class ApplicationPool
    {
        public string Name { get; set; }
    }
}

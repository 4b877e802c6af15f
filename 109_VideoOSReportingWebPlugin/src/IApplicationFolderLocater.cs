/*
 * Contract that returns an application folder for a given resource file name.
 */
namespace VideoOS.Reporting.Web.Plugin
{
    internal interface IApplicationFolderLocater
    {
        string GetApplicationFolder(string resourceFileName);
    }
}

/*
 * String constants naming installation parameters, so code that reads or sets them shares one
 * spelling. Several names differ from their values, such as Sku and DatabaseSource.
 */
namespace EventServerInstallerCommon
{
  public static class InstallationParameters
  {
    public const string ConnectionString = "CONNECTIONSTRING";
    public const string DatabaseSource = "DBSERVERS";
    public const string DatabaseName = "SQL_DATABASE_NAME";
    public const string SqlUsername = "SQL_USERNAME";
    public const string SqlPassword = "SQL_PASSWORD";
    public const string DatabaseInstallationFailed = "DATABASEINSTALLATIONFAILED";
    public const string UserAccount = "USERACCOUNT";
    public const string ServiceAccount = "SERVICEACCOUNT";
    /// <summary>
    /// Code that asks for Sku gets the "BASESYSTEM" key.
    /// </summary>
    public const string Sku = "BASESYSTEM";
    public const string ServiceRegistrationServiceUri = "SERVICEREGISTRATIONSERVICEURI";
    public const string SqlConnectionStringES = "SQL_CONNECTION_STRING_ES";
    public const string IsExternallyManaged = "IS_EXTERNALLY_MANAGED";
  }
}

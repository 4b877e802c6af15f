/*
 * Lists where application data is kept: in process memory or in SQL Server.
 */
namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
   public enum AppDataStorageType
   {
      InMemory = 0,
      SQLServer = 1
   }
}

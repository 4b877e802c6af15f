/*
 * Clears the pending flag in the migration table by running one UPDATE on the helper's main
 * database connection, then raises UpdateNotification with the action's name. The statement has no
 * WHERE clause, so it sets the flag to 0 in every row of that table. The notification comes only
 * after the statement returns, because an exception from it propagates out of Update.
 */
using System.Data;
using EventServerDbUpdate.SqlHelpers;
using VideoOS.Utilities.Database;

namespace EventServerDbUpdate.UpdateActions
{
    public sealed class AcknowledgeMigrationCompletedAction : IUpdateAction
    {
        private readonly ISqlExecuteHelper _sqlExecuteHelper;

        public event UpdateEventHandler UpdateNotification;

        public AcknowledgeMigrationCompletedAction(ISqlExecuteHelper sqlExecuteHelper)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
        }

        public string Name => nameof(AcknowledgeMigrationCompletedAction);

        public void Update()
        {
            UpdateAcknowledgeMigrationCompleted();

            UpdateNotification?.Invoke(this, new UpdateEventArgs(Name));
        }

        private void UpdateAcknowledgeMigrationCompleted()
        {
            using (var dbConnection = _sqlExecuteHelper.GetSqlConnection())
            using (var dbCommand = dbConnection.CreateCommand("UPDATE [dbo].[Installer_Fips_Migration] SET IsFipsMigrationStillPending = 0"))
            {
                dbCommand.CommandType = CommandType.Text;
                dbCommand.ExecuteNonQuery();
            }
        }
    }
}

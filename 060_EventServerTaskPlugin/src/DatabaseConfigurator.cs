/*
 * Builds an ordered queue of database update actions from install parameters and then runs them,
 * mapping failures to installer exceptions. Init reads the connection string and the
 * external-management flag, and compares the stored database version with the assembly version. It
 * then enqueues create, update and user actions, followed by the FIPS hash migration steps and the
 * access control credentials step. Init must run before Execute, because Execute only drains what
 * Init queued, in first-in first-out order.
 */
using System.Collections.Generic;
using System.Linq;
using EventServerDbUpdate;
using EventServerDbUpdate.SqlHelpers;
using EventServerDbUpdate.UpdateActions;
using EventServerTaskPlugin.Annotations;
using EventServerTaskPlugin.CustomActions;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Utilities.Validation;
using IAccessControlCredentialsProvider = EventServerTaskPlugin.AccessControlSources.IAccessControlCredentialsProvider;
using IAccessControlCredentialsMigrationProvider = EventServerTaskPlugin.AccessControlSources.IAccessControlCredentialsMigrationProvider;
using VideoOS.Platform.AccessControl.Plugin;
using VideoOS.Installer.Interfaces.Actions;

namespace EventServerTaskPlugin
{
	public class DatabaseConfigurator
    {
		/// <summary>
		/// Set by Init. When true, the database creation and database user actions are left out and
		/// only the update actions are queued.
		/// </summary>
		private bool _isExternallyManaged;

		/// <summary>
		/// Initializes the <see cref="DatabaseConfigurator"/>
		/// </summary>
		/// <param name="installParameters">The parameters defined in the install package.</param>
		/// <param name="factory">IUpdateProviderFactory instance.</param>
		/// <param name="assemblyVersion">Version of the assembly; its major and minor numbers are used.</param>
		public void Init(List<IPackageParameter> installParameters, IUpdateProviderFactory factory, System.Version assemblyVersion)
		{
			// The install parameters are filtered down to the "SQL_CONNECTION_STRING_ES" entry,
			// and every SQL helper in Init is built from that result.
			var connectionStringParameters = GetConnectionStringParameters(installParameters);
			assemblyVersion.NullCheck(nameof(assemblyVersion));

			IPackageParameter isExternallyManagedParam = installParameters.FirstOrDefault(parm =>
				parm.Target.Equals("IS_EXTERNALLY_MANAGED", System.StringComparison.OrdinalIgnoreCase));
			// A missing parameter, or any value other than "true" in any casing, leaves the
			// database treated as locally managed.
			_isExternallyManaged = isExternallyManagedParam != null &&
			                       isExternallyManagedParam.Value.Equals("true",
				                       System.StringComparison.OrdinalIgnoreCase);

			var provider =
				new DatabaseVersionProvider(new SqlExecuteHelper(connectionStringParameters), assemblyVersion.Major,
					assemblyVersion.Minor);
			var currentDatabaseVersion = provider.GetCurrentVersion();
			var newVersion = provider.GetNewVersion();
			var isFreshInstallation = currentDatabaseVersion == null;
			// This provider is used directly during Init, not through the queue, so its table
			// creation below reaches the database before Execute is called.
			IFipsMigrationProvider fipsMigrationProvider = GetFipsMigrationProvider(connectionStringParameters);

			// These three enqueues set the run order: create, then update, then add user.
			// Externally managed databases get only the update.
			if (!_isExternallyManaged)
			{
				_actions.Enqueue(factory.GetCreateDatabaseAction());
			}
			_actions.Enqueue(factory.GetUpdateDatabaseAction());
			if (!_isExternallyManaged)
			{
				_actions.Enqueue(factory.GetAddDatabaseUserAction());
			}

			fipsMigrationProvider.CreateIfNotExistsInstallerFipsMigrationTable();
			if (fipsMigrationProvider.IsFipsMigrationRequired)
			{
				// The existing shared instance is kept if one is set; one is created only when
				// none exists.
				InternalAccessControlUtil.Instance = InternalAccessControlUtil.Instance ?? new AccessControlUtilImpl();

				var migrationActions = new List<System.Action<System.Version>>
				{
					version => _actions.Enqueue(factory.CreateTableForEventDataMd5ToSha1Migration()),
					version => _actions.Enqueue(factory.GetUpdateMd5ToSha1RulesTable()),
					version => _actions.Enqueue(factory.GetUpdateMd5ToSha1ConfigurationTable()),
					version => _actions.Enqueue(factory.GetUpdateMd5ToSha1ConfigurationDataTable()),
					version => _actions.Enqueue(factory.GetUpdateMd5ToSha1ItemsTable()),
					version => _actions.Enqueue(factory.GetUpdateMd5ToSha1ServerGroupTable()),
					version => _actions.Enqueue(factory.GetUpdateMd5ToSha1ServerGroupMembershipTable()),
					version => _actions.Enqueue(factory.GetUpdateMd5ToSha1ServerGroupKindTable()),
					version => _actions.Enqueue(factory.GetUpdateMd5ToSha1DrarivelObjectTable()),
					version => _actions.Enqueue(factory.GetUpdateMd5ToSha1VideoWallViewItemTable()),
					version => _actions.Enqueue(factory.AcknowledgeMigrationCompleted())
				};

				// Each of the 11 steps is paired with the version newVersion holds at that point,
				// and newVersion is advanced after every step, enqueued or not. A step is queued
				// only when that version is above the current database version. For example, if
				// the first three step versions are not above it, only the last eight are queued.
				foreach (var migrationAction in migrationActions)
				{
					if (currentDatabaseVersion < newVersion)
					{
						migrationAction(newVersion);
					}

					newVersion = provider.GetNewVersion(newVersion);
				}
			}

			// This is given the newVersion reached after the FIPS loop, so its version follows any
			// versions taken by the migration steps.
			var accessControlCredentialsMigrationProvider = GetAccessControlCredentialsMigrationProvider(connectionStringParameters,
				isFreshInstallation, newVersion);
			if (accessControlCredentialsMigrationProvider.IsMigrationRequired)
			{
				// set the version to the version where migration of AccessControlCredentials take place
				newVersion = provider.GetNewVersion(newVersion);
				_actions.Enqueue(factory.GetUpdateAccessControlCredentialsTable(newVersion));
			}
		}

		/// <summary>
		/// Starts execution of all update actions, which have been set up with the <see cref="Init"/> method.
		/// </summary>
		public void Execute()
		{
			// The outer finally runs the finally queue even when a main action throws and stops
			// the loop.
			try
			{
				while (_actions.Count > 0)
				{
					var action = _actions.Dequeue();
					// The log handler is attached for the duration of one action and removed in
					// finally, so a failing action leaves no subscription behind.
					action.UpdateNotification += action_UpdateNotification;
					try
					{
						action.Update();
					}
					catch (System.Exception ex)
					{
						// This always throws, so the first failing action ends the main loop and
						// the actions still queued are not run.
						RethrowAndLogException(ex, action);
					}
					finally
					{
						action.UpdateNotification -= action_UpdateNotification;
					}
				}
			}
			finally
			{
				// A failure here is only logged, so the rest of this queue still runs and no
				// exception replaces one already thrown by the main loop.
				while (_finallyActions.Count > 0)
				{
					var action = _finallyActions.Dequeue();
					action.UpdateNotification += action_UpdateNotification;
					try
					{
						action.Update();
					}
					catch (System.Exception ex)
					{
						LogManager.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception happende while executing action: {0} with message: {1}", action.Name, ex.Message));
					}
					finally
					{
						action.UpdateNotification -= action_UpdateNotification;
					}
				}
			}
		}

		[NotNull]
		private static IAccessControlCredentialsMigrationProvider GetAccessControlCredentialsMigrationProvider(
			[NotNull] Dictionary<string, string> connectionStringParameters, bool isFreshInstallation, [NotNull] System.Version version)
		{
			connectionStringParameters.NullCheck(nameof(connectionStringParameters));
			version.NullCheck(nameof(version));
			// The credentials provider is created for the given version and handed to the
			// migration provider, together with the fresh-install flag.
			var accessControlCredentialsProviderFactory = new AccessControlSources.AccessControlCredentialsProviderFactory(connectionStringParameters);
			IAccessControlCredentialsProvider oldFormatAccessControlCredentialsProvider =
				accessControlCredentialsProviderFactory.Create(version);
			return AccessControlSources.AccessControlCredentialsMigrationProvider.Instance(isFreshInstallation,
				oldFormatAccessControlCredentialsProvider);
		}

		[NotNull]
		private static IFipsMigrationProvider GetFipsMigrationProvider([NotNull] Dictionary<string, string> connectionStringParameters)
		{
			connectionStringParameters.NullCheck(nameof(connectionStringParameters));
			return FipsMigrationProvider.Instance(new SqlExecuteHelper(connectionStringParameters));
		}

		private static Dictionary<string, string> GetConnectionStringParameters(
			[NotNull] List<IPackageParameter> installParameters)
		{
			installParameters.NullCheck(nameof(installParameters));
			return InstallParameterHelper.FilterParameters(installParameters, new List<string> { "SQL_CONNECTION_STRING_ES" });
		}

		private void action_UpdateNotification(object o, UpdateEventArgs e)
		{
			LogManager.Write(e.Message);
		}

		/// <summary>
		/// The exception is logged first. The type checks then swap it for an installer exception
		/// with a per-category message: user creation, database creation, or update and table
		/// migration. Any other action type gets the original exception rethrown.
		/// </summary>
		private void RethrowAndLogException(System.Exception ex, IUpdateAction action)
		{
			LogManager.Write(ex);
			if (action is AddDbUserAction)
				throw new InstallationAdapterException(Resources.EventServerTaskPlugin.AddDbUserFailed);
			if (action is CreateDatabaseAction)
				throw new InstallationAdapterException(Resources.EventServerTaskPlugin.DatabaseInstallationFailed);
			if (action is DatabaseUpdateAction || action is UpdateContentInXmlTableAction ||
			    action is UpdateMd5ToSha1InTableAction || action is CreateTableForEventDataMd5ToSha1MigrationAction)
				throw new InstallationAdapterException(Resources.EventServerTaskPlugin.DatabaseUpdateFailed);
			throw ex;
		}

		/// <summary>
		/// Filled in order by Init and emptied by Execute.
		/// </summary>
		private readonly Queue<IUpdateAction> _actions = new Queue<IUpdateAction>();
		private readonly Queue<IUpdateAction> _finallyActions = new Queue<IUpdateAction>();
	}
}

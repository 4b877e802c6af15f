/*
 * Declares the shared contracts for update steps: the notification delegate, providers for FIPS
 * migration and database versions, and the SKU choice, where Corporate and Professional are
 * aliases of XPCO and XPE. IUpdateAction pairs an Update step with a notification event and a
 * Name.
 */
using System;

namespace EventServerDbUpdate
{
    public delegate void UpdateEventHandler(object o, UpdateEventArgs e);

    public interface IFipsMigrationProvider
    {
        bool IsFipsMigrationRequired { get; }
        void CreateIfNotExistsInstallerFipsMigrationTable();
    }

    public interface IDatabaseVersionProvider
    {
        Version MaxTableVersionUpdated { get; }
        Version GetNewVersion();
        Version GetCurrentVersion();
    }
}

namespace EventServerDbUpdate.UpdateActions
{
    public enum SKU
    {
        XPCO,
        XPE,
        Corporate = XPCO,
        Professional = XPE,
    }

    public interface IUpdateAction
    {
        void Update();
        event UpdateEventHandler UpdateNotification;
        string Name { get; }
    }
}

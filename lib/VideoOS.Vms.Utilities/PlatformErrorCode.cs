namespace VideoOS.Vms.Utilities
{
    /// <summary>
    /// Error codes the platform's components report (backup/restore components cast them to
    /// their own error type).
    /// </summary>
    public enum PlatformErrorCode
    {
        None = 0,
        Event_Restore_InvalidBackupData = 0x4001,
        Event_Restore_CommunicationDown = 0x4002,
    }
}

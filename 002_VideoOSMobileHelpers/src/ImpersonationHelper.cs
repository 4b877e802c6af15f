namespace VideoOS.Mobile.Helpers
{
    // Logon types
    /// <summary> Values that represent logon types. </summary>
    public enum LogonType
    {
        /// <summary> An enum constant representing the none option. </summary>
        None = 0,
        /// <summary> An enum constant representing the interactive option. </summary>
        Interactive = 2,
        /// <summary> An enum constant representing the network option. </summary>
        Network = 3,
        /// <summary> An enum constant representing the batch option. </summary>
        Batch = 4,
        /// <summary> An enum constant representing the service option. </summary>
        Service = 5,
        /// <summary> An enum constant representing the unlock option. </summary>
        Unlock = 7,
        /// <summary> An enum constant representing the network cleartext option. </summary>
        NetworkCleartText = 8,
        /// <summary> An enum constant representing the new credentials option. </summary>
        NewCredentials = 9
    }

    // Logon providers

    /// <summary> Values that represent logon providers. </summary>
    public enum LogonProvider
    {
        /// <summary> An enum constant representing the default option. </summary>
        Default = 0, 
        /// <summary> An enum constant representing the winnt 35 option. </summary>
        WINNT35 = 1, 
        /// <summary> An enum constant representing the winnt 40 option. </summary>
        WINNT40 = 2, 
        /// <summary> An enum constant representing the winnt 50 option. </summary>
        WINNT50 = 3
    }
}

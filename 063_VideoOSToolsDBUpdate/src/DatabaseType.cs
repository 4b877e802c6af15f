namespace VideoOS.Tools.DBUpdate
{
    /// <summary>
    /// Values for database names. Values must be mapped, one by one, with values in Database.DatabaseType property.
    /// </summary>
    public enum DatabaseType
    {
        /// <summary>
        /// Explicit values are kept so each member stays mapped, one by one, to the stored
        /// DatabaseType value; renumbering would break that mapping.
        /// </summary>
        XPCO = 100,
        XPET = 50,
        XPPPlus = 45,
        XPLA = 40,
        XPLL = 30,
        XPEXPlus = 10,
        XPESPlus = 5
    }
}

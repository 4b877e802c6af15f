using System.Globalization;

namespace VideoOS.SCH.Services.DataAccess
{
    /// <summary>
    /// Culture used to format texts of the data access and business layers.
    /// </summary>
    public static class Utility
    {
        public static readonly CultureInfo SysCult = CultureInfo.InvariantCulture;
    }
}

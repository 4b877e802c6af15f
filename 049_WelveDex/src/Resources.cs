namespace WelveDex
{
    /// <summary>
    /// The texts of Properties/Resources.resx under the short name the files of every WelveDex
    /// namespace use (the static members are reached through this class).
    /// </summary>
    internal class Resources : Properties.Resources
    {
    }
}

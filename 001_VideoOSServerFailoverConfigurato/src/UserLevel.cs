/*
 * Names three user levels; an unset UserLevel value is Admin, which is zero.
 */
namespace VideoOS.Server.Failover.Configurator
{
    public enum UserLevel
    {
        Admin,
        Control,
        Monitor
    }
}

/*
 * Declares a contract with one parameterless Update method that returns nothing.
 */
namespace EventServerTaskPlugin
{
    public interface IAlarmConfigurationDataUpdateManager
    {
        void Update();
    }
}

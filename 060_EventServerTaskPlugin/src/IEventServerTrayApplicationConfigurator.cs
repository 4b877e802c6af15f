/*
 * Declares a contract for creating and removing shortcuts and a start menu folder, and for
 * launching and closing an application.
 */
namespace EventServerTaskPlugin
{
    public interface IEventServerTrayApplicationConfigurator
    {
        void CreateShortcuts();

        void RemoveShortcuts();

        void RemoveStartMenuFolder();

        void LaunchApplication();

        void CloseApplication();
    }
}

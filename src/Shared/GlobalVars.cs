/*
 * Holds the application name, which the main window shows as its title.
 */
namespace Launcher.Shared
{
    public static class GlobalVars
    {
        public const string AppName = "EO Launcher";
    }
}

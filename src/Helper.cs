/*
 * Seeds default per-user launcher settings in the registry without overwriting values a user
 * already has. check_registry picks the game language from the system UI culture and sets the
 * remaining settings to zero. Each value goes through check_and_create_registry, which opens or
 * creates the config key, writes the default only when the value is missing, and then closes the
 * key.
 */
using Microsoft.Win32;
using System;

namespace Launcher
{
    public static class Helper
    {
        public static void check_registry()
        {
            string defaultGameLanguage = LanguageClass.GetDefaultLanguageFromSystem() ?? "en";

            check_and_create_registry("GameLanguage", defaultGameLanguage, RegistryValueKind.String);
            check_and_create_registry("Resolution", 0, RegistryValueKind.DWord);
            check_and_create_registry("DiscordRPCEnabled", 0, RegistryValueKind.DWord);
            check_and_create_registry("DiscordRPCShowName", 0, RegistryValueKind.DWord);
            check_and_create_registry("DiscordRPCShowTeam", 0, RegistryValueKind.DWord);
            check_and_create_registry("DiscordRPCShowBP", 0, RegistryValueKind.DWord);
            check_and_create_registry("FPSLimit", 0, RegistryValueKind.DWord);
        }

        public static void check_and_create_registry(string name, object defaultValue, RegistryValueKind type)
        {
            // The key is opened writable because SetValue needs it, and it is created if missing,
            // so a first run still gets every default.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\VelvaNix\EO\Config", true) ?? Registry.CurrentUser.CreateSubKey(@"Software\VelvaNix\EO\Config");
            if (key?.GetValue(name) == null)
            {
                key?.SetValue(name, defaultValue, type);
            }
            key?.Close();
        }
    }
}

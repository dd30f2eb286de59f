/*
 * Tests of the registry settings and the language lookup. Each test sets the UI culture and the
 * config key under HKCU, calls Helper or LanguageClass, then checks the registry values or the
 * chosen text. xUnit builds this class anew for each test and calls Dispose after it, so every
 * test starts with no config key and the culture it began with.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Win32;
using Xunit;

namespace Launcher.Tests
{
    // These tests share the registry key and LanguageClass's static state, so they stay in one class.
    public class LanguageAndSettingsTests : IDisposable
    {
        private const string ConfigKey = @"Software\VelvaNix\EO\Config";
        /// <summary>
        /// Read when the instance is built, before the test changes the culture, so Dispose can
        /// restore it.
        /// </summary>
        private readonly CultureInfo uiCulture = CultureInfo.CurrentUICulture;

        public void Dispose()
        {
            // Passing false keeps cleanup from throwing when a test never created the key.
            Registry.CurrentUser.DeleteSubKeyTree(ConfigKey, false);
            CultureInfo.CurrentUICulture = uiCulture;
        }

        private static RegistryKey OpenConfig() => Registry.CurrentUser.CreateSubKey(ConfigKey);

        private static void LoadEnglishAndSpanish()
        {
            // LanguageList is static, so clearing it drops entries left by an earlier test before
            // the two known languages are added.
            LanguageClass.LanguageList.Clear();
            LanguageClass.LanguageList.Add("en", new SortedDictionary<int, string> { { 1, "Language: {0}" } });
            LanguageClass.LanguageList.Add("es", new SortedDictionary<int, string> { { 1, "Idioma: {0}" } });
        }

        [Fact]
        public void check_registry_creates_the_defaults_and_keeps_values_already_set()
        {
            // With culture es-ES and only FPSLimit preset, check_registry must take GameLanguage
            // "es" from the culture and leave FPSLimit at 60 rather than resetting it.
            CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
            using (var key = OpenConfig())
                key.SetValue("FPSLimit", 60, RegistryValueKind.DWord);

            Helper.check_registry();

            using (var key = OpenConfig())
            {
                Assert.Equal("es", key.GetValue("GameLanguage"));
                Assert.Equal(RegistryValueKind.String, key.GetValueKind("GameLanguage"));
                foreach (var name in new[] { "Resolution", "DiscordRPCEnabled", "DiscordRPCShowName", "DiscordRPCShowTeam", "DiscordRPCShowBP" })
                {
                    // Each of these missing settings is created as a DWORD of 0.
                    Assert.Equal(0, key.GetValue(name));
                    Assert.Equal(RegistryValueKind.DWord, key.GetValueKind(name));
                }
                Assert.Equal(60, key.GetValue("FPSLimit"));
            }
        }

        [Fact]
        public void GetCurrentLanguage_takes_the_loaded_language_of_the_registry()
        {
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            LoadEnglishAndSpanish();
            using (var key = OpenConfig())
                key.SetValue("GameLanguage", "es");

            LanguageClass.GetCurrentLanguage();

            Assert.Equal("es", LanguageClass.CurrentLanguage);
        }

        /// <summary>
        /// For es-ES, the stored "br" is not a loaded language, so the culture's "es" is chosen.
        /// For pt-BR, neither "br" nor "pt" is loaded, so the result falls to "en".
        /// </summary>
        [Theory]
        [InlineData("es-ES", "es")]
        [InlineData("pt-BR", "en")]
        public void GetCurrentLanguage_falls_back_to_the_system_language_else_english_and_writes_it_back(string culture, string expected)
        {
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            LoadEnglishAndSpanish();
            using (var key = OpenConfig())
                key.SetValue("GameLanguage", "br");

            LanguageClass.GetCurrentLanguage();

            Assert.Equal(expected, LanguageClass.CurrentLanguage);
            // The chosen language must also replace "br" in the registry.
            using (var key = OpenConfig())
                Assert.Equal(expected, key.GetValue("GameLanguage"));
        }

        [Fact]
        public void GetText_formats_the_line_of_the_current_language()
        {
            LoadEnglishAndSpanish();
            LanguageClass.CurrentLanguage = "es";

            // "es" shows as "Español", an unknown code such as "xx" comes back unchanged, and a
            // missing text id gives a "not found" message instead of throwing.
            Assert.Equal("Idioma: Español", LanguageClass.GetText(1, LanguageClass.GetDisplayName("es")));
            Assert.Equal("Text '2' not found", LanguageClass.GetText(2));
            Assert.Equal("xx", LanguageClass.GetDisplayName("xx"));
        }
    }
}

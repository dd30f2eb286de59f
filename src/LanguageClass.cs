/*
 * Loads translation tables and selects the language the launcher displays. LoadLanguages reads one
 * XML file per code in AvailableLanguages from basePath into LanguageList, which maps each code to
 * its index-to-text lines. It exits the process if no file loads, and otherwise calls
 * GetCurrentLanguage to set CurrentLanguage. GetText depends on that state, so LoadLanguages must
 * run first.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows;
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.Win32;
using System.Globalization;

namespace Launcher
{
    public static class LanguageClass
    {
        public static string CurrentLanguage;

        public static SortedDictionary<string, SortedDictionary<int, string>> LanguageList = new();

        // Language/Translation Info
        public static readonly Dictionary<string, string> AvailableLanguages = new()
        {
            {"en", "English" },
            {"br", "Brasileiro" },
            {"es", "Español" }
        };

        public static string GetDefaultLanguageFromSystem()
        {
            // Only the two-letter language name is used, so "pt" becomes "br" and any unlisted
            // language becomes "en". "vn" has no entry in AvailableLanguages, so
            // GetCurrentLanguage replaces it with a loaded language.
            var culture = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower();
            return culture switch
            {
                "pt" => "br",
                "es" => "es",
                "vn" or "vi" => "vn",
                _ => "en"
            };
        }

        public static void LoadLanguages(string basePath)
        {
            try
            {
                LanguageList.Clear();

                foreach (var lang in AvailableLanguages)
                {
                    string code = lang.Key;
                    string fileName = $"{code}.xml";
                    string filePath = Path.Combine(basePath, fileName);

                    // A missing file is skipped without a message.
                    if (!File.Exists(filePath))
                        continue;

                    SortedDictionary<int, string> sortedLines = new();

                    try
                    {
                        var doc = XDocument.Load(filePath);
                        if (doc.Root == null) continue;

                        foreach (var element in doc.Root.Elements())
                        {
                            var idx = element.Attribute("Index");
                            var val = element.Attribute("Value");

                            if (idx != null && val != null)
                            {
                                // A non-numeric Index throws here, and the catch below then drops
                                // the whole file.
                                int index = Convert.ToInt32(idx.Value);
                                string value = val.Value;

                                // With duplicate indexes, the first occurrence wins.
                                if (!sortedLines.ContainsKey(index))
                                    sortedLines.Add(index, value);
                            }
                        }

                        // The language is added only after its file has been fully parsed, so a
                        // partly read file never appears.
                        LanguageList.Add(code, sortedLines);
                    }
                    catch
                    {
                        // Language file broken, skip
                        continue;
                    }
                }

                // If every file was missing or broken, the process ends with exit code 0.
                if (LanguageList.Count == 0)
                {
                    System.Windows.MessageBox.Show("No valid language files found.", Launcher.Shared.GlobalVars.AppName, MessageBoxButton.OK, MessageBoxImage.Error);
                    Environment.Exit(0);
                }

                GetCurrentLanguage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                throw;
            }
        }

        public static void GetCurrentLanguage()
        {
            // The key is opened writable so a fallback choice can be saved. If the key is absent,
            // nothing is read or saved.
            var key = Registry.CurrentUser.OpenSubKey(@"Software\VelvaNix\EO\Config", true);
            string reg = key?.GetValue("GameLanguage", null)?.ToString();

            string currentLang = null;
            // A stored code counts only if its file loaded. For example, a stored "es" with no
            // es.xml falls through to the system default.
            if (!string.IsNullOrWhiteSpace(reg) && LanguageList.ContainsKey(reg))
            {
                currentLang = reg;
            }
            else
            {
                currentLang = GetDefaultLanguageFromSystem();
                if (!LanguageList.ContainsKey(currentLang))
                {
                    // Fallback order is system language, then "en", then the first code in sort
                    // order.
                    if (LanguageList.ContainsKey("en"))
                        currentLang = "en";
                    else if (LanguageList.Count > 0)
                        currentLang = LanguageList.Keys.First();
                }

                // Only the fallback path writes back, and a failed write is ignored.
                try { key?.SetValue("GameLanguage", currentLang); } catch { }
            }
            key?.Close();
            CurrentLanguage = currentLang;
        }

        public static string GetDisplayName(string code)
        {
            // An unknown code is shown as the code itself.
            if (!AvailableLanguages.ContainsKey(code))
                return code;

            return AvailableLanguages[code];
        }

        public static string GetText(int index, params object[] values)
        {
            if (LanguageList.ContainsKey(CurrentLanguage))
            {
                var lines = LanguageList[CurrentLanguage];
                if (lines.ContainsKey(index))
                {
                    string text = lines[index];
                    // Without values the text is returned as is, so its braces are never parsed.
                    // With values, "{0} files" and 3 give "3 files".
                    if (values == null || values.Length == 0)
                        return text;

                    return string.Format(text, values);
                }
            }

            // A missing language or index returns this marker text instead of throwing.
            return $"Text '{index}' not found";
        }
    }
}

/*
 * Builds the main window: creates any missing registry settings, loads the language files from the
 * Languages folder beside the executable, then sets the title and language line.
 */
using System;
using System.IO;
using System.Windows;
using Launcher.Shared;

namespace Launcher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Helper.check_registry();
            LanguageClass.LoadLanguages(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages"));
            Title = GlobalVars.AppName;
            // Text 1 of the current language, filled in with that language's display name.
            LanguageText.Text = LanguageClass.GetText(1, LanguageClass.GetDisplayName(LanguageClass.CurrentLanguage));
        }
    }
}

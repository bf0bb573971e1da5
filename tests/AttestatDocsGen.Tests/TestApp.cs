using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Headless;
using Avalonia.ReactiveUI;
using Avalonia.Threading;
using Avalonia.VisualTree;
using AttestatDocsGen.ViewModels;
using AttestatDocsGen.Views;

[assembly: Avalonia.Headless.AvaloniaTestApplication(typeof(AttestatDocsGen.Tests.TestApp))]

namespace AttestatDocsGen.Tests;

/// <summary>
/// The program's own App, headless, with the user's ApplicationData folder in a temporary folder.
/// </summary>
public static class TestApp
{
    public static readonly ClassicDesktopStyleApplicationLifetime Lifetime = new();

    public static AppBuilder BuildAvaloniaApp()
    {
        var config = Path.Combine(Path.GetTempPath(), $"AttestatDocsGen.Tests.{Guid.NewGuid():N}");
        Directory.CreateDirectory(config);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        var builder = AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions()).UseReactiveUI();
        // The headless session sets each test's App up without a lifetime, and ExceptionHandler
        // finds the main window through it: what SetupWithLifetime would keep is kept here.
        typeof(AppBuilder).GetField("_lifetime", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(builder, Lifetime);
        return builder;
    }

    /// <summary>
    /// The main window as the program starts it: the lifetime's MainWindow, shown.
    /// </summary>
    public static MainWindow OpenMainWindow()
    {
        var window = new MainWindow { ViewModel = new MainWindowViewModel() };
        Lifetime.MainWindow = window;
        window.Show();
        Dispatcher.UIThread.RunJobs();
        return window;
    }

    public static T Find<T>(Visual root, Func<T, bool> match) where T : Visual =>
        root.GetVisualDescendants().OfType<T>().FirstOrDefault(match);

    public static Button Button(Visual root, string content) => Find<Button>(root, b => b.Content as string == content);

    public static bool Shows(Visual root, string text) => Find<TextBlock>(root, t => t.Text == text) != null;

    public static void Click(Visual root, string content)
    {
        var button = Button(root, content);
        button.Command.Execute(button.CommandParameter);
        Dispatcher.UIThread.RunJobs();
    }
}

/*
 * Starts the Avalonia application: loads its XAML, sends ReactiveUI command errors to
 * ExceptionHandler before any window exists, and then, under a desktop lifetime, opens the main
 * window with its view model.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using AttestatDocsGen.Entities;
using AttestatDocsGen.ViewModels;
using AttestatDocsGen.Views;
using ReactiveUI;

namespace AttestatDocsGen
{
    public class App : Application
    {
        public override void Initialize()
        {
            AvaloniaXamlLoader.Load(this);
        }

        public override void OnFrameworkInitializationCompleted()
        {
            // Errors thrown by commands are shown in ErrorWindow instead of ending the program.
            RxApp.DefaultExceptionHandler = new ExceptionHandler();

            // Under any other lifetime, or none, no main window is made here.
            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                desktop.MainWindow = new MainWindow { ViewModel = new MainWindowViewModel() };
            }

            base.OnFrameworkInitializationCompleted();
        }
    }
}

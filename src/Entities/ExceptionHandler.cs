/*
 * Receives exceptions as an observer and shows each message in a modal error window owned by the
 * desktop main window. OnNext behaves like OnError, and with no main window the exception is
 * dropped.
 */
using System;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using AttestatDocsGen.ViewModels;
using AttestatDocsGen.Views;

namespace AttestatDocsGen.Entities;

public class ExceptionHandler : IObserver<Exception>
{
    public void OnCompleted()
    {
    }

    public void OnError(Exception error)
    {
        var mainWindow = (Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow;
        if (mainWindow != null)
        {
            var errorWindow = new ErrorWindow
            {
                ViewModel = new ErrorWindowViewModel(error.Message)
            };
            // The dialog is not awaited, so OnError returns while the window is still open.
            errorWindow.ShowDialog(mainWindow);
        }
    }

    public void OnNext(Exception value)
    {
        OnError(value);
    }
}

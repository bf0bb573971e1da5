/*
 * Holds the message shown by the error window and a close command that calls the view-supplied
 * CloseAction, doing nothing if the view has not set it.
 */
using System;
using System.Reactive;
using ReactiveUI;

namespace AttestatDocsGen.ViewModels;

public class ErrorWindowViewModel : ViewModelBase
{
    public string ErrorText { get; private set; }

    public ReactiveCommand<Unit, Unit> CloseCommand { get; }

    public Action CloseAction { get; set; }

    public ErrorWindowViewModel(string errorText)
    {
        CloseCommand = ReactiveCommand.Create(() =>
        {
            CloseAction?.Invoke();
        });

        ErrorText = errorText;
    }
}

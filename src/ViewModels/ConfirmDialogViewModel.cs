/*
 * Holds the question text for a yes/no dialog and maps each button command to a call of
 * CloseAction with true or false.
 */
using System;
using ReactiveUI;

namespace AttestatDocsGen.ViewModels
{
    public class ConfirmDialogViewModel :ViewModelBase
    {
        public string Text { get; private set; }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> YesCommand { get; }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> NoCommand { get; }

        /// <summary>
        /// Set by the view to close the dialog with the given result; while null, both commands
        /// have no effect.
        /// </summary>
        public Action<bool>? CloseAction {get; set;}


        public ConfirmDialogViewModel(string text)
        {
            YesCommand = ReactiveCommand.Create(() => CloseAction?.Invoke(true));
            NoCommand = ReactiveCommand.Create(() => CloseAction?.Invoke(false));
            Text = text;
        }
    }
}

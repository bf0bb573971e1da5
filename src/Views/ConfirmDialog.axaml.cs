/*
 * Gives the view model a callback that closes this window with a result value, set on activation
 * so the value that ShowDialog returns comes from the view model.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.ReactiveUI;
using AttestatDocsGen.ViewModels;
using ReactiveUI;

namespace AttestatDocsGen.Views;

public partial class ConfirmDialog : ReactiveWindow<ConfirmDialogViewModel>
{
    public ConfirmDialog()
    {
        InitializeComponent();
        this.WhenActivated(disposables => 
        {
            ViewModel!.CloseAction = r => 
            {
                Close(r);
            };
        });
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }
}

/*
 * Error window code-behind that loads its XAML and wires view-model closing.
 */
using Avalonia.Markup.Xaml;
using Avalonia.ReactiveUI;
using AttestatDocsGen.ViewModels;
using ReactiveUI;
using System.Reactive;

namespace AttestatDocsGen.Views;

public partial class ErrorWindow : ReactiveWindow<ErrorWindowViewModel>
{
    public ErrorWindow()
    {
        InitializeComponent();
        this.WhenActivated(disposables =>
        {
            // Given on activation so the view model can close this window itself.
            ViewModel.CloseAction = () => { this.Close(); };
        });
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }
}

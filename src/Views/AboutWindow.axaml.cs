/*
 * Code-behind for the About window: it loads its XAML and, once activated, hands the view model an
 * action that closes this window.
 */
using Avalonia.Markup.Xaml;
using Avalonia.ReactiveUI;
using AttestatDocsGen.ViewModels;
using ReactiveUI;

namespace AttestatDocsGen.Views;

public partial class AboutWindow : ReactiveWindow<AboutWindowViewModel>
{
    public AboutWindow()
    {
        InitializeComponent();
        this.WhenActivated(disposables =>
        {
            ViewModel!.CloseAction = () => { this.Close(); };
        });
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }
}

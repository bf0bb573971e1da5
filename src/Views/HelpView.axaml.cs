/*
 * Help view code-behind that answers its view model's about request by showing an About dialog
 * over the containing window.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.ReactiveUI;
using Avalonia.VisualTree;
using AttestatDocsGen.ViewModels;
using ReactiveUI;
using System.Reactive;

namespace AttestatDocsGen.Views;

public partial class HelpView : ReactiveUserControl<HelpViewModel>
{
    public HelpView()
    {
        InitializeComponent();
        this.WhenActivated(disposables =>
        {
            ViewModel.ShowAboutInteraction.RegisterHandler(
                async interaction =>
                {
                    var aboutWindow = new AboutWindow()
                    {
                        ViewModel = interaction.Input
                    };

                    // Modal over the root window; the interaction completes with true only after
                    // the dialog closes.
                    await aboutWindow.ShowDialog(GetRootWindow());
                    interaction.SetOutput(true);
                });
        });
    }

    private Window GetRootWindow()
    {
        // Cast assumes the view is hosted inside a Window.
        return (Window)this.GetVisualRoot();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }
}

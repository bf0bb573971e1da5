/*
 * Answers each of the view model's two dialog requests by opening a modal window bound to the
 * request's input view model, then replies once that window closes.
 */
using Avalonia.Markup.Xaml;
using Avalonia.ReactiveUI;
using Avalonia.Controls;
using Avalonia.VisualTree;
using AttestatDocsGen.ViewModels;
using ReactiveUI;

namespace AttestatDocsGen.Views;

public partial class DocumentsView : ReactiveUserControl<DocumentsViewModel>
{
    public DocumentsView()
    {
        InitializeComponent();
        this.WhenActivated(disposables =>
        {
            ViewModel!.ShowDocumentsTagsInteraction.RegisterHandler(async interaction =>
            {
                var dialog = new DocumentsTagsWindow() { ViewModel = interaction.Input };
                await dialog.ShowDialog(GetRootWindow());
                // The reply is always true, whatever happened in the dialog; it only marks that
                // the modal closed.
                interaction.SetOutput(true);
            });

            ViewModel!.ShowDocumentsCreateInteraction.RegisterHandler(async interaction =>
            {
                var dialog = new DocumentsCreateWindow() { ViewModel = interaction.Input };
                await dialog.ShowDialog(GetRootWindow());
                interaction.SetOutput(true);
            });
        });
    }

    private Window? GetRootWindow()
    {
        // Yields null while the control is detached, and the cast throws if the visual root is not
        // a Window.
        return (Window?)this.GetVisualRoot();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }
}

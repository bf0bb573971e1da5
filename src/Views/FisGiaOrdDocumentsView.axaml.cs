/*
 * Shows the shared DocumentsView inside the ccMain slot and hands it this control's view model, so
 * this screen reuses the common documents UI.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data.Converters;
using Avalonia.Markup.Xaml;
using AttestatDocsGen.Converters;
using AttestatDocsGen.ViewModels;
using AttestatDocsGen.Enums;
using Avalonia.ReactiveUI;
using ReactiveUI;
using Avalonia.Markup.Xaml.MarkupExtensions;

namespace AttestatDocsGen.Views;

public class FisGiaOrdDocumentsView : ReactiveUserControl<FisGiaOrdDocumentsViewModel>
{
    internal ContentControl ccMain;

    public FisGiaOrdDocumentsView()
    {
        InitializeComponent();

        // Each activation builds a new DocumentsView that replaces any earlier content. The
        // constructor calls InitializeComponent first so that ccMain is already assigned when this
        // runs.
        this.WhenActivated(disposables => 
        {
            var docsView = new DocumentsView()
            {
                ViewModel = ViewModel
            };

            ccMain.Content = docsView; 

        });
    }

    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }

        this.ccMain = this.FindControl<ContentControl>("ccMain");
    }
}

/*
 * Places a DocumentsView, bound to this control's view model, into the ccMain slot whenever the
 * control is activated.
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

namespace AttestatDocsGen.Views;

public class PPEDocumentsView : ReactiveUserControl<PPEDocumentsViewModel>
{
    internal ContentControl ccMain;

    public PPEDocumentsView()
    {
        InitializeComponent();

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

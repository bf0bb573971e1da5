/*
 * Window that loads its XAML and, on activation, gives its view model an action that closes this
 * window.
 */
using Avalonia.Controls;
using Avalonia.ReactiveUI;
using AttestatDocsGen.ViewModels;
using ReactiveUI;
using Avalonia.Markup.Xaml;

namespace AttestatDocsGen.Views
{
    public class DocumentsTagsWindow : ReactiveWindow<DocumentsTagsWindowViewModel>
    {
        public DocumentsTagsWindow()
        {
            this.InitializeComponent();
            // ViewModel must already be set when activation runs, or the null-forgiving access
            // throws.
            this.WhenActivated(disposables =>
            {
                ViewModel!.CloseAction = () =>
                {
                    this.Close();
                };
            });
        }

        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
        }
    }
}

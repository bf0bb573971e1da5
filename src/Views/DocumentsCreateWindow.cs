/*
 * Window whose view model drives it through callbacks: on activation the view model gets actions
 * to close this window and pick a folder, and closing the window by any route cancels the view
 * model's work.
 */
using Avalonia.Controls;
using Avalonia.ReactiveUI;
using AttestatDocsGen.ViewModels;
using ReactiveUI;
using Avalonia.Markup.Xaml;

namespace AttestatDocsGen.Views
{
    public class DocumentsCreateWindow : ReactiveWindow<DocumentsCreateWindowViewModel>
    {
        public DocumentsCreateWindow()
        {
            this.InitializeComponent();
            this.WhenActivated(disposables =>
            {
                ViewModel!.CloseAction = () =>
                {
                    this.Close();
                };
                // Resolves to the chosen folder path, or null if the user cancels the dialog.
                ViewModel!.ChooseFolderAction = async () =>
                {
                    var folderDialog = new OpenFolderDialog();
                    return await folderDialog.ShowAsync(this);
                };
                this.Closing += (s, a) => ViewModel!.CancelWork();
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

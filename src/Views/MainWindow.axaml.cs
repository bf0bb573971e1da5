/*
 * Hosts the main window, whose content area ccMain is swapped between page views at the view
 * model's request. When the window is activated, it registers handlers for the view model's
 * documents, help and confirm interactions. Only after that does it call GoToDocuments.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.ReactiveUI;
using AttestatDocsGen.ViewModels;
using AttestatDocsGen.Entities;
using AttestatDocsGen.Enums;
using Avalonia.Layout;
using ReactiveUI;

namespace AttestatDocsGen.Views
{
    public class MainWindow : ReactiveWindow<MainWindowViewModel>
    {
        /// <summary>
        /// Looked up by name in InitializeComponent; both page handlers replace its content.
        /// </summary>
        internal ContentControl ccMain;

        public MainWindow()
        {
            InitializeComponent();
            
            Title = AppEnvironment.GetProductName();

            this.WhenActivated(disposables =>
            {
                ViewModel!.ShowDocumentsInteraction.RegisterHandler(async interaction =>
                {
                    // Chooses a view and a new view model by mode. For example, AppMode.PPE gives
                    // PPEDocumentsView, and any mode other than PPE or FIS_GIA_ORD falls back to
                    // the generic DocumentsView.
                    UserControl view = interaction.Input switch
                    {
                        AppMode.PPE => new PPEDocumentsView() { ViewModel = new PPEDocumentsViewModel() },
                        AppMode.FIS_GIA_ORD => new FisGiaOrdDocumentsView() { ViewModel = new FisGiaOrdDocumentsViewModel() },
                        _ => new DocumentsView() { ViewModel = new DocumentsViewModel() }
                    };

                    ccMain.Content = view;
                    // The output is true whichever view was shown.
                    interaction.SetOutput(true);
                });
                
                ViewModel!.ShowHelpInteraction.RegisterHandler(async interaction =>
                {
                    // The help view model comes in as the interaction input instead of being
                    // created here.
                    var view = new HelpView() { ViewModel = interaction.Input };
                    ccMain.Content = view;
                    interaction.SetOutput(true);
                });
                
                ViewModel!.ShowConfirmInteraction.RegisterHandler(async interaction =>
                {
                    var dlg = new ConfirmDialog()
                    {
                        ViewModel = new ConfirmDialogViewModel(interaction.Input)
                    };

                    // Waits for the modal dialog, owned by this window, and passes its bool result
                    // back as the interaction output.
                    var result = await dlg.ShowDialog<bool>(this);

                    interaction.SetOutput(result);
                });
                
                ViewModel!.GoToDocuments();
            });
        }

        /// <summary>
        /// With loadXaml false the markup is not loaded, but the ccMain lookup still runs.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
            ccMain = this.FindControl<ContentControl>("ccMain");
        }
    }
}

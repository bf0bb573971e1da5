/*
 * Backs the main window: each command sets the section title, then asks the view through an
 * interaction to show that section or a confirmation. Exit ends the process only when the confirm
 * handler returns true. Documents passes the work mode read from assembly metadata, so the view
 * picks the documents screen. The logo is loaded once in the constructor and is null when no logo
 * resource is embedded.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Avalonia.Media.Imaging;
using AttestatDocsGen.Entities;
using AttestatDocsGen.Enums;
using ReactiveUI;

namespace AttestatDocsGen.ViewModels
{
    public class MainWindowViewModel : ViewModelBase
    {
        private string _sectionName;

        public ReactiveCommand<Unit, Unit> DocumentsCommand { get; }

        public Interaction<AppMode, bool> ShowDocumentsInteraction { get; } = new Interaction<AppMode, bool>();

        public ReactiveCommand<Unit, Unit> HelpCommand { get; }

        public Interaction<HelpViewModel, bool> ShowHelpInteraction { get; } = new Interaction<HelpViewModel, bool>();

        public ReactiveCommand<Unit, Unit> ExitCommand { get; }

        public Interaction<string, bool> ShowConfirmInteraction { get; } = new Interaction<string, bool>();

        public string SectionName
        {
            get => _sectionName;
            protected set => this.RaiseAndSetIfChanged(ref _sectionName, value);
        }

        public Bitmap Logo { get; }

        public MainWindowViewModel()
        {
            ExitCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                var exitConfirmed = await ShowConfirmInteraction.Handle("Вы действительно хотите выйти?");
                if (exitConfirmed)
                {
                    // Environment.Exit ends the whole process at once with exit code 0.
                    Environment.Exit(0);
                }
            });

            DocumentsCommand = ReactiveCommand.CreateFromTask(GoToDocuments);

            HelpCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                SectionName = "Помощь";
                var vm = new HelpViewModel();
                await ShowHelpInteraction.Handle(vm);
            });

            Logo = AppEnvironment.GetLogo();
        }

        /// <summary>
        /// The view must register a handler for each interaction, because ReactiveUI's Handle
        /// throws when none is registered.
        /// </summary>
        internal async Task GoToDocuments()
        {
            SectionName = "Документы";
            await ShowDocumentsInteraction.Handle(AppEnvironment.GetMode());
        }
    }
}

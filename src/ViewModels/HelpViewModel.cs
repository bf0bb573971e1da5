/*
 * Backs the help section: its about command creates a fresh about model each time, awaits the
 * view's handler for ShowAboutInteraction and ignores the returned flag.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;

namespace AttestatDocsGen.ViewModels
{
    public class HelpViewModel : ViewModelBase
    {
        public Interaction<AboutWindowViewModel, bool> ShowAboutInteraction { get; } = new Interaction<AboutWindowViewModel, bool>();

        public ReactiveCommand<Unit, Unit> AboutCommand { get; }

        public HelpViewModel()
        {
            AboutCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                var model = new AboutWindowViewModel();
                await ShowAboutInteraction.Handle(model);
            });
        }
    }
}

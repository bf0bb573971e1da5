/*
 * Backs the documents page. Each of its two commands builds a child window view model for the
 * current mode and asks the view to show it through an Interaction. The bool each handler returns
 * is awaited but not used. In ReactiveUI, Handle throws if no handler is registered, so the view
 * must register handlers for both interactions before either command runs.
 */
using System;
using System.Reactive.Linq;
using AttestatDocsGen.Entities;
using AttestatDocsGen.Enums;
using ReactiveUI;

namespace AttestatDocsGen.ViewModels
{
    public class DocumentsViewModel : ViewModelBase
    {
        public Interaction<DocumentsTagsWindowViewModel, bool> ShowDocumentsTagsInteraction { get; } = new();
        public Interaction<DocumentsCreateWindowViewModel, bool> ShowDocumentsCreateInteraction { get; } = new();
        
        public DocumentsViewModel()
        {
            FillDataCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                // Mode is read each time the command runs, so an override in a derived class is
                // what gets passed.
                var viewmodel = new DocumentsTagsWindowViewModel(Mode);
                await this.ShowDocumentsTagsInteraction.Handle(viewmodel);
            });
            
            CreatePackageCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                var viewmodel = new DocumentsCreateWindowViewModel(Mode);
                await this.ShowDocumentsCreateInteraction.Handle(viewmodel);
            });
        }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> FillDataCommand { get; }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> CreatePackageCommand { get; }

        /// <summary>
        /// Derived page view models can override this. The base version returns the name of the
        /// app-wide mode enum value as a string.
        /// </summary>
        protected virtual string Mode => AppEnvironment.GetMode().ToString();
    }
}

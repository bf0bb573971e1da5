/*
 * Backs the tag editing window. The constructor loads the mode's placeholders into a collection
 * that the view edits in place. Save writes them through DocumentPlaceholder.Save and closes,
 * while Cancel closes without writing, so the edits stay only in this instance.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive;
using AttestatDocsGen.Entities;
using DynamicData;
using ReactiveUI;

namespace AttestatDocsGen.ViewModels;

public class DocumentsTagsWindowViewModel : ViewModelBase
{
    public ReactiveCommand<Unit, Unit> CancelCommand { get; }

    public ReactiveCommand<Unit, Unit> SaveCommand { get; }

    public Action CloseAction { get; set; }

    public ObservableCollection<DocumentPlaceholder> Placeholders { get; } = new();

    public DocumentsTagsWindowViewModel(string workMode)
    {
        CancelCommand = ReactiveCommand.Create(() =>
        {
            CloseAction?.Invoke();
        });

        SaveCommand = ReactiveCommand.Create(() =>
        {
            DocumentPlaceholder.Save(Placeholders, workMode);

            CloseAction?.Invoke();
        });

        Placeholders.AddRange(DocumentPlaceholder.Get(workMode));
    }
}

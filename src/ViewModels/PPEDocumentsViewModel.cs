/*
 * Supplies the base mode string as the name of the selected PPEMode value.
 */
using AttestatDocsGen.Enums;

namespace AttestatDocsGen.ViewModels;

public class PPEDocumentsViewModel : DocumentsViewModel
{
    public PPEMode PPEMode { get; set; }

    protected override string Mode => PPEMode.ToString();
}

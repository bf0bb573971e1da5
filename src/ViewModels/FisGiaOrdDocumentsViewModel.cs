/*
 * Supplies the base mode string as the name of the selected OrdMode value.
 */
using AttestatDocsGen.Enums;

namespace AttestatDocsGen.ViewModels;

public class FisGiaOrdDocumentsViewModel : DocumentsViewModel
{
    public FisGiaOrdMode OrdMode { get; set; }

    protected override string Mode => OrdMode.ToString();
}

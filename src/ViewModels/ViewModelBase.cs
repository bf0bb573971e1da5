/*
 * Common base for view models, giving them ReactiveObject property change notification.
 */
using ReactiveUI;

namespace AttestatDocsGen.ViewModels;

public class ViewModelBase : ReactiveObject
{
}

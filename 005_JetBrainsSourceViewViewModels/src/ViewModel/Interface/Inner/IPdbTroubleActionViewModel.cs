/*
 * Extends ITroubleViewModel with the path of the source file.
 */
namespace JetBrains.SourceView.ViewModels.ViewModel.Interface.Inner
{
    public interface IPdbTroubleActionViewModel : ITroubleViewModel
    {
        string SourceFilePath { get; }
    }
}

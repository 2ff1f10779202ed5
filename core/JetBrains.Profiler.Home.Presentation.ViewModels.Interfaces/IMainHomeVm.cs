/*
 * Marker interfaces for the home screen's main view model and menu view model; neither declares
 * members.
 */
namespace JetBrains.Profiler.Home.Presentation.ViewModels.Interfaces
{
  public interface IMainHomeVm
  {
  }

  public interface IMenuVm
  {
  }
}

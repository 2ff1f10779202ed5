namespace JetBrains.Profiler.Home.Presentation.ViewModels
{
  /// <summary>
  /// Marks a view model of the home screens.
  /// </summary>
  public interface IViewModel
  {
  }
}

namespace JetBrains.Profiler.Home.Presentation.Interface.ViewModels
{
  /// <summary>
  /// The bar at the foot of the home screens.
  /// </summary>
  public interface IFooterBar
  {
  }
}

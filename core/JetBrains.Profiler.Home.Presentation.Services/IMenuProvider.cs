namespace JetBrains.Profiler.Home.Presentation.Services
{
  /// <summary>
  /// Gives the items of the home screens' menu.
  /// </summary>
  public interface IMenuProvider
  {
  }
}

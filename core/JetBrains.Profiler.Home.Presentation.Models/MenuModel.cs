namespace JetBrains.Profiler.Home.Presentation.Models
{
  /// <summary>
  /// The home screens' menu; the configuration tool shows no items in it.
  /// </summary>
  public class MenuModel
  {
  }
}

using JetBrains.Profiler.Editor.Windows.ViewModel.Interface;

namespace JetBrains.Profiler.Home.Presentation.Services
{
  /// <summary>
  /// Shows a constant by its own name.
  /// </summary>
  public class NamingProvider : INamingProvider
  {
    public string this[string constant] => constant;
  }
}

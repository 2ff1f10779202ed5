using JetBrains.Profiler.Home.Presentation.Services;

namespace JetBrains.dotTrace.Home.Presentation.Services
{
  /// <summary>
  /// The profiler's items of the home screens' menu.
  /// </summary>
  public class DotTraceMenuProvider : IMenuProvider
  {
  }
}

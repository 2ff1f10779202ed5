using System.Collections.Generic;

namespace JetBrains.dotTrace.Home.Presentation.Scoping
{
  /// <summary>
  /// The shell's components that the home scopes hand to what they build.
  /// </summary>
  public interface IDotTraceHomeScopeShellDependencies
  {
    IEnumerable<object> Treats { get; }
  }
}

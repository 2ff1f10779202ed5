using JetBrains.Application;
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.Common.SystemModulesOptionsManager
{
  /// <summary>
  /// Holds the system-module folding setting that the call tree reads and the options page edits.
  /// </summary>
  [ShellComponent]
  public class SystemModulesOptionsManager
  {
    public DataProperty<bool> FoldSystemModules { get; } = new DataProperty<bool>(true);
  }
}

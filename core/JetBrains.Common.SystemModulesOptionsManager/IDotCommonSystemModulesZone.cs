using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Common.SystemModulesOptionsManager
{
  /// <summary>
  /// Folding of calls into system modules.
  /// </summary>
  public interface IDotCommonSystemModulesZone : IZone
  {
  }
}

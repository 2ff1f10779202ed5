using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Common.SubsystemsManagement
{
  /// <summary>
  /// The management of subsystems (groups of calls by assembly).
  /// </summary>
  public interface ISubsystemsManagementZone : IZone
  {
  }
}

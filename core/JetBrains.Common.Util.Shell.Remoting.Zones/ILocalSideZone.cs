using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Common.Util.Shell.Remoting.Zones
{
  /// <summary>
  /// This process is the side that shows the snapshot, not a remote agent.
  /// </summary>
  public interface ILocalSideZone : IZone
  {
  }
}

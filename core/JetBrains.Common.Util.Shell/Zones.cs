using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Common.Util.Shell
{
  public interface IDotCommonSharedZone : IZone
  {
  }

  /// <summary>
  /// The Avalonia user interface.
  /// </summary>
  public interface IAvaloniaUIEnvZone : IZone
  {
  }

  /// <summary>
  /// Opening a snapshot in the viewer that reads its format.
  /// </summary>
  public interface IViewerOpenerZone : IZone
  {
  }

  /// <summary>
  /// The standalone shell's user interface, as the source view names it.
  /// </summary>
  public interface IStandaloneUIEnvZone : IZone
  {
  }
}

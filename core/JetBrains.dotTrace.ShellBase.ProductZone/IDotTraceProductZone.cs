using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.dotTrace.ShellBase.ProductZone
{
  /// <summary>
  /// The performance viewer product.
  /// </summary>
  public interface IDotTraceProductZone : IZone
  {
  }
}

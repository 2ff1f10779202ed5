using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Common.DevenvGateway.Interface
{
  /// <summary>
  /// The gateway to a development environment.
  /// </summary>
  public interface IDevEnvGatewayZone : IZone
  {
  }
}

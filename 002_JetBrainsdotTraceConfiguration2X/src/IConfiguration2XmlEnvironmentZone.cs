using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Common.Util.Shell;

namespace JetBrains.dotTrace.Configuration2Xml.BuildScript
{
  /// <summary>
  /// The environment of the configuration tool: a WPF host.
  /// </summary>
  public interface IConfiguration2XmlEnvironmentZone : IWpfUIEnvZone, IDotCommonSharedZone
  {
  }
}

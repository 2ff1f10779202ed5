/*
 * Declares that parts in this namespace require IConfiguration2XmlEnvironmentZone to be active.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.dotTrace.Configuration2Xml.BuildScript;

namespace JetBrains.dotTrace.Configuration2Xml
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IConfiguration2XmlEnvironmentZone>
  {
  }
}

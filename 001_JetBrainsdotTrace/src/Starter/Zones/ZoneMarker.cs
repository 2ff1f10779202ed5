/*
 * Makes this namespace's components require the dotTrace environment zone.
 */
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.dotTrace.BuildScript;

namespace JetBrains.dotTrace.Starter.Zones
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IDotTraceEnvironmentZone>
  {
  }
}

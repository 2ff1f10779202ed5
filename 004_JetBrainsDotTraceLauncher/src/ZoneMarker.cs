/*
 * Marks the launcher's root namespace as requiring the launcher environment zone that Program runs
 * in.
 */
#region Using Directives

using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.DotTraceLauncher.Descriptors;

#endregion

namespace JetBrains.DotTraceLauncher
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IDotTraceLauncherEnvironmentZone>
  { }
}

#region Using Directives

using JetBrains.Application.BuildScript.Application.Zones;

#endregion

namespace JetBrains.DotTraceLauncher.Descriptors
{
  /// <summary>
  /// The environment zone of the console launcher.
  /// </summary>
  public interface IDotTraceLauncherEnvironmentZone : IZone
  { }
}

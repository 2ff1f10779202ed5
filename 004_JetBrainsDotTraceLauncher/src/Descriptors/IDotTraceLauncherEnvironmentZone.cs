#region Using Directives

using JetBrains.Application.BuildScript.Application.Zones;

#endregion

namespace JetBrains.DotTraceLauncher.Descriptors
{
  /// <summary>
  /// The environment zone of the console launcher; where WPF runs, it hosts the controller window.
  /// </summary>
  public interface IDotTraceLauncherEnvironmentZone : IWpfUIEnvZone
  { }
}

using System;
using System.Collections.Generic;
using System.Windows;
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.Parts;
using JetBrains.UI.Wpf;
using JetBrains.Util;

namespace JetBrains.Common.UI.Shell
{
  /// <summary>
  /// A resource dictionary whose resources the host merges into the shared ones.
  /// </summary>
  public interface IPlatformResourceProvider
  {
    ResourceDictionary Resources { get; }
  }

  public static class ResourceProviderUtil
  {
    /// <summary>
    /// Loads the dictionary's XAML and freezes what can be frozen, so threads can share it; a
    /// failure to load is logged.
    /// </summary>
    public static void CreateAndSealResources(ResourceDictionary dictionary, ILogger logger)
    {
      try
      {
        dictionary.GetType().GetMethod("InitializeComponent")?.Invoke(dictionary, null);
        foreach (var value in dictionary.Values)
          if (value is Freezable freezable && freezable.CanFreeze)
            freezable.Freeze();
      }
      catch (Exception e)
      {
        logger.Error(e, $"Cannot load {dictionary.GetType().FullName}");
      }
    }
  }

  /// <summary>
  /// Merges each provider's resources into the shared ones, which the host's windows look in.
  /// </summary>
  [ShellComponent(Instantiation.ContainerAsyncPrimaryThread)]
  [ZoneMarker(typeof(IWpfUIEnvZone))]
  public sealed class PlatformResourceProviders
  {
    public PlatformResourceProviders(IPlatformResourceDictionary platformResources, IEnumerable<IPlatformResourceProvider> providers)
    {
      foreach (var provider in providers) platformResources.PlatformResources.MergedDictionaries.Add(provider.Resources);
    }
  }
}

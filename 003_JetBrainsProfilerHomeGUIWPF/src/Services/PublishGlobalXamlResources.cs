/*
 * Publishes a dialog service, a naming provider and four lists of file dialog filters into a
 * shared platform resource dictionary under fixed string keys, so markup and other code can look
 * them up by key. All the work happens in the constructor, which checks its three services and
 * then calls TryAddResource once per key. Each addition is tied to the given lifetime, which later
 * removes the same six entries. The instance itself keeps no state.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Editor.Windows.ViewModel.Interface;
using JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs;
using JetBrains.UI.Wpf;

namespace JetBrains.Profiler.Home.GUI.WPF.Services
{
  public class PublishGlobalXamlResources
  {
    public PublishGlobalXamlResources(Lifetime lifetime,
      [NotNull] IDialogService dialogService,
      [NotNull] IPlatformResourceDictionary platformResources,
      [NotNull] INamingProvider namingProvider)
    {
      // The null checks run before any TryAddResource call, so a null argument throws before
      // anything is added to the dictionary.
      if (dialogService == null)
        throw new System.ArgumentNullException("dialogService");
      if (platformResources == null)
        throw new System.ArgumentNullException("platformResources");
      if (namingProvider == null) 
        throw new System.ArgumentNullException("namingProvider");

      // The keys are plain strings that consumers must match exactly; renaming one here breaks
      // every lookup that still uses the old key.
      TryAddResource(lifetime, platformResources, "DialogService", dialogService);
      TryAddResource(lifetime, platformResources, "NamingProvider", namingProvider);

      // Each filter list puts the specific filter first and the "All Files" entry with the "*"
      // extension last, so a dialog using the list starts on the specific filter.
      TryAddResource(lifetime, platformResources, "ExeFilesFilters", new List<FileDialogFilter>
      {
        new FileDialogFilter
        {
          Name = "Executable Files",
          Extensions = new List<string>
          {
            "exe"
          }
        },
        new FileDialogFilter
        {
          Name = "All Files",
          Extensions = new List<string>
          {
            "*"
          }
        },
      });

      // A single filter can carry several extensions; this one matches both "exe" and "dll" files.
      TryAddResource(lifetime, platformResources, "ExeAndLibraryFilesFilters", new List<FileDialogFilter>
      {
        new FileDialogFilter
        {
          Name = "Executable and Library Files",
          Extensions = new List<string>
          {
            "exe",
            "dll"
          }
        },
        new FileDialogFilter
        {
          Name = "All Files",
          Extensions = new List<string>
          {
            "*"
          }
        },
      });

      TryAddResource(lifetime, platformResources, "ConfigFilesFilters", new List<FileDialogFilter>
      {
        new FileDialogFilter
        {
          Name = "Config Files",
          Extensions = new List<string>
          {
            "config"
          }
        },
        new FileDialogFilter
        {
          Name = "All Files",
          Extensions = new List<string>
          {
            "*"
          }
        },
      });

      TryAddResource(lifetime, platformResources, "LibraryFilesFilters", new List<FileDialogFilter>
      {
        new FileDialogFilter
        {
          Name = "Library Files",
          Extensions = new List<string>
          {
            "dll"
          }
        },
        new FileDialogFilter
        {
          Name = "All Files",
          Extensions = new List<string>
          {
            "*"
          }
        },
      });
    }

    /// <summary>
    /// Lifetime.Bracket runs the first action now and the second when the lifetime terminates. Each
    /// entry is therefore added at construction and removed, by the same key, when the lifetime
    /// ends. The method returns no result.
    /// </summary>
    private static void TryAddResource(Lifetime lifetime, IPlatformResourceDictionary platformResources, string resourceKey, object resource)
    {
      lifetime.Bracket(() =>
      {
        platformResources.PlatformResources.Add(resourceKey, resource);
      }, () =>
      {
        platformResources.PlatformResources.Remove(resourceKey);
      });
    }
  }
}

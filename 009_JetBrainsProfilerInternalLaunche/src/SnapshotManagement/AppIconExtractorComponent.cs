/*
 * Supplies application icons to the profiler shell by overriding the base extractor and delegating
 * each path to the AppIconExtractor utility.
 */
using JetBrains.Profiler.ProfilingSessions.ShellComponents.Sessions;
using JetBrains.Util;
using System.Windows.Media;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Profiler.InternalLauncher.Util;

namespace JetBrains.Profiler.InternalLauncher.SnapshotManagement;

[ShellComponent(Instantiation.DemandAnyThread)]
public class AppIconExtractorComponent : BaseAppIconExtractorComponent
{
  public override ImageSource GetAppIcon(FileSystemPath path)
  {
    // The utility's result passes through unchanged, since this override adds no caching or path
    // validation of its own.
    return AppIconExtractor.GetAppIcon(path);
  }
}

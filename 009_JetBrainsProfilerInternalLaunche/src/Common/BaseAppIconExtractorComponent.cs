using System.Windows.Media;
using JetBrains.Util;

namespace JetBrains.Profiler.ProfilingSessions.ShellComponents.Sessions
{
  /// <summary>
  /// The icon of a program to show beside its session, or null.
  /// </summary>
  public abstract class BaseAppIconExtractorComponent
  {
    public abstract ImageSource GetAppIcon(FileSystemPath path);
  }
}

using System.Windows;
using JetBrains.Application.Environment.Components;
using JetBrains.Application.Threading;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Lifetimes;
using JetBrains.Standalone.Shell.StdApplicationUI.Docking;
using JetBrains.Standalone.Shell.Wpf;
using JetBrains.Util;

namespace JetBrains.Common.UI.Shell.Standalone.TabLayout
{
  public enum LayoutMode
  {
    Empty,
    Normal,
    Error
  }

  /// <summary>
  /// The window layout follows the mode: the empty layout, the snapshot's layout, or the layout of
  /// an invalid snapshot.
  /// </summary>
  public abstract class SnapshotBasedLayoutSettingsManager : ILayoutSettingsManager
  {
    protected SnapshotBasedLayoutSettingsManager(Lifetime lifetime, ProductSettingsLocation settingsLocation,
      IDataProvider<Pair<LayoutMode, string>> layoutMode, IThreading threading)
    {
      CurrentLayout = layoutMode.Transform(mode => LayoutOf(mode.First));
    }

    /// <summary>
    /// The layout of the current mode.
    /// </summary>
    public IDataProvider<string> CurrentLayout { get; }

    public abstract string GetLayout(LayoutFileFormat fileFormat = default(LayoutFileFormat));

    protected abstract string GetEmptyLayout(LayoutFileFormat fileFormat);

    protected abstract string InvalidSnapshotLayout { get; }

    public virtual WindowState DefaultWindowState => WindowState.Normal;

    private string LayoutOf(LayoutMode mode) =>
      mode == LayoutMode.Empty ? GetEmptyLayout(default(LayoutFileFormat)) : mode == LayoutMode.Error ? InvalidSnapshotLayout : GetLayout();
  }
}

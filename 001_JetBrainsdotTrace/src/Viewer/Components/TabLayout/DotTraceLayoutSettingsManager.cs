/*
 * Supplies the viewer's window layout texts to the snapshot-based layout manager, all taken from
 * DotTraceResources. There is one layout while a snapshot is open, one for the empty state and one
 * for an invalid snapshot. The main window is maximized by default. The layout mode the base class
 * receives is TabLayoutModeSelector.CurrentLayoutMode, passed in through the constructor.
 */
namespace JetBrains.dotTrace.Viewer.Components.TabLayout
{
    using System.Windows;

    using JetBrains.Application;
    using JetBrains.Application.Components;
    using JetBrains.Application.Environment.Components;
    using JetBrains.Application.Threading;
    using JetBrains.Common.UI.Shell.Standalone.TabLayout;
    using JetBrains.dotTrace.resources;
    using JetBrains.Lifetimes;
    using JetBrains.Standalone.Shell.StdApplicationUI.Docking;

    [ShellComponent]
    public class DotTraceLayoutSettingsManager : SnapshotBasedLayoutSettingsManager
    {
        public DotTraceLayoutSettingsManager(Lifetime lifetime,
                                             ProductSettingsLocation settingsLocation,
                                             TabLayoutModeSelector modeSelector,
                                             IThreading threading)
        : base(lifetime, settingsLocation, modeSelector.CurrentLayoutMode, threading)
        {
        }

        /// <summary>
        /// The fileFormat argument is ignored, so the same stored layout text is returned whatever
        /// format is requested.
        /// </summary>
        public override string GetLayout(LayoutFileFormat fileFormat = default(LayoutFileFormat))
        {
            return DotTraceResources.SnapshotOpened;
        }

        protected override string GetEmptyLayout(LayoutFileFormat fileFormat)
        {
            return DotTraceResources.Empty;
        }

        protected override string InvalidSnapshotLayout => DotTraceResources.InvalidSnapshot;

        public override WindowState DefaultWindowState
        {
            get { return WindowState.Maximized; }
        }
    }
}

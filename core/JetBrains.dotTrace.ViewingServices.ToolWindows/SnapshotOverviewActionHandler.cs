/*
 * Adds an action whose Update reports true only while the data context holds a snapshot. Executing
 * it shows a message box with the profiled program's command line, working directory, profiling
 * type, process id, start time, run time and exit code, captioned with the snapshot's presentable
 * name.
 */
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.Util;

namespace JetBrains.dotTrace.ViewingServices.ToolWindows
{
  /// <summary>
  /// The window that describes the snapshot: the program profiled, how, when and how it ended.
  /// </summary>
  [Action("Snapshot &Overview")]
  public class SnapshotOverviewActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) =>
      context.GetData(DataConstants.Snapshot) != null;

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      var snapshot = context.GetData(DataConstants.Snapshot);
      var info = snapshot.Info;
      // The :G format writes StartTime as the current culture's short date followed by its long
      // time.
      MessageBox.ShowInfo($"{info.FileName} {info.Arguments}\nWorking directory: {info.WorkingDirectory}\nProfiling type: {info.ProfilingType}\n" +
        $"Process {info.ProcessId} started {info.StartTime:G}, ran {info.Duration}, exit code {info.ExitCode}", snapshot.PresentableName());
    }
  }
}

/*
 * Model of the controller window for one profiling session. The constructor registers a handler on
 * the given lifetime that raises RequestClose when the lifetime terminates. TryClose allows a
 * close only once that lifetime is no longer alive, so the window stays open while the session
 * runs. The model also exposes the program's file name and arguments and copies them to the
 * clipboard as one line.
 */
using System;
using JetBrains.Annotations;
using JetBrains.Common.UI.WPF;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.Profiler.InternalLauncher.UI;

namespace JetBrains.Profiler.InternalLauncher
{
  /// <summary>
  /// The controller window's model; it asks the window to close when the session ends and refuses
  /// any close before that.
  /// </summary>
  public class ControllerVM : IRequestCloseViewModel
  {
    [NotNull] private readonly Lifetime myLifetime;
    [NotNull] private readonly InternalLauncherControllerParams myParameters;
    [NotNull] private readonly IInputService myInputService;

    public ControllerVM([NotNull] Lifetime profilingLifetime, [NotNull] InternalLauncherControllerParams parameters,
      [NotNull] IProperty<bool> alwaysOnTop, [NotNull] IProperty<bool> isDetailsPanelExpanded, [NotNull] IInputService inputService)
    {
      myLifetime = profilingLifetime;
      myParameters = parameters;
      myInputService = inputService;
      AlwaysOnTop = alwaysOnTop;
      IsDetailsPanelExpanded = isDetailsPanelExpanded;
      profilingLifetime.OnTermination(() => RequestClose?.Invoke(this, EventArgs.Empty));
    }

    public string FileName => myParameters.FileName;
    public string Arguments => myParameters.Arguments;
    public IProperty<bool> AlwaysOnTop { get; }
    public IProperty<bool> IsDetailsPanelExpanded { get; }

    public event EventHandler RequestClose;

    /// <summary>
    /// While the lifetime is alive this returns false, which refuses the close.
    /// </summary>
    public bool TryClose() => !myLifetime.IsAlive;

    /// <summary>
    /// File name and arguments are joined with a space and the end is trimmed, so empty arguments
    /// leave no trailing space. For example, "app.exe" with "" gives "app.exe".
    /// </summary>
    public void CopyCurrentProcessInfoIntoClipboard() =>
      myInputService.SetClipboardText($"{myParameters.FileName} {myParameters.Arguments}".TrimEnd(), true);
  }
}

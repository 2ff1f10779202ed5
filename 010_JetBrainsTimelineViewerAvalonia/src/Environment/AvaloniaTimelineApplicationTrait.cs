/*
 * Holds two environment components. One is an application trait that names the main menu and
 * toolbar actions. The other is a logging initializer that sets up logging from the product
 * command line at verbose level when the environment creates it.
 */
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Environment;
using JetBrains.Application.Hosting;
using JetBrains.Application.Shell;
using JetBrains.Diagnostics;
using JetBrains.TimelineViewer.Avalonia.Environment.Actions;
using JetBrains.UI.RichText;

namespace JetBrains.TimelineViewer.Avalonia.Environment
{
  [EnvironmentComponent]
  public class AvaloniaTimelineApplicationTrait : IStandaloneApplicationTrait
  {
    public string MainMenuActionID => nameof(TimelineAvaloniaEnvironmentMainMenuAction);
    public string MainToolbarActionID => nameof(TimelineAvaloniaEnvironmentToolbarAction);

    public RichText CommandLineHelpText => null;

    /// <summary>
    /// default is the enum's zero value, so no single-instance flags are set.
    /// </summary>
    public SingleInstanceStandaloneProductBehaviorFlags SingleInstanceBehavior => default;
  }

  [EnvironmentComponent]
  public class TimelineLoggingInitializer : ApplyCommandLineKeysToLogger
  {
    public TimelineLoggingInitializer(IProductCommandLine commandLine)
      : base(null)
    {
      // Logging is set up in the constructor; the base class receives null.
      Common.Util.Logging.LoggingInitializer.Initialize(commandLine, LoggingLevel.VERBOSE, false, null, null);
    }
  }
}

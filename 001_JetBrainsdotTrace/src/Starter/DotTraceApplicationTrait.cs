/*
 * Environment component describing the standalone application: its command-line help text, its
 * single-instance behavior, and the IDs of the action groups used as main menu and toolbar.
 */
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.Environment;
using JetBrains.Application.Shell;
using JetBrains.UI.RichText;

namespace JetBrains.dotTrace.Starter
{
  [EnvironmentComponent]
  public class DotTraceApplicationTrait : IStandaloneApplicationTrait
  {
    public RichText CommandLineHelpText
    {
      get
      {
        // The string converts to RichText and names dotTrace.UI.exe with one snapshot path.
        return
          "Usage:\ndotTrace.UI.exe <snapshot.dtp>\n\n";
      }
    }

    public SingleInstanceStandaloneProductBehaviorFlags SingleInstanceBehavior
    {
      get
      {
        // No single-instance flags are set.
        return SingleInstanceStandaloneProductBehaviorFlags.None;
      }
    }

    public string MainMenuActionID
    {
      get
      {
        // Equals the class name of the empty DotTraceMainMenuGroup action.
        return "DotTraceMainMenuGroup";
      }
    }

    public string MainToolbarActionID
    {
      get
      {
        return "DotTraceMainToolbarGroup";
      }
    }
  }
}

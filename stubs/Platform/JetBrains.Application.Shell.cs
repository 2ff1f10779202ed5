// Stand-in for the maker's standalone-application description.
using JetBrains.UI.RichText;

namespace JetBrains.Application.Shell
{
  /// <summary>
  /// What a standalone application tells its shell: the action groups of its main menu and
  /// toolbar, its command-line help and how its instances behave.
  /// </summary>
  public interface IStandaloneApplicationTrait
  {
    string MainMenuActionID { get; }
    string MainToolbarActionID { get; }
    RichText CommandLineHelpText { get; }
    SingleInstanceStandaloneProductBehaviorFlags SingleInstanceBehavior { get; }
  }

  [System.Flags]
  public enum SingleInstanceStandaloneProductBehaviorFlags
  {
    None = 0,
    DontActivateExistingInstances = 1
  }
}

/*
 * Supplies fixed English captions for the system-module folding options page.
 */
namespace JetBrains.Common.SystemModulesOptionsManager.Resources
{
  public static class Strings
  {
    public static string SystemModules_Options_PageTitle => "Call Tree folding";

    public static string SystemModules_Options_FoldSystemModules => "Fold calls into system modules";
  }
}

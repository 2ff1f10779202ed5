/*
 * Menu texts for the snapshot actions; the ampersand marks the letter of the access key.
 */
namespace JetBrains.Profiler.Resources
{
  public static class UITexts
  {
    public static string Profiler_CloseSnapshot_ActionText => "&Close Snapshot";
    public static string Profiler_SaveSnapshot_ActionText => "&Save Snapshot As...";
  }
}

/*
 * Holds user-facing text; one string asks whether to keep a temporary snapshot.
 */
namespace JetBrains.DotTrace.DataStructures.Resources
{
  public static class UIResources
  {
    public static string SaveSnapshot_Question => "The snapshot is temporary and will be deleted. Do you want to save it?";
  }
}

namespace JetBrains.dotTrace.SnapShotViews.Model.TreeStructures
{
  /// <summary>
  /// Builds a view's tree from each call to its callees.
  /// </summary>
  public class CalleeTreeStructureProvider
  {
  }
}

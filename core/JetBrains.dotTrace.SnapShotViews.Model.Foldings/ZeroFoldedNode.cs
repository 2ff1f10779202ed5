namespace JetBrains.dotTrace.SnapShotViews.Model.Foldings
{
  /// <summary>
  /// The node that stands for the hidden calls that take no time.
  /// </summary>
  public class ZeroFoldedNode
  {
  }
}

/*
 * Declares four data-context keys, each typed as a tree node walker and named after its field,
 * through which a view can hand its walkers to actions that read the data context.
 */
using JetBrains.Application.DataContext;
using JetBrains.dotTrace.TreeModelApi;

namespace JetBrains.dotTrace.SnapShotViews.Model
{
  /// <summary>
  /// The walkers of the focused view that navigation steps with.
  /// </summary>
  public static class DataConstants
  {
    public static readonly DataConstant<ITreeNodeWalker> UnfilteredNodeWalker = new DataConstant<ITreeNodeWalker>("UnfilteredNodeWalker");
    public static readonly DataConstant<ITreeNodeWalker> InterestedNodeWalker = new DataConstant<ITreeNodeWalker>("InterestedNodeWalker");
    public static readonly DataConstant<ITreeNodeWalker> SiblingWalker = new DataConstant<ITreeNodeWalker>("SiblingWalker");
    public static readonly DataConstant<ITreeNodeWalker> SubtreeRootWalker = new DataConstant<ITreeNodeWalker>("SubtreeRootWalker");
  }
}

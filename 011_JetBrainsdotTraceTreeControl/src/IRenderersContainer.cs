/*
 * Lets callers add, remove and query the renderers that draw node backgrounds and outer node
 * decorations.
 */
namespace JetBrains.dotTrace.TreeControl
{
  public interface IRenderersContainer
  {
    void RemoveBackgroundRenderer(ITreeControlNodeRenderer renderer);
    void AddTopBackgroundRenderer(ITreeControlNodeRenderer renderer);
    void AddTopOuterNodeRenderer(ITreeControlNodeRenderer renderer);
    bool HasTopBackRenderer(ITreeControlNodeRenderer renderer);
  }
}

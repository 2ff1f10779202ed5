// Stand-in for the maker's update checks; the update server is outside this machine, so nothing is
// ever fetched.
namespace JetBrains.Application.Updates
{
  public sealed class ProductDetails
  {
    public static readonly ProductDetails DotTraceTimelineViewer = new ProductDetails();
    public static readonly ProductDetails DotTracePerformanceViewer = new ProductDetails();
  }

  /// <summary>
  /// A standalone application that checks no updates.
  /// </summary>
  public class EmptyUpdatesDescriptor
  {
  }

  /// <summary>
  /// Names the product whose updates a standalone application checks.
  /// </summary>
  public class StandaloneUpdatesDescriptor
  {
    public StandaloneUpdatesDescriptor(ProductDetails product)
    {
    }
  }
}

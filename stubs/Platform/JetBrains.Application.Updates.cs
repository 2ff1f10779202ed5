// Stand-in for the maker's update checks; the update server is outside this machine, so nothing is
// ever fetched.
namespace JetBrains.Application.Updates
{
  public sealed class ProductDetails
  {
    public static readonly ProductDetails DotTraceTimelineViewer = new ProductDetails("dotTraceTimelineViewer");
    public static readonly ProductDetails DotTracePerformanceViewer = new ProductDetails("dotTracePerformanceViewer");

    private ProductDetails(string id) { Id = id; }

    public string Id { get; }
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
    public StandaloneUpdatesDescriptor(ProductDetails product) { Product = product; }

    public ProductDetails Product { get; }
  }
}

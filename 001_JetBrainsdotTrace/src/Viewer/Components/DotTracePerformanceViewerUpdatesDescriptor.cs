/*
 * Registers update checking for the standalone viewer by passing the performance viewer's product
 * details to the base descriptor.
 */
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.Updates;

namespace JetBrains.dotTrace.Viewer.Components
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class DotTracePerformanceViewerUpdatesDescriptor : StandaloneUpdatesDescriptor
  {
    public DotTracePerformanceViewerUpdatesDescriptor() : base(ProductDetails.DotTracePerformanceViewer)
    {
    }

  }
}

/*
 * Update descriptor for the timeline viewer, passing its product details to the standalone base
 * class and adding nothing else.
 */
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.Updates;

namespace JetBrains.TimelineViewer.Avalonia.Components
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class DotTraceTimelineViewerUpdatesDescriptor : StandaloneUpdatesDescriptor
  {
    public DotTraceTimelineViewerUpdatesDescriptor() : base(ProductDetails.DotTraceTimelineViewer)
    {
    }
  }
}

using System;
using JetBrains.DataFlow;
using JetBrains.DotTrace.Features;
using JetBrains.Lifetimes;

namespace JetBrains.Timeline.Standalone.Product.ViewModel
{
  /// <summary>
  /// Shows a snapshot as the viewer's document.
  /// </summary>
  public interface ITimelineDocumentManager
  {
    void ShowContent(Func<Lifetime, SnapshotBoundContent> getContent, IProperty<string> documentTitle, IProperty<string> documentPath);
  }
}

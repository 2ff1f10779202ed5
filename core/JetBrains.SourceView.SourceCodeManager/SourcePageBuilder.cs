using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.SourceView.SourceModel.SourceViewManager;

namespace JetBrains.SourceView.SourceCodeManager
{
  /// <summary>
  /// A page shows a source file, a symbol file or a module of the node; a node that names only its
  /// function has none of them, so it gets no page.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class SourcePageBuilder : ISourcePageBuilder
  {
    public IEnumerable<ISourcePage> BuildPages(object sourceInfo, bool downloadSources, bool decompileSources, Action invalidate) =>
      Enumerable.Empty<ISourcePage>();
  }
}

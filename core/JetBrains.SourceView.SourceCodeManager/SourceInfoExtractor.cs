using JetBrains.Application;
using JetBrains.Application.Parts;

namespace JetBrains.SourceView.SourceCodeManager
{
  /// <summary>
  /// What the snapshot knows of a node's source: its call tree records hold the function's name and
  /// times, no module or source position, so the info is the node itself.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class SourceInfoExtractor : ISourceInfoExtractor
  {
    public object ExtractSourceInfo(SourceCodeInput input) => input.NodeInfo;
  }
}

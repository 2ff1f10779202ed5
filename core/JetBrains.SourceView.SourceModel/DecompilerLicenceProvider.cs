using JetBrains.Application;
using JetBrains.Application.Parts;

namespace JetBrains.SourceView.SourceModel
{
  /// <summary>
  /// No decompiler comes with the viewer, so there is no licence of it to show.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class DecompilerLicenceProvider : IShowDecompilerLicenceProvider
  {
    public void ShowLicence()
    {
    }
  }
}

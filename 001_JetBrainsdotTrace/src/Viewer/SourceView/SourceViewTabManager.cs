/*
 * Builds the source view's tabs on the shared tab manager and changes only the source control each
 * page gets: a text-box-based one.
 */
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.UI.Components.Fonts;
using JetBrains.Lifetimes;
using JetBrains.SourceView.SourceServices.Interface.TextEditor;
using JetBrains.SourceView.ViewModels;
using JetBrains.SourceView.ViewModels.ShellComponents;

namespace JetBrains.dotTrace.Viewer.SourceView
{
  /// <summary>
  /// The source view window's tabs; a source page shows its file in a text control.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class SourceViewTabManager : SourceViewTabManagerBase
  {
    public SourceViewTabManager(Lifetime lifetime, ISourceService sourceService, ISourcePageUiActions uiActions, IFontsManager fontsManager,
      OpenInVisualStudioComponent openInVisualStudioComponent)
      : base(lifetime, sourceService, uiActions, fontsManager, openInVisualStudioComponent)
    {
    }

    /// <summary>
    /// Each call makes a new control bound to the given lifetime, which reads through the base
    /// class's source service.
    /// </summary>
    protected override ISourceViewerControl CreateSourceViewControl(Lifetime lifetime) => new SourceViewerControl(lifetime, mySourceService);
  }
}

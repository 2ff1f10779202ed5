// Stand-in for the maker's standalone shell: the document tabs a product hands to it. These types
// need no UI framework; the shell's windows are in stubs/AvaloniaShell.
using System.Collections.Generic;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionSystem.ActionBar;
using JetBrains.DataFlow;

namespace JetBrains.Standalone.Shell.Avalonia.Layout
{
  /// <summary>
  /// A document's tab.
  /// </summary>
  public interface IDocumentHeader
  {
    IProperty<string> Title { get; }
    IProperty<JetBrains.Util.FileSystemPath> Path { get; }
    IProperty<bool> IsSelected { get; }
    void Select();
    void Close();
  }

  /// <summary>
  /// The tabs of the documents, the selected one, and the commands on them.
  /// </summary>
  public interface IDocumentSelector
  {
    IProperty<IActionMenu> MainMenu { get; }
    IReadOnlyList<IDocumentHeader> Documents { get; }
    IProperty<IDocumentHeader> SelectedDocument { get; }
    void Clone(IDocumentHeader document);
    void AddNew();
    void Close(IDocumentHeader document);
    void CloseAllExcept(IDocumentHeader document);
    void CloseAllToTheRight(IDocumentHeader document);
    void CloseAllToTheLeft(IDocumentHeader document);
  }

  public static class DocumentSelectorConstants
  {
    public static readonly DataConstant<IDocumentSelector> DocumentSelector = new DataConstant<IDocumentSelector>("DocumentSelector");
    public static readonly DataConstant<IDocumentHeader> DocumentHeader = new DataConstant<IDocumentHeader>("DocumentHeader");
  }
}

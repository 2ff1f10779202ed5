// Stand-in for the maker's Avalonia shell: the strip of document tabs with their commands.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;
using JetBrains.Application.UI.Commands;
using JetBrains.Application.UI.Icons.Shell;
using JetBrains.Lifetimes;
using JetBrains.UI.Avalonia.Icons.SystemIcons;

namespace JetBrains.Standalone.Shell.Avalonia.Layout.DocumentHosting
{
  /// <summary>
  /// One button a tab: a click selects it; its context menu clones, adds, closes, renames and
  /// moves tabs through the selector.
  /// </summary>
  public sealed class DocumentTabStrip : StackPanel
  {
    public const string IconProvidersKey = "ShellFileIconProviders";
    private readonly IDocumentSelector mySelector;

    public DocumentTabStrip(IDocumentSelector selector)
    {
      mySelector = selector;
      Orientation = Orientation.Horizontal;
      if (selector.Documents is INotifyCollectionChanged changes) changes.CollectionChanged += (_, __) => Refresh();
      selector.SelectedDocument.Change.Advise(Lifetime.Eternal, _ => Refresh());
      AttachedToVisualTree += (_, __) => Refresh();
    }

    private void Refresh()
    {
      Children.Clear();
      var providers = this.TryFindResource(IconProvidersKey, out var found) ? (IEnumerable<ICustomShellFileIconProvider>) found : null;
      foreach (var document in mySelector.Documents.ToList())
      {
        var header = new StackPanel {Orientation = Orientation.Horizontal, Spacing = 4};
        var extension = System.IO.Path.GetExtension(document.Path.Value?.FullPath ?? "");
        var icon = providers == null ? null : ShellFileIcons.TryGetIcon(providers, extension);
        if (icon != null) header.Children.Add(new Image {Source = icon, Width = 16, Height = 16});
        header.Children.Add(new TextBlock {Text = document.Title.Value, FontWeight = document.IsSelected.Value ? FontWeight.Bold : FontWeight.Normal});
        var tab = new Button {Content = header, Command = new DelegateCommand(document.Select)};
        tab.ContextMenu = new ContextMenu
        {
          ItemsSource = new[]
          {
            Item("Clone", () => mySelector.Clone(document)),
            Item("New", mySelector.AddNew),
            Item("Close", () => mySelector.Close(document)),
            Item("Close All But This", () => mySelector.CloseAllExcept(document)),
            Item("Close Tabs to the Left", () => mySelector.CloseAllToTheLeft(document)),
            Item("Close Tabs to the Right", () => mySelector.CloseAllToTheRight(document)),
            Item("Rename…", () => Rename(document)),
            Item("Move Left", () => Move(document, -1)),
            Item("Move Right", () => Move(document, 1))
          }
        };
        Children.Add(tab);
      }
    }

    private static MenuItem Item(string header, System.Action action) => new MenuItem {Header = header, Command = new DelegateCommand(action)};

    private void Rename(IDocumentHeader document)
    {
      var box = new TextBox {Text = document.Title.Value};
      var ok = new Button {Content = "OK"};
      var window = new Window {Title = "Rename", Width = 320, SizeToContent = SizeToContent.Height, Content = new StackPanel {Margin = new global::Avalonia.Thickness(12), Spacing = 8, Children = {box, ok}}};
      ok.Click += (_, __) =>
      {
        document.Title.Value = box.Text;
        window.Close();
        Refresh();
      };
      window.Show();
    }

    /// <summary>
    /// Moves the tab in the selector's list of documents, which tells the selector of the move.
    /// </summary>
    private void Move(IDocumentHeader document, int offset)
    {
      var index = ((IList) mySelector.Documents).IndexOf(document);
      if (index + offset < 0 || index + offset >= mySelector.Documents.Count) return;
      mySelector.Documents.GetType().GetMethod("Move")?.Invoke(mySelector.Documents, new object[] {index, index + offset});
    }
  }
}

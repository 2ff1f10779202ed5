/*
 * Builds the viewer's Avalonia views in code: each data template maps a view model type to a
 * control tree, so any content control showing that view model renders it. The main wrapper stacks
 * a migration warning, document tabs and a filter-history line above its content. The snapshot
 * dock binds to its current view, and snapshot content shows a summary above a monospace list of
 * rows.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using JetBrains.DotTrace.ViewModel._New.Other;
using JetBrains.Standalone.Shell.Avalonia.Layout.DocumentHosting;
using JetBrains.Timeline.Standalone.Avalonia.Components;
using JetBrains.Timeline.Standalone.Product.Components;
using JetBrains.Timeline.Standalone.Product.ViewModel;

namespace JetBrains.Timeline.Standalone.AvaloniaApp
{
  /// <summary>
  /// The viewer's resources: the views of its view models.
  /// </summary>
  public class App : global::Avalonia.Application
  {
    public App()
    {
      DataTemplates.Add(new FuncDataTemplate<MainContentWrapperVm>((vm, _) =>
      {
        var panel = new DockPanel();
        // The warning may be null, and the ?. then leaves the bar's text null.
        Top(panel, Bar(vm.MigrationWarning, "IsVisible.Value", vm.MigrationWarning?.Text));
        Top(panel, new DocumentTabStrip(vm.Documents));
        // Binds to the wrapper itself, so both paths run through UndoRedo; the text comes from the
        // filter count, so 3 filters gives "Filter history: 3".
        Top(panel, Bar(vm, "UndoRedo.IsVisible.Value", null, "UndoRedo.Filters.Value.Count", "Filter history: {0}"));
        panel.Children.Add(new ContentControl {Content = vm.Content});
        return panel;
      }));
      // Bound rather than read once, so the shown view follows changes to View.Value.
      DataTemplates.Add(new FuncDataTemplate<ActiveSnapshotDock>((_, __) =>
        new ContentControl {[!ContentControl.ContentProperty] = new Binding("View.Value")}));
      DataTemplates.Add(new FuncDataTemplate<SnapshotContentVm>((vm, _) =>
      {
        var panel = new DockPanel();
        Top(panel, new TextBlock {Text = vm.Summary, Margin = new global::Avalonia.Thickness(8)});
        panel.Children.Add(new ListBox
        {
          ItemsSource = vm.Rows,
          ItemTemplate = new FuncDataTemplate<SnapshotRowVm>((row, __) => new TextBlock {Text = row?.Text, FontFamily = FontFamily.Parse("monospace")})
        });
        return panel;
      }));
    }

    /// <summary>
    /// Docks each control to the top in the order added, so earlier calls sit higher and the last
    /// child added without a dock fills the rest.
    /// </summary>
    private static void Top(DockPanel panel, Control control)
    {
      DockPanel.SetDock(control, Dock.Top);
      panel.Children.Add(control);
    }

    /// <summary>
    /// A line of text shown while the bound flag is set.
    /// </summary>
    private static Control Bar(object source, string visiblePath, string text, string countPath = null, string format = null)
    {
      // Starts hidden, so the line stays out of the layout until the binding reports the flag.
      var line = new TextBlock {Text = text, Margin = new global::Avalonia.Thickness(8, 4), DataContext = source, IsVisible = false};
      // FallbackValue false keeps the line hidden whenever the path cannot be resolved.
      line[!Visual.IsVisibleProperty] = new Binding(visiblePath) {FallbackValue = false};
      // When a count path is given, the bound count replaces the fixed text and is formatted
      // through the format string.
      if (countPath != null) line[!TextBlock.TextProperty] = new Binding(countPath) {StringFormat = format};
      return line;
    }
  }
}

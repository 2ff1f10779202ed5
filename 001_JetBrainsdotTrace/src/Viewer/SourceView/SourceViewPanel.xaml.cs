using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using JetBrains.Application.UI.Controls.TabStripView;
using JetBrains.SourceView.ViewModels.ViewModel.Interface;

namespace JetBrains.dotTrace.Viewer.SourceView
{
  /// <summary>
  /// The source view window's view: why the focused call has no source, or its pages as tabs.
  /// </summary>
  public partial class SourceViewPanel
  {
    public SourceViewPanel()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The host takes the selected source page's text control; its child cannot be bound.
    /// </summary>
    private void OnSourcePage(object sender, DependencyPropertyChangedEventArgs e) =>
      ((WindowsFormsHost) sender).Child = ((e.NewValue as TabStripItem)?.Content as ISourcePageViewModel)?.SourceView.Control as System.Windows.Forms.Control;
  }

  /// <summary>
  /// A source page shows its text control, any other page its title and text.
  /// </summary>
  public sealed class SourceViewPageTemplates : DataTemplateSelector
  {
    public override DataTemplate SelectTemplate(object item, DependencyObject container) =>
      (DataTemplate) ((FrameworkElement) container).FindResource((item as TabStripItem)?.Content is ISourcePageViewModel ? "SourcePage" : "TextPage");
  }
}

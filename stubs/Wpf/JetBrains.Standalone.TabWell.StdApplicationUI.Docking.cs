// Stand-in for the maker's docking manager of the standalone shell: document windows as tabs, the
// active one in a property, each tab in a frame that tells when it closes.
using System.Windows.Controls;
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.UI.WindowManagement;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;

namespace JetBrains.Standalone.TabWell.StdApplicationUI.Docking
{
  /// <summary>
  /// Loads only in a WPF-hosted UI.
  /// </summary>
  [ZoneMarker]
  public sealed class ZoneMarker : IRequire<IWpfUIEnvZone>
  {
  }

  public interface IDockingManager
  {
    IProperty<IFramedWindow> ActiveWindow { get; }

    FramedDocumentWindow CreateDocumentWindow(Lifetime lifetime, string title, string fileName);
  }

  public sealed class WindowFrame
  {
    public Signal<WindowFrame> Closed { get; } = new Signal<WindowFrame>();
  }

  /// <summary>
  /// A document tab: its header shows the title, its body the content.
  /// </summary>
  public sealed class FramedDocumentWindow : IFramedWindow
  {
    public FramedDocumentWindow(string title, string fileName)
    {
      Tab = new TabItem { Header = title };
      FileName = fileName;
    }

    public TabItem Tab { get; }

    public WindowFrame Frame { get; } = new WindowFrame();

    public string Title { get => (string) Tab.Header; set => Tab.Header = value; }

    public string FileName { get; set; }

    public object Content { get => Tab.Content; set => Tab.Content = value; }
  }

  /// <summary>
  /// Keeps the document tabs in one tab control; closing a tab's lifetime removes it and closes its
  /// frame.
  /// </summary>
  [ShellComponent]
  public sealed class DockingManager : IDockingManager
  {
    public TabControl Tabs { get; } = new TabControl();

    public IProperty<IFramedWindow> ActiveWindow { get; } = new Property<IFramedWindow>(Lifetime.Eternal, "ActiveWindow");

    public DockingManager()
    {
      Tabs.SelectionChanged += (sender, args) =>
        ActiveWindow.SetValue((Tabs.SelectedItem as TabItem)?.Tag as IFramedWindow);
    }

    public FramedDocumentWindow CreateDocumentWindow(Lifetime lifetime, string title, string fileName)
    {
      var window = new FramedDocumentWindow(title, fileName);
      window.Tab.Tag = window;
      Tabs.Items.Add(window.Tab);
      lifetime.OnTermination(() =>
      {
        Tabs.Items.Remove(window.Tab);
        window.Frame.Closed.Fire(window.Frame);
      });
      return window;
    }
  }
}

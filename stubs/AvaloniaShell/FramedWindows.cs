// Stand-in for the maker's window management of the standalone shell: the framed document window
// and the provider of the active one. The framed window names WPF's ImageSource, which WPF alone
// holds and which does not run under Mono, so a bare stand-in type of that name is given here.
using System;
using JetBrains.Common.Util.DataPipes;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.Util;

namespace System.Windows.Media
{
  /// <summary>
  /// Stand-in for WPF's image source type.
  /// </summary>
  public abstract class ImageSource
  {
  }
}

namespace JetBrains.Application.UI.WindowManagement.Serialization
{
  /// <summary>
  /// Where a window stands on the screen.
  /// </summary>
  public sealed class WindowFrame
  {
  }
}

namespace JetBrains.Application.UI.WindowManagement
{
  using JetBrains.Application.UI.WindowManagement.Serialization;

  /// <summary>
  /// A window of the shell that holds one document.
  /// </summary>
  public interface IFramedWindow : IUserDataHolder
  {
    IProperty<System.Windows.Media.ImageSource> ImageSource { get; }
    Lifetime Lifetime { get; }
    string Title { get; set; }
    WindowFrame Frame { get; }
    object Content { get; set; }
    object TabToolTip { get; set; }
    bool? CanClose { get; set; }
    void Activate(bool focus);
    void RegisterClosingHandler(Lifetime lifetime, Func<bool> closingHandler);
    void Close();
  }
}

namespace JetBrains.Application.UI.Tabs
{
  using JetBrains.Application.UI.WindowManagement;

  /// <summary>
  /// The document window that is active now.
  /// </summary>
  public interface IActiveDocumentWindowProvider
  {
    IDataProvider<IFramedWindow> ActiveDocumentWindow { get; }
    IFramedWindow LastActiveDocumentWindow { get; }
  }
}

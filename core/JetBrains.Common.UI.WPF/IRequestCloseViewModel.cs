using System;

namespace JetBrains.Common.UI.WPF
{
  /// <summary>
  /// A view model that asks its window to close, and may refuse a close that starts elsewhere.
  /// </summary>
  public interface IRequestCloseViewModel
  {
    event EventHandler RequestClose;
    bool TryClose();
  }
}

/*
 * Holds the reason text shown for a tree node that has no source to display. SetErrorType maps the
 * node type to one of five fixed messages and raises PropertyChanged for Reason. Until
 * SetErrorType is called, Reason is null.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using JetBrains.Common.Util;
using JetBrains.SourceView.SourceModel;
using JetBrains.Util;
using JetBrains.SourceView.ViewModels.ViewModel.Interface;

namespace JetBrains.SourceView.ViewModels.ViewModel
{
  public class SourcelessNodeViewModel : ISourcelessNodeViewModel, INotifyPropertyChanged
  {
    private string myReason;

    private const string TopLevelError_NoCodeMessage =
      "No source code available";

    private const string TopLevelError_ThreadNodeMessage =
      "Source code is not available for a thread node";

    private const string TopLevelError_UnmanagedMessage =
      "Source code is not available for an unmanaged function";

    private const string TopLevelError_NodeIsGeterogeniousMessage =
      "Source code cannot be shown for a node which consists of several different methods";

    private const string TopLevelError_NoModuleMessage =
      "Source code is not available for a function from an undefined assembly";

    /// <summary>
    /// Any other node type throws ArgumentOutOfRangeException, keeping the previous reason and
    /// sending no notification.
    /// </summary>
    public void SetErrorType(TreeNodeType errorType)
    {
      switch (errorType)
      {
        case TreeNodeType.NoCode:
          myReason = TopLevelError_NoCodeMessage;
          break;
        case TreeNodeType.Thread:
          myReason = TopLevelError_ThreadNodeMessage;
          break;
        case TreeNodeType.Unamanged:
          myReason = TopLevelError_UnmanagedMessage;
          break;
        case TreeNodeType.NodeIsHeterogenious:
          myReason = TopLevelError_NodeIsGeterogeniousMessage;
          break;
        case TreeNodeType.NoModule:
          myReason = TopLevelError_NoModuleMessage;
          break;
        default:
          throw new ArgumentOutOfRangeException("errorType");
      }

      // Raised on every successful call, even when the reason text is unchanged.
      PropertyChanged.Raise(this, () => Reason);
    }

    public string Reason
    {
      get { return myReason; }
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}

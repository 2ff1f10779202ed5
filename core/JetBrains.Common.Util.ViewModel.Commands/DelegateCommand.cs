using System;

namespace JetBrains.Common.Util.ViewModel.Commands
{
  /// <summary>
  /// The platform's delegate command under the view models' namespace.
  /// </summary>
  public class DelegateCommand : JetBrains.Application.UI.Commands.DelegateCommand
  {
    public DelegateCommand(Action execute, Func<bool> canExecute = null) : base(execute, canExecute)
    {
    }
  }
}

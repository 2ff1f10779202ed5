using System;
using System.Windows.Input;

namespace JetBrains.Common.Util.ViewModel.Commands
{
  /// <summary>
  /// A command that can always run and runs the given action.
  /// </summary>
  public class DelegateCommand : ICommand
  {
    private readonly Action myExecute;

    public DelegateCommand(Action execute)
    {
      myExecute = execute ?? throw new ArgumentNullException(nameof(execute));
    }

    public event EventHandler CanExecuteChanged;

    public bool CanExecute(object parameter) => true;

    public void Execute(object parameter) => myExecute();
  }
}

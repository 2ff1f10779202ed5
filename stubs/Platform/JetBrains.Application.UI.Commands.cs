// Stand-in for the maker's delegate command: an ICommand that runs an action while a condition holds.
using System;
using System.Windows.Input;

namespace JetBrains.Application.UI.Commands
{
  public class DelegateCommand : ICommand
  {
    private readonly Action myExecute;
    private readonly Func<bool> myCanExecute;

    public DelegateCommand(Action execute, Func<bool> canExecute = null)
    {
      myExecute = execute;
      myCanExecute = canExecute;
    }

    public bool CanExecute(object parameter) => myCanExecute == null || myCanExecute();

    public void Execute(object parameter)
    {
      if (CanExecute(parameter)) myExecute();
    }

    public event EventHandler CanExecuteChanged;
  }
}

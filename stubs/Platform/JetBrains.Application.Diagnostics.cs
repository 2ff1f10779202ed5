// Stand-in for the maker's diagnostics action that throws an exception to test error reporting.
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;

namespace JetBrains.Application.Diagnostics
{
  /// <summary>
  /// Throws, so the error reporting can be seen.
  /// </summary>
  [Action("Throw Exception")]
  public sealed class ThrowExceptionAction : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) => true;

    public void Execute(IDataContext context, DelegateExecute nextExecute) => throw new System.InvalidOperationException("Test exception");
  }
}

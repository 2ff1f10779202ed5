// Stand-in for the maker's help menu actions: licence entry (the licence server stand-in refuses
// every key), feedback and product page (both outside this machine).
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;

namespace JetBrains.UI.ActionSystem.Actions
{
  /// <summary>
  /// No licence is entered here: the licence server is outside this machine and its stand-in refuses.
  /// </summary>
  [Action("&License Information...")]
  public sealed class ShowEnterLicenseAction : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) => true;

    public void Execute(IDataContext context, DelegateExecute nextExecute) => JetBrains.Util.MessageBox.ShowInfo("No licence can be entered: the licence server refuses.");
  }

  /// <summary>
  /// The feedback server is outside this machine: nothing is sent.
  /// </summary>
  [Action("Submit &Feedback...")]
  public sealed class SubmitFeedbackOrReportBugAction : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) => false;

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
    }
  }

  /// <summary>
  /// The product's web page is outside this machine: nothing is opened.
  /// </summary>
  [Action("Product &Web Page")]
  public sealed class ProductPageAction : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) => false;

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
    }
  }
}

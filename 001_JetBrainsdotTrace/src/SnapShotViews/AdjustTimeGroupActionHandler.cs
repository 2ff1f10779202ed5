/*
 * Asks the user for an own-time percentage for the focused call's function and passes it, as a
 * fraction, to the snapshot's gain manager.
 */
using System.Globalization;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.dotTrace.SnapShotApi.Components;
using JetBrains.dotTrace.SnapShotViews.Performance.Actions.ClipboardActions;
using JetBrains.dotTrace.Viewer.Actions;
using JetBrains.Util;

namespace JetBrains.dotTrace.SnapShotViews.Performance.AdjustTime
{
  /// <summary>
  /// Changes the time of the selected call's function: its own time, in every call, becomes the
  /// percentage given, and the times of its callers follow.
  /// </summary>
  [Action("&Adjust Time")]
  public class AdjustTimeGroupActionHandler : IExecutableAction
  {
    /// <summary>
    /// The action is enabled only while a focused call can be found, so Execute always starts with
    /// a call to read.
    /// </summary>
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate) =>
      CopySignatureToClipboardActionHandler.FocusedCall(context) != null;

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      var call = CopySignatureToClipboardActionHandler.FocusedCall(context);
      var form = context.GetComponent<PromptWinFormHelper>().GetForm("Adjust Time", "Own time of " + call.Signature.FullName + ", %", "100", null);
      if (!form.ShowDialog()) return;
      // The invariant culture takes a dot as the decimal point, so "50.5" is accepted, while
      // "50,5" fails and shows the error.
      if (!double.TryParse(form.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var percent) || percent < 0)
      {
        MessageBox.ShowError("The time must be a percentage of zero or more.");
        return;
      }
      // The gain is a fraction of the own time: 100 gives 1 and 25 gives 0.25.
      call.Snapshot.ComponentContainer.GetComponent<GainManager>().SetGain(call.FunctionId, percent / 100);
    }
  }
}

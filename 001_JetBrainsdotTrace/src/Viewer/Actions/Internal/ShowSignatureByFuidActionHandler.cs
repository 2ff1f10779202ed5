/*
 * Internal action that asks for a numeric function ID and shows that function's signature from the
 * current performance snapshot. Update enables it whenever the data context holds a snapshot.
 * Execute prompts for the value, parses it, and shows either the signature or a parse error in a
 * message box.
 */
using System;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu;
using JetBrains.Common.Util.Metadata;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.UI.Controls.Dialogs;
using JetBrains.Util;

namespace JetBrains.dotTrace.Viewer.Actions.Internal
{
  // DO NOT merge two ActionAttribute on one line
  // Put each on its own line so that ReSharper does not merge them 
  [Action("Show Signature by FUID", Id = 2200)]
  [InternalAction]
  public class ShowSignatureByFuidActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate)
    {
      var snapshot = context.GetData(DataConstants.Snapshot);
      return snapshot != null;
    }

    public void Execute(IDataContext context, DelegateExecute nextExecute)
    {
      // The validator rejects only empty text, so input such as "abc" passes the dialog and is
      // caught by the parse below.
      PromptWinForm form = context.GetComponent<PromptWinFormHelper>().GetForm("Enter Fuid", "Fuid", string.Empty, s => s.Length == 0 ? "The string must not be empty." : null);
      // When the dialog is dismissed without confirming, nothing happens.
      if (form.ShowDialog())
      {
        uint fuidValue;
        // uint.TryParse accepts values from 0 to 4294967295: "42" parses, while "-1" or
        // "4294967296" fail and show the error.
        if (!uint.TryParse(form.Value, out fuidValue))
        {
          MessageBox.ShowError("Unable to parse Fuid from input string", null);
          return;
        }
        // The snapshot is read again from the context here, not kept from Update.
        PerformanceSnapshot snapshot = context.GetData(DataConstants.Snapshot);
        FunctionId fuid = FunctionId.Create(fuidValue);
        MessageBox.ShowInfo(snapshot.GetSignature(fuid).ToString(), null);
      }
    }
  }
}

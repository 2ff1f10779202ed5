/*
 * Finds a function by its call tree section offset and navigates to its paths in the current view.
 * Update enables the action while a snapshot is present. Execute prompts for "offset/section",
 * parses both parts and loads the function node at that position. When the view has a find
 * provider and a navigator, it asks the finder for the node's paths and navigates with that
 * finder.
 */
using System.Globalization;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.ActionsRevised.Menu;
using JetBrains.DotTrace.DalInterface.Performance.CallTree;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.dotTrace.SnapShotViews.Model;
using JetBrains.dotTrace.SnapShotViews.Performance;
using JetBrains.dotTrace.SnapShotViews.Performance.Find;
using JetBrains.dotTrace.Viewer.Actions.Internal;
using JetBrains.UI.Controls.Dialogs;
using JetBrains.Util;

namespace JetBrains.dotTrace.Viewer.Actions.Internal
{
  [ActionAttribute("Find Node By Offset", Id = 15832), Application.UI.ActionSystem.ActionsRevised.Menu.InternalActionAttribute]
  public class FindByNodeOffsetActionHandler : IExecutableAction
  {
    public bool Update(IDataContext context, Application.UI.Actions.ActionPresentation presentation, Application.UI.Actions.DelegateUpdate nextUpdate)
    {
      return context.GetData<PerformanceSnapshot>(SnapShotApi.Performance.DataConstants.Snapshot) != null;
    }

    public void Execute(IDataContext context, Application.UI.Actions.DelegateExecute nextExecute)
    {
      PromptWinForm form = context.GetComponent<PromptWinFormHelper>().GetForm("Find Function by Section Offset", "Offset/Section", string.Empty,
                                                                              s => s.Length <= 0 ? "The string must not be empty." : null);
      if (form.ShowDialog())
      {
        string[] parts = form.Value.Split('/');
        // Exactly one slash is required: "1A2F/3" passes, while "1A2F" or "1A2F/3/4" show an error
        // and stop.
        if (parts.Length != 2)
        {
          MessageBox.ShowError("Hey, guy, the proper format was described in the form!!!");
          return;
        }
        long offset;
        int section;
        // The offset is read as hexadecimal and the section as decimal, so "1A2F/3" yields offset
        // 6703 in section 3. HexNumber does not accept a "0x" prefix, so "0x1A2F" fails to parse.
        bool offsetParsed = long.TryParse(parts[0], NumberStyles.HexNumber, null, out offset);
        bool sectionParsed = int.TryParse(parts[1], out section);
        if (!offsetParsed || !sectionParsed)
        {
          MessageBox.ShowError("Parameters are not parseable");
          return;
        }

        PerformanceSnapshot snapshot = context.GetData<PerformanceSnapshot>(SnapShotApi.Performance.DataConstants.Snapshot);
        CallTreeSectionOffset sectionOffset = CallTreeSectionOffset.Construct(offset, section);
        CallTreeSectionNode node = snapshot.LoadFunctionNode(sectionOffset);

        var view = context.GetData<ISnapshotView>(PerformanceDataConstants.SnapshotView);
        if (view != null && view.FindProvider != null && view.Navigator != null)
        {
          // The cast expects the view's find provider to be a
          // CalleeViewTreeNodeFinderWithThreshold. FindPaths runs on the finder before the
          // navigator is handed that same finder.
          var finder = (CalleeViewTreeNodeFinderWithThreshold)view.FindProvider;
          finder.FindPaths(node);
          view.Navigator.Navigate(finder);
        }
      }
    }
  }
}

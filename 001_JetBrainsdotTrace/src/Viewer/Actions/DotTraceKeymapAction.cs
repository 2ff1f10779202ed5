/*
 * Defines the Keyboard Shortcuts action, which hands the DotTraceHelpKeyMap topic id to HelpAction
 * and adds nothing else.
 */
namespace JetBrains.dotTrace.Viewer.Actions
{
    using JetBrains.Application.Help;
    using JetBrains.Application.UI.ActionsRevised.Menu;
    using JetBrains.Attributes;
    using JetBrains.Common.UI.Shell;

    [Action("Keyboard Shortcuts", Id = 7043)]
    public class DotTraceKeymapAction : HelpAction
    {
        public DotTraceKeymapAction()
            : base(HelpIdEx.DotTraceHelpKeyMap)
        {
        }
    }
}

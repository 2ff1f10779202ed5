/*
 * A WinForms options page base that shows one check box, set from the manager's
 * fold-system-modules value and written back when OK is pressed; subclasses supply only the page
 * Id.
 */
using System.Windows.Forms;
using JetBrains.Annotations;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.UI.Options;
using JetBrains.Common.SystemModulesOptionsManager.Resources;

namespace JetBrains.Common.UI.WinForms
{
  /// <summary>
  /// Options page that shows the system-module folding setting as a check box and stores it when
  /// the dialog is accepted.
  /// </summary>
  public abstract class AbstractSystemModulesOptionsPage : UserControl, IOptionsPage
  {
    private readonly SystemModulesOptionsManager.SystemModulesOptionsManager myOptionsManager;
    private readonly CheckBox myFoldSystemModules;

    protected AbstractSystemModulesOptionsPage(
      [NotNull] SystemModulesOptionsManager.SystemModulesOptionsManager optionsMgr,
      [NotNull] ValidatorFactoryHelper validatorsHelper,
      [NotNull] IWindowBranding product)
    {
      myOptionsManager = optionsMgr;
      // The box reads the setting once, at construction, so later changes to the setting do not
      // show until the page is created again.
      myFoldSystemModules = new CheckBox
      {
        Text = Strings.SystemModules_Options_FoldSystemModules,
        Checked = myOptionsManager.FoldSystemModules.Value,
        AutoSize = true,
        Dock = DockStyle.Top
      };
      Controls.Add(myFoldSystemModules);
    }

    public abstract string Id { get; }

    public bool OnOk()
    {
      // The setting is written only here, so edits that never reach OnOk leave it unchanged.
      myOptionsManager.FoldSystemModules.Value = myFoldSystemModules.Checked;
      // Always accepts; the page performs no validation.
      return true;
    }
  }
}

/*
 * Registers the call tree folding options page for system modules under the Folding parent group,
 * with its title from a string resource. The abstract base class does the page's work; this
 * subclass passes its three dependencies through and reports its id.
 */
using JetBrains.Annotations;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Help;
using JetBrains.Application.UI.Options;
using JetBrains.Common.SystemModules.View.UI;
using JetBrains.Common.SystemModulesOptionsManager;
using JetBrains.Common.SystemModulesOptionsManager.Resources;
using JetBrains.Common.UI.WinForms;

namespace JetBrains.Timeline.WinFormsUI.Standalone
{
  [OptionsPage(PageId, "Call Tree folding", typeof (SystemModuleFoldingThemedIcons.SystemModuleFolding),
    ParentId = "Folding", Sequence = 0.6, 
    NestingType = OptionPageNestingType.InsideParentGroup, HelpKeyword = HelpId.OptionsDlg_CallTreeFolding,
    NameResourceType = typeof (Strings), NameResourceName = "SystemModules_Options_PageTitle")]
  public sealed class TimelineSystemModulesOptionsPage : AbstractSystemModulesOptionsPage
  {
    private const string PageId = "SystemModuleFolding";

    public TimelineSystemModulesOptionsPage(
      [NotNull] SystemModulesOptionsManager optionsMgr,
      [NotNull] ValidatorFactoryHelper validatorsHelper,
      [NotNull] IWindowBranding product)
      : base(optionsMgr, validatorsHelper, product)
    {
    }

    /// <summary>
    /// Returns the same constant the OptionsPage attribute registers, so the page id and its
    /// registration always match.
    /// </summary>
    public override string Id => PageId;
  }
}

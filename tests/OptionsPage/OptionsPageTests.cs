/*
 * Builds the system-modules options page over a SystemModulesOptionsManager and checks that its
 * single check box starts from the stored folding setting. Unchecking the box changes the stored
 * value only once OnOk runs.
 */
using System.Linq;
using System.Windows.Forms;
using JetBrains.Application.Environment;
using JetBrains.Application.UI.Options;
using JetBrains.Common.SystemModulesOptionsManager;
using JetBrains.Timeline.WinFormsUI.Standalone;
using Tests.TreeControl;
using Xunit;

namespace Tests.OptionsPage
{
  public class OptionsPageTests
  {
    [Fact]
    public void ThePageShowsTheFoldingSettingAndStoresItOnOk()
    {
      Display.Ensure();
      var manager = new SystemModulesOptionsManager();
      var page = new TimelineSystemModulesOptionsPage(manager, new ValidatorFactoryHelper(), new HostWindowBranding("the profiler"));
      // Single fails if the page has anything other than exactly one check box.
      var checkBox = page.Controls.OfType<CheckBox>().Single();

      Assert.True(checkBox.Checked);
      checkBox.Checked = false;
      // Until OnOk runs, the manager still holds the old value.
      Assert.True(manager.FoldSystemModules.Value);
      Assert.True(page.OnOk());
      Assert.False(manager.FoldSystemModules.Value);
    }
  }
}

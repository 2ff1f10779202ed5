/*
 * Registers the announcements bar view model as a shell component. It passes the shared
 * announcement base class settings kept in the settings store under the name "dotTrace" and tied
 * to the component lifetime, plus a URI opener.
 */
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.Settings;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Common.UI.Shell.Announcements;
using JetBrains.Lifetimes;
using JetBrains.Standalone.Shell.Avalonia.Controls.Announcements;

namespace JetBrains.TimelineViewer.Avalonia.Product
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]  
  public class ProductAnnounceVmComponent : ProductAnnounceVm, IAnnouncementsBarVm 
  {
    public ProductAnnounceVmComponent(Lifetime lt, ISettingsStore settingsStore, OpensUri uriOpener)
      : base(new ProductAnnouncementSettings(lt, "dotTrace", settingsStore), uriOpener)
    {
    }
  }
}

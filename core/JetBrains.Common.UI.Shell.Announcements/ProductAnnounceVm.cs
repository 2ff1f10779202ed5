using JetBrains.Application.Settings;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Lifetimes;

namespace JetBrains.Common.UI.Shell.Announcements
{
  /// <summary>
  /// Where a product keeps which announcements its user has seen.
  /// </summary>
  public class ProductAnnouncementSettings
  {
    public ProductAnnouncementSettings(Lifetime lifetime, string productName, ISettingsStore settingsStore)
    {
    }
  }

  /// <summary>
  /// The product's announcements bar. Announcements come from the maker's announcement server,
  /// which this machine does not reach, so there is never one to show.
  /// </summary>
  public class ProductAnnounceVm
  {
    public ProductAnnounceVm(ProductAnnouncementSettings settings, OpensUri uriOpener)
    {
    }

    public IDataNotifier<bool> IsVisible { get; } = new DataProperty<bool>(false);
  }
}

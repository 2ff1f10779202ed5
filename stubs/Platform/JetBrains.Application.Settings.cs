// Stand-in for the maker's settings store.
using JetBrains.Application.Parts;

namespace JetBrains.Application.Settings
{
  public interface ISettingsStore
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class SettingsStore : ISettingsStore
  {
  }
}

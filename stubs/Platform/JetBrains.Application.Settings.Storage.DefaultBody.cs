// Stand-in for the maker's settings storage: where settings shared by its products lie; nothing here
// asks it.
using JetBrains.Application.Parts;

namespace JetBrains.Application.Settings.Storage.DefaultBody
{
  public interface IAnyProductSettingsLocation
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class AnyProductSettingsLocation : IAnyProductSettingsLocation
  {
  }
}

// Stand-in for the maker's environment components: where a product keeps its settings, and the
// interned settings key paths; nothing here asks them anything.
using JetBrains.Application;
using JetBrains.Application.Parts;

namespace JetBrains.Application.Environment.Components
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class ProductSettingsLocation
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class InternKeyPathComponent
  {
  }
}

// Stand-in for the maker's part catalogs of the shell: the catalog the host read its components from.
using JetBrains.Application.Catalogs;
using JetBrains.Application.Parts;

namespace JetBrains.Application.Extensibility
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class ShellPartCatalogSet
  {
    public ShellPartCatalogSet(PartCatalog catalog) { Catalog = catalog; }

    public PartCatalog Catalog { get; }
  }
}

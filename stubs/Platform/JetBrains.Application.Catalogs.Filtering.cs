// Stand-in for the maker's part filters: which of a catalog's parts a container takes.
namespace JetBrains.Application.Catalogs.Filtering
{
  public enum PartSelector
  {
    /// <summary>
    /// The parts whose zones are active.
    /// </summary>
    Default
  }
}

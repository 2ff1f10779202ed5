// Stand-in for the maker's icon identifiers: an icon known by its name.
namespace JetBrains.UI.Icons
{
  public sealed class IconId
  {
    public IconId(string name) { Name = name; }

    public string Name { get; }
  }
}

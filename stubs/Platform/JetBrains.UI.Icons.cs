// Stand-in for the maker's icon ids: a name that an icon is looked up by.
namespace JetBrains.UI.Icons
{
  public sealed class IconId
  {
    public IconId(string name) { Name = name; }

    public string Name { get; }

    public override string ToString() => Name;
  }
}

// Stand-in for the maker's icon services: a name that an icon is looked up by, and the shell
// component that registers the default views of themed icons; this machine has no icon themes to
// register.
using JetBrains.Application.Parts;

namespace JetBrains.UI.Icons
{
  public sealed class IconId
  {
    public IconId(string name) { Name = name; }

    public string Name { get; }

    public override string ToString() => Name;
  }

  [JetBrains.Application.ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class RegisterThemedIconDefaultViews
  {
  }
}

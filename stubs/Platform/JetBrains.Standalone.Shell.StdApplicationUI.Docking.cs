// Stand-in for the maker's docking layouts: the formats a layout is stored in.
namespace JetBrains.Standalone.Shell.StdApplicationUI.Docking
{
  public enum LayoutFileFormat
  {
    Xml
  }
}

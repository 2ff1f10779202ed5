// Stand-in for the maker's text controls: the kept files name the namespace and use nothing of it.
namespace JetBrains.Application.UI.Controls.BetterTextControls
{
  internal static class BetterTextControlsNamespace
  {
  }
}

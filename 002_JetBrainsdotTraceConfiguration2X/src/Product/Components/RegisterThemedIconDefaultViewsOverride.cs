/*
 * Registers on the shell main thread a component with no members; its only content is the
 * IHideImplementation declaration naming RegisterThemedIconDefaultViews.
 */
using JetBrains.Application;
using JetBrains.Application.Components;
using JetBrains.Application.Parts;
using JetBrains.UI.Icons;

namespace JetBrains.dotTrace.Configuration2Xml.Product.Components
{
  [ShellComponent(Instantiation.ShellMainThread)]
  public class RegisterThemedIconDefaultViewsOverride : IHideImplementation<RegisterThemedIconDefaultViews>
  {
  }
}

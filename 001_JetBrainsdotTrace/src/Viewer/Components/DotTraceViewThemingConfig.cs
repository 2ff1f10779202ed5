/*
 * Supplies fixed theming settings: Theme.None, with SyncToVsTheme and UseMainWindowChrome both
 * false.
 */
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.UI.Theming;
using JetBrains.DataFlow;

namespace JetBrains.dotTrace.Viewer.Components
{
  [UsedImplicitly]
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class DotTraceViewThemingConfig : IApplicationThemingConfig
  {
    /// <summary>
    /// Each getter builds a new Property, so changes or subscriptions made on one returned instance
    /// are not seen through later reads.
    /// </summary>
    public IProperty<Theme> CurrentTheme
    {
      get { return new Property<Theme>("CurrentTheme", Theme.None);}
    }
    public IProperty<bool> SyncToVsTheme
    {
      get { return new Property<bool>("SyncToVsTheme", false); }
    }
    public IProperty<bool> UseMainWindowChrome
    {
      get { return new Property<bool>("UseMainWindowChrome", false); }
    }
  }
}

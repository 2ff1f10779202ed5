using JetBrains.Application.Settings;
using JetBrains.Lifetimes;
using JetBrains.Profiler.InternalLauncher.InternalLauncher;
using Xunit;

namespace Tests.ControllerWindow
{
  public class ControllerUiSettingsTests
  {
    [Fact]
    public void DefaultsAreOnTopClosedDiagramAndNoSavedSize_AndAToggleIsKept()
    {
      var store = new SettingsStore().BindToContextLive(Lifetime.Eternal, ContextRange.ApplicationWide);
      var onTop = store.GetValueProperty(Lifetime.Eternal, (ControllerUiSettings s) => s.AlwaysOnTop, null);

      Assert.True(onTop.Value);
      Assert.False(store.GetValueProperty(Lifetime.Eternal, (ControllerUiSettings s) => s.DiagramPartKeptOpen, null).Value);
      Assert.Equal(0, store.GetValueProperty(Lifetime.Eternal, (ControllerUiSettings s) => s.PositionAndSize, null).Value.Size.Height);

      onTop.Value = false;
      Assert.False(store.GetValueProperty(Lifetime.Eternal, (ControllerUiSettings s) => s.AlwaysOnTop, null).Value);
    }
  }
}

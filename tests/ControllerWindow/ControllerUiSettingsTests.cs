/*
 * These tests reach the factory's protected settings-backed properties through a subclass. They
 * check that the controller starts on top, with the diagram closed and no saved position or size.
 * They also check that a second factory over the same SettingsStore sees values toggled through
 * the first, which shows the choices are kept in the store rather than in the factory.
 */
using JetBrains.Application;
using JetBrains.Application.Settings;
using JetBrains.Application.Threading;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.Profiler.InternalLauncher.InternalLauncher;
using Xunit;

namespace Tests.ControllerWindow
{
  public class ControllerUiSettingsTests
  {
    private sealed class Factory : InternalLauncherUiFactory
    {
      /// <summary>
      /// The dependencies passed as null are ones these tests never touch; only the settings store
      /// matters here.
      /// </summary>
      public Factory(ISettingsStore settings)
        : base(Lifetime.Eternal, new JetThreading(), settings, null, null, null, null, new ApplicationShutdownRequests(new LifetimeDefinition()))
      {
      }

      public IProperty<bool> AlwaysOnTop => ControllerAlwaysOnTop;
      public IProperty<bool> DiagramOpen => DiagramPartKeptOpen;
    }

    [Fact]
    public void TheControllerStartsOnTopWithTheDiagramClosed_AndKeepsAToggledChoice()
    {
      var settings = new SettingsStore();
      var factory = new Factory(settings);

      Assert.True(factory.AlwaysOnTop.Value);
      Assert.False(factory.DiagramOpen.Value);
      var saved = settings.BindToContextLive(Lifetime.Eternal, ContextRange.ApplicationWide)
        .GetValueProperty(Lifetime.Eternal, (ControllerUiSettings s) => s.PositionAndSize, null);
      Assert.True(saved.Value.Size.IsEmpty);

      factory.AlwaysOnTop.Value = false;
      factory.DiagramOpen.Value = true;

      // This is a new factory over the same store, so any value it reads must come from the
      // settings.
      var next = new Factory(settings);
      Assert.False(next.AlwaysOnTop.Value);
      Assert.True(next.DiagramOpen.Value);
    }
  }
}

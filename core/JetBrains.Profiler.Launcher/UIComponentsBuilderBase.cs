namespace JetBrains.Profiler.Launcher
{
  /// <summary>
  /// Makes the UI a session shows while it starts.
  /// </summary>
  public abstract class UIComponentsBuilderBase
  {
    public abstract UIComponents Build();
  }
}

namespace JetBrains.Profiler.InternalLauncher
{
  /// <summary>
  /// What the controller of one session shows: its title, the profiled program, and the program's
  /// icon (the bytes of an image, or null).
  /// </summary>
  public sealed class InternalLauncherControllerParams
  {
    public string Title { get; set; }
    public string FileName { get; set; }
    public string Arguments { get; set; }
    public byte[] Icon { get; set; }
  }
}

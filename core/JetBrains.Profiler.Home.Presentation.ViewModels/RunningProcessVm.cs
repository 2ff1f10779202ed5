namespace JetBrains.Profiler.Home.Presentation.ViewModels
{
  /// <summary>
  /// A running process in the list of processes to attach to.
  /// </summary>
  public class RunningProcessVm
  {
    public int ProcessId { get; set; }
    public string Name { get; set; }
  }
}

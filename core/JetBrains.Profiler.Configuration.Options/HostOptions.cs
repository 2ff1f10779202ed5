/*
 * Holds the host's reprofile-disable reason; a new instance starts at None.
 */
namespace JetBrains.Profiler.Configuration.Options
{
  public class HostOptions
  {
    public ReprofileDisableReason ReprofileDisableReason { get; set; }
  }

  public enum ReprofileDisableReason
  {
    None,
    Hide
  }
}

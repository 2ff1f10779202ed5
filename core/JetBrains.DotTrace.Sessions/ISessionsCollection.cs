/*
 * Tells whether a profiled program runs. The component keeps a writable data property and hands it
 * out read-only through the interface, so only holders of the concrete type, such as the launcher,
 * can set it.
 */
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.Parts;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Profiler.InternalLauncher;

namespace JetBrains.DotTrace.Sessions
{
  public interface ISessionsCollection
  {
    /// <summary>
    /// True while a profiled program runs.
    /// </summary>
    IDataProvider<bool> HasProfilingSession { get; }
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  [ZoneMarker(typeof(IInternalLauncherZone))]
  public class ProfilingSessionsCollection : ISessionsCollection
  {
    public DataProperty<bool> HasProfilingSession { get; } = new DataProperty<bool>();

    IDataProvider<bool> ISessionsCollection.HasProfilingSession => HasProfilingSession;
  }
}

/*
 * Shares viewer properties between processes on one machine through files in a folder under the
 * temp path. Register and RegisterProperty keep named getters in myProperties. Publish rewrites
 * this process's file with all of them on each add, removal or change. OtherInstances reads the
 * files of other live processes back into RemoteInstance objects, and the own file is deleted when
 * the component's lifetime ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;

namespace JetBrains.Common.Util.Shell.ViewerHelpers
{
  /// <summary>
  /// Stand-in for the remote-instance managers on this machine: each running viewer writes what it
  /// publishes to a file named after its process in a shared folder, and reads the files of the
  /// others whose processes still run.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class RemoteInstanceManager : ILegacyRemoteInstanceManager, IRemotePropertyRegistrator, ILegacyRemotePropertyRegistrator
  {
    private readonly Dictionary<string, Func<string>> myProperties = new Dictionary<string, Func<string>>();
    private readonly string myFolder = Path.Combine(Path.GetTempPath(), "ViewerInstances");
    private readonly int myProcessId = Process.GetCurrentProcess().Id;

    public RemoteInstanceManager(Lifetime lifetime)
    {
      lifetime.OnTermination(() => File.Delete(FileOf(myProcessId)));
    }

    /// <summary>
    /// A file whose name is not a number maps to -1 and is dropped. Files of exited processes are
    /// skipped but left in place. ToList reads everything once, at the moment the property is read.
    /// </summary>
    public IEnumerable<RemoteInstance> OtherInstances =>
      !Directory.Exists(myFolder)
        ? Enumerable.Empty<RemoteInstance>()
        : Directory.GetFiles(myFolder, "*.properties")
          .Select(f => int.TryParse(Path.GetFileNameWithoutExtension(f), out var id) ? id : -1)
          .Where(id => id > 0 && id != myProcessId && IsRunning(id))
          .Select(id => new RemoteInstance(id, Read(FileOf(id))))
          .ToList();

    public void RegisterProperty(Lifetime lifetime, string name, IProperty<string> property)
    {
      Register(lifetime, name, () => property.Value);
      property.Change.Advise(lifetime, _ => Publish());
    }

    public void Register(Lifetime lifetime, string name, Func<string> value)
    {
      // This is registered before the bracket. Lifetime actions run in reverse order, so the name
      // is removed first and the republished file no longer holds it.
      lifetime.OnTermination(Publish);
      // A second registration under the same name replaces the earlier getter.
      lifetime.Bracket(() => myProperties[name] = value, () => myProperties.Remove(name));
      Publish();
    }

    private void Publish()
    {
      Directory.CreateDirectory(myFolder);
      // Each getter is called here, so the file holds the values as of this publish, one
      // "name=value" line each.
      File.WriteAllLines(FileOf(myProcessId), myProperties.Select(p => p.Key + "=" + p.Value()));
    }

    private string FileOf(int processId) => Path.Combine(myFolder, processId + ".properties");

    private static Dictionary<string, string> Read(string file)
    {
      try
      {
        // Splits at the first '=', so "a=b=c" gives key "a" and value "b=c". Lines without '=' are
        // skipped.
        return File.ReadAllLines(file).Where(l => l.Contains("=")).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
      }
      catch (IOException)
      {
        return new Dictionary<string, string>();
      }
    }

    private static bool IsRunning(int processId)
    {
      try
      {
        return !Process.GetProcessById(processId).HasExited;
      }
      catch (ArgumentException)
      {
        // GetProcessById throws ArgumentException when no process has that id.
        return false;
      }
    }
  }
}

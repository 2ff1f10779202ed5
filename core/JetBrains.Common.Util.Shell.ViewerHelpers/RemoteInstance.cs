/*
 * Holds a viewer's process id and the name-value pairs it publishes, with a lookup by name.
 */
using System.Collections.Generic;

namespace JetBrains.Common.Util.Shell.ViewerHelpers
{
  /// <summary>
  /// Another running viewer and the properties it publishes.
  /// </summary>
  public sealed class RemoteInstance
  {
    public RemoteInstance(int processId, IReadOnlyDictionary<string, string> properties)
    {
      ProcessId = processId;
      Properties = properties;
    }

    public int ProcessId { get; }
    public IReadOnlyDictionary<string, string> Properties { get; }

    /// <summary>
    /// Gives null rather than throwing when the name is absent, so callers can compare the result
    /// with == directly.
    /// </summary>
    public string TryGetProperty(string name) => Properties.TryGetValue(name, out var value) ? value : null;
  }
}

/*
 * Lists the other running viewers, each as a RemoteInstance; the legacy interface adds no members.
 */
using System.Collections.Generic;

namespace JetBrains.Common.Util.Shell.ViewerHelpers
{
  public interface IRemoteInstanceManager
  {
    IEnumerable<RemoteInstance> OtherInstances { get; }
  }

  public interface ILegacyRemoteInstanceManager : IRemoteInstanceManager
  {
  }
}

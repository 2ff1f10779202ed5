using JetBrains.Application.Components;
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.DotTrace.DataStructures.ViewModelSharedInterfaces
{
  /// <summary>
  /// The component container of the snapshot state that is shown now.
  /// </summary>
  public interface IActiveSnapshotComponentTracker
  {
    IDataProvider<IComponentContainer> Provider { get; }
    IComponentContainer Value { get; }
  }
}

using System;
using JetBrains.Annotations;
using JetBrains.Application.Components;
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.DotTrace.Features
{
  /// <summary>
  /// What a document shows for one state of a snapshot: the state's components, the state when it
  /// is not the selected one, and how to load another state of the same snapshot.
  /// </summary>
  public sealed class SnapshotBoundContent
  {
    public SnapshotBoundContent([NotNull] IDataProvider<IComponentContainer> snapshotComponentContainer, int? stateIndex,
      [NotNull] Action<int> clone)
    {
      SnapshotComponentContainer = snapshotComponentContainer;
      StateIndex = stateIndex;
      Clone = clone;
    }

    public IDataProvider<IComponentContainer> SnapshotComponentContainer { get; }
    public int? StateIndex { get; }
    public Action<int> Clone { get; }
  }
}

using JetBrains.Application.Parts;
using JetBrains.Common.Util.DataPipes;
using JetBrains.dotTrace.SnapShotApi.Performance;

namespace JetBrains.dotTrace.SnapShotViews.Performance.UiLoadingStates
{
  /// <summary>
  /// The snapshot's data is loaded before its components are made, so its views are ready at once.
  /// </summary>
  [SnapshotComponent("", Instantiation.DemandAnyThreadSafe)]
  public class UiLoadingStages : IUiLoadingStages
  {
    public UiLoadingStages(PerformanceSnapshot snapshot) { UiReady = ConstructorEx.AsDataProvider(snapshot.CallTree != null); }

    public IDataProvider<bool> UiReady { get; }
  }
}

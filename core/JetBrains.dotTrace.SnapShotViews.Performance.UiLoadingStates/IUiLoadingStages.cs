using JetBrains.Common.Util.DataPipes;

namespace JetBrains.dotTrace.SnapShotViews.Performance.UiLoadingStates
{
  public interface IUiLoadingStages
  {
    /// <summary>
    /// True once the snapshot's views can be shown.
    /// </summary>
    IDataProvider<bool> UiReady { get; }
  }
}

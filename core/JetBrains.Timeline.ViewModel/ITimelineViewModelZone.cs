/*
 * Declares a zone interface that zone markers can require.
 */
using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Timeline.ViewModel
{
  public interface ITimelineViewModelZone : IZone
  {
  }
}

/*
 * Declares the zone of the standalone timeline product.
 */
using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Timeline.Standalone
{
  public interface ITimelineProductZone : IZone
  {
  }
}

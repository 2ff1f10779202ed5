/*
 * Declares a zone interface that adds no members of its own.
 */
using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.DotTrace.Features.Zones
{
  public interface ITimelineViewerZone : IZone
  {
  }
}

/*
 * Declares an empty zone interface that adds nothing to IZone.
 */
using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.DotTrace.DataStructures.Zones
{
  public interface IDotTraceZone : IZone
  {
  }
}

/*
 * Gives the namespace a type; the class itself holds nothing.
 */
namespace JetBrains.Profiler.Configuration.HostParameters
{
  internal static class NamespaceMarker
  {
  }
}

// Stand-in for a namespace of the maker's platform that the kept files name and use nothing from.
namespace JetBrains.UsageStatistics.FUS.EventLog.Fus
{
  internal static class NamespaceMarker
  {
  }
}

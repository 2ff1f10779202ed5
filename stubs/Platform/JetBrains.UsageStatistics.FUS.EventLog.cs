// Stand-in for the maker's usage statistics log; the statistics server is outside this machine, so
// nothing is logged or sent.
using JetBrains.Application.Parts;

namespace JetBrains.UsageStatistics.FUS.EventLog
{
  [JetBrains.Application.ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class FeatureUsageLogger
  {
  }
}

// Stand-in for the maker's usage statistics. The statistics server is outside this machine: the
// activator only says what would be sent and how often; nothing is recorded or sent.
using System.IO;
using JetBrains.Lifetimes;

namespace JetBrains.UsageStatistics.FUS
{
  public abstract class StatisticsActivator
  {
    public abstract bool IsActive { get; }
    public abstract string ProductCode { get; }
    public abstract Stream GetBuiltInMetadataStream(Lifetime lifetime, string recorderId);

    /// <summary>
    /// Null keeps the recorder's own frequency.
    /// </summary>
    public virtual long? GetOverridenSendFrequencyMs(string recorderId) => null;
  }
}

/*
 * Usage statistics activator that is always active under product code DP. It overrides the
 * built-in metadata and the send interval only for the FUS recorder.
 */
using System;
using System.IO;
using System.Reflection;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Lifetimes;
using JetBrains.UsageStatistics.FUS;

namespace JetBrains.dotTrace.Starter.Statistics
{
  [ShellComponent(Instantiation.OnZoneActivated)]
  public class DotTraceStatisticsActivator : StatisticsActivator
  {
    public override bool IsActive
    {
      get { return true; }
    }

    public override string ProductCode
    {
      get { return "DP"; }
    }

    public override Stream GetBuiltInMetadataStream(Lifetime lifetime, string recorderId)
    {
      // Any recorder other than FUS gets null here.
      if (recorderId != "FUS") 
        return null;

      var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("JetBrains.dotTrace.Src.Starter.Statistics.DP.json");
      // The embedded JSON stream is disposed when the lifetime ends, so callers must finish
      // reading it within that lifetime.
      lifetime.AddDispose(stream);

      return stream;
    }

    public override long? GetOverridenSendFrequencyMs(string recorderId)
    {
      if (recorderId != "FUS")
        return base.GetOverridenSendFrequencyMs(recorderId);

      // Two minutes gives 120000 ms; other recorders fall back to the base value.
      return (long)TimeSpan.FromMinutes(2).TotalMilliseconds;
    }
  }
}

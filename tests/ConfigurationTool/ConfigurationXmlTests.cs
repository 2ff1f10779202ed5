using System;
using System.IO;
using System.Xml;
using JetBrains.Profiler;
using JetBrains.Profiler.Configuration;
using JetBrains.Profiler.Configuration.Info;
using JetBrains.Profiler.Configuration.Options;
using JetBrains.Profiler.Windows.Argument;
using JetBrains.Profiler.Windows.HostParameters;
using JetBrains.Profiler.Windows.Info;
using JetBrains.Profiler.Windows.Options;
using Xunit;

namespace Tests.ConfigurationTool
{
  public class ConfigurationXmlTests
  {
    private sealed class HostManager : IHostManager
    {
    }

    [Theory]
    [InlineData("Sampling", true)]
    [InlineData("Tracing", false)]
    [InlineData("LineByLine", true)]
    [InlineData("Timeline", false)]
    public void EveryFieldTheLauncherSetsRoundTrips(string type, bool coreLogs)
    {
      var written = new ProfileConfiguration
      {
        Argument = new StandaloneArgument {FileName = "/usr/bin/app", Arguments = "-x \"a b\" <&>", WorkingDirectory = "/tmp"},
        Info = type == "Timeline" ? new TimelineInfo() : (IInfo) new PerformanceInfo {MeasureType = (MeasureType) Enum.Parse(typeof(MeasureType), type)},
        HostParameters = new LocalHostParameters {CanShowElevationDialog = true},
        HostOptions = new HostOptions {ReprofileDisableReason = ReprofileDisableReason.Hide},
        CoreOptions = new CoreOptions {ControlKind = ControlKind.None, CoreLogMask = coreLogs ? CoreLogMask.All : (CoreLogMask?) null}
      };
      var file = Path.GetTempFileName();
      try
      {
        var document = new XmlDocument();
        document.AppendChild(document.CreateElement("root"));
        written.WriteToXml(document.DocumentElement);
        document.Save(file);

        var loaded = new XmlDocument();
        loaded.Load(file);
        var read = new ProfileConfiguration();
        read.ReadFromXml(new HostManager(), loaded.DocumentElement);

        var argument = Assert.IsType<StandaloneArgument>(read.Argument);
        Assert.Equal(("/usr/bin/app", "-x \"a b\" <&>", "/tmp"), (argument.FileName, argument.Arguments, argument.WorkingDirectory));
        if (type == "Timeline") Assert.IsType<TimelineInfo>(read.Info);
        else Assert.Equal(type, Assert.IsType<PerformanceInfo>(read.Info).MeasureType.ToString());
        Assert.True(Assert.IsType<LocalHostParameters>(read.HostParameters).CanShowElevationDialog);
        Assert.Equal(ReprofileDisableReason.Hide, read.HostOptions.ReprofileDisableReason);
        Assert.Equal(ControlKind.None, read.CoreOptions.ControlKind);
        Assert.Equal(written.CoreOptions.CoreLogMask, read.CoreOptions.CoreLogMask);
      }
      finally
      {
        File.Delete(file);
      }
    }

    [Fact]
    public void AnUnknownKindOfPartIsRefused()
    {
      var document = new XmlDocument();
      document.LoadXml("<root><Argument Type=\"Remote\" FileName=\"x\" /></root>");
      Assert.Throws<FormatException>(() => new ProfileConfiguration().ReadFromXml(new HostManager(), document.DocumentElement));
    }
  }
}

using System.IO;
using JetBrains.DotTraceLauncher.ShellComponents;
using JetBrains.Util.CommandLineMapper;
using Xunit;

namespace Tests.Launcher
{
  public class ProfileOptionsTests
  {
    private static ProfileOptions Parse(string arguments) =>
      ParserHelpers.ParseOptions<ProfileOptions>("ConsoleProfiler.exe " + arguments, out _);

    [Fact]
    public void KeyedOptionsComeBeforeTheExecutableAndTheRestIsItsArguments()
    {
      var options = Parse("--profiling-type LineByLine --work-dir=/tmp --enable_core_logs /bin/sh -- -x \"a b\" --work-dir=/");

      Assert.Equal("/bin/sh", options.Application.FullPath);
      Assert.Equal("-x \"a b\" --work-dir=/", options.Arguments);
      Assert.Equal("/tmp", options.WorkingDirectory.FullPath);
      Assert.Equal(ProfileOptions.ProfileType.LineByLine, options.ProfileTypeOption);
      Assert.True(options.Internal.EnableCoreLogs);
    }

    [Fact]
    public void AbsentOptionsTakeTheirDefaults()
    {
      var options = Parse("-- /bin/sh");

      Assert.Equal("/bin/sh", options.Application.FullPath);
      Assert.Null(options.WorkingDirectory);
      Assert.Equal(ProfileOptions.ProfileType.Sampling, options.ProfileTypeOption);
      Assert.False(options.Internal.EnableCoreLogs);
      Assert.Equal("", options.Arguments);
    }

    [Fact]
    public void NothingOrTheHelpCommandGivesHelpAndNoOptions()
    {
      Assert.Null(ParserHelpers.ParseOptions<ProfileOptions>("ConsoleProfiler.exe", out var help));
      Assert.Contains("--profiling-type=<Sampling|Tracing|LineByLine|Timeline>", help);
      Assert.Null(Parse("help"));
    }

    [Theory]
    [InlineData("--work-dir=/tmp", "<executable> is required")]
    [InlineData("--work-dir=/no/such/dir /bin/sh", "Directory '/no/such/dir' does not exist")]
    [InlineData("--profiling-type=Memory /bin/sh", "Invalid value 'Memory' of --profiling-type=<Sampling|Tracing|LineByLine|Timeline>")]
    [InlineData("--profiling-type", "Option '--profiling-type' needs a value")]
    [InlineData("-x /bin/sh", "Unknown option '-x'")]
    public void BadArgumentsRaiseTheirMessageWithHelpSet(string arguments, string message)
    {
      string help = null;
      var error = Assert.Throws<CommandLineException>(() =>
        ParserHelpers.ParseOptions<ProfileOptions>("ConsoleProfiler.exe " + arguments, out help));

      Assert.Equal(message, error.Message);
      Assert.StartsWith("Usage: ConsoleProfiler", help);
    }
  }
}

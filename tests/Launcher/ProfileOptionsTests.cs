/*
 * Parses a command line into ProfileOptions through ParserHelpers, with the executable's own name
 * added as the parser's first token. The test checks that keyed options, in both spaced and '='
 * forms, end at the first positional argument. Everything after it goes to the profiled program,
 * even option-like text.
 */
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
      // The '--' separator itself is dropped, while the quotes around a b are kept.
      Assert.Equal("-x \"a b\" --work-dir=/", options.Arguments);
      Assert.Equal("/tmp", options.WorkingDirectory.FullPath);
      Assert.Equal(ProfileOptions.ProfileType.LineByLine, options.ProfileTypeOption);
      Assert.True(options.Internal.EnableCoreLogs);
    }
  }
}

/*
 * Environment component that sets up logging from the product command line when it is constructed.
 * Its base class receives null rather than the command line.
 */
using JetBrains.Application.Environment;
using JetBrains.Application.Hosting;
using JetBrains.Application.Shell;
using JetBrains.Common.Util.Logging;

namespace JetBrains.dotTrace.Starter
{
  [EnvironmentComponent]
  public class DotTraceLoggingInitializer : ApplyCommandLineKeysToLogger
  {
    public DotTraceLoggingInitializer(IProductCommandLine commandLine) : base(null)
    {
      LoggingInitializer.Initialize(commandLine);
    }
  }
}

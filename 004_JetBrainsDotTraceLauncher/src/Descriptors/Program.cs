/*
 * Entry point that builds a console-engine host from packages in the executing assembly's folder,
 * runs it in the launcher environment zone, and returns an exit code.
 */
#region Using Directives

using System;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Environment;
using JetBrains.Application.Environment.HostParameters;
using JetBrains.Application.Hosting;
using JetBrains.Common.Util.Shell.ConsoleHelpers;
using JetBrains.Util.Concurrency;
using JetBrains.Util.Logging;

#endregion

namespace JetBrains.DotTraceLauncher.Descriptors
{
  public static class Program
  {
    [STAThread]
    public static int Main()
    {
      JetThreadApartment.STAThread();
      var exitCode = new ConsoleApplicationExitCode();

      var result =
        JetHost.New
          .OnConsoleEngine()
          .OnPackagesInFlatFolderOfAssembly(System.Reflection.Assembly.GetExecutingAssembly())
          .Hosted(HostInfo.CreateForCurrentWave("DotTraceLauncher"))
          .InEnvironmentZone<IDotTraceLauncherEnvironmentZone>()
          .CustomAdd(new CustomComponentHostMixin(() => exitCode))
          .CreateAndRun();

      // A nonzero code set through exitCode takes priority: ExitCode 3 returns 3, while null or 0
      // falls back to the host result's ErrorCode.
      return ((exitCode.ExitCode != null) && (exitCode.ExitCode != 0)) ? exitCode.ExitCode.Value : result.ErrorCode;
    }
  }
}

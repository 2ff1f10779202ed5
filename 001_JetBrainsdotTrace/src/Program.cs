/*
 * Starts the standalone viewer in its environment zone, under the name PerformanceViewer, on an
 * STA thread.
 */
using System;
using JetBrains.dotTrace.BuildScript;
using JetBrains.Standalone.Shell.Wpf;

namespace JetBrains.dotTrace
{
  public static class Program
  {
    [STAThread]
    public static int Main(string[] args) =>
      StandaloneLauncher.RunApplication<IDotTraceEnvironmentZone>("PerformanceViewer");
  }
}

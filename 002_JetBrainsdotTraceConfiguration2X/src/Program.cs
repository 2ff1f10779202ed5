/*
 * Starts the standalone application on an STA thread under the configuration tool's environment
 * zone, returning its result as the exit code.
 */
using System;
using JetBrains.dotTrace.Configuration2Xml.BuildScript;
using JetBrains.Standalone.TabWell.Application;

namespace JetBrains.dotTrace.Configuration2Xml
{
  public static class Program
  {
    [STAThread]
    public static int Main() => StandaloneLauncher.RunApplication<IConfiguration2XmlEnvironmentZone>("Configuration2Xml");
  }
}

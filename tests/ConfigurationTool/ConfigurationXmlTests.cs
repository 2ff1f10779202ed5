/*
 * Each test gets a fresh instance, which builds the profiling screen through
 * DotTraceProfileItemScope with this class registered as the scope's launcher, so running the
 * start command only stores the ProfileConfiguration in myStarted. The tests then do one of three
 * things: round-trip that configuration through ConfigurationSerializer and the temp file, check
 * the screen's validation errors, or feed the serializer paths and XML that hold no setup. Dispose
 * ends the scope's lifetime and removes the temp file after each test.
 */
using System;
using System.IO;
using BeatyBit.Armature.Core;
using JetBrains.dotTrace.Configuration2Xml.Assembler;
using JetBrains.dotTrace.Configuration2Xml.Product.Components;
using JetBrains.dotTrace.Home.GUI.WPF.ViewModels;
using JetBrains.Lifetimes;
using JetBrains.Profiler;
using JetBrains.Profiler.Configuration;
using JetBrains.Profiler.Configuration.Info;
using JetBrains.Profiler.Launcher;
using JetBrains.Profiler.Windows.Argument;
using JetBrains.Profiler.Windows.HostParameters;
using JetBrains.Profiler.Windows.Info;
using JetBrains.Util;
using Xunit;

namespace Tests.ConfigurationTool
{
  /// <summary>
  /// The profiling screen as the configuration tool's scopes build it; the launcher that would ask for
  /// a file records the setup instead.
  /// </summary>
  public sealed class ConfigurationXmlTests : IDisposable, IProfilingLauncher
  {
    /// <summary>
    /// Has no members of its own; it is only enough for the serializer's constructor and the
    /// shell's registration.
    /// </summary>
    private sealed class HostManager : IHostManager
    {
    }

    private readonly LifetimeDefinition myLifetime = new LifetimeDefinition();
    /// <summary>
    /// GetTempFileName creates an empty file on disk, so the tests can write to this path and
    /// Dispose has a file to delete.
    /// </summary>
    private readonly string myFile = Path.GetTempFileName();
    private readonly ConfigurationSerializer mySerializer = new ConfigurationSerializer(new HostManager());
    private readonly DotTraceProfilingVm myScreen;
    /// <summary>
    /// Stays null until the start command reaches Profile, so the tests use null to mean "nothing
    /// was started".
    /// </summary>
    private ProfileConfiguration myStarted;

    public ConfigurationXmlTests()
    {
      var shell = new Builder();
      shell.Treat<IHostManager>().AsInstance(new HostManager());
      shell.Treat<ConfigurationSerializer>().AsInstance(mySerializer);
      var scope = new DotTraceProfileItemScope(myLifetime.Lifetime, shell);
      // This is registered before Create so that the view model built next receives this test
      // object as its launcher.
      scope.Builder.TreatOverride<IProfilingLauncher>().AsInstance(this);
      myScreen = scope.Create<DotTraceProfilingVm>();
    }

    void IProfilingLauncher.Profile(ProfileConfiguration configuration) => myStarted = configuration;

    public void Dispose()
    {
      // The lifetime ends first, so whatever the scope bound to it is released before the temp
      // file goes.
      myLifetime.Terminate();
      File.Delete(myFile);
    }

    [Theory]
    [InlineData("Tracing")]
    [InlineData("Timeline")]
    public void TheStartedSetupIsSavedAndReadBack(string type)
    {
      myScreen.Template.Executable.Value = "/usr/bin/app";
      // The arguments hold quotes, a space and the XML-special characters <, & and >, so the round
      // trip also checks that they are escaped and read back unchanged.
      myScreen.Template.Arguments.Value = "-x \"a b\" <&>";
      myScreen.Template.WorkingDirectory.Value = "/tmp";
      myScreen.Template.ProfilingType.Value = type;
      myScreen.StartProfiling.StartProfilingCommand.Execute(null);
      Assert.Empty(myScreen.StartProfiling.Validation.Errors.Value);

      // What gets saved is the configuration the launcher received, not the screen's template, so
      // the test covers the whole path from the screen to the file.
      mySerializer.SaveConfiguration(FileSystemPath.Parse(myFile), myStarted);
      var read = mySerializer.ReadConfigurationFromXml(FileSystemPath.Parse(myFile));

      var argument = Assert.IsType<StandaloneArgument>(read.Argument);
      Assert.Equal(("/usr/bin/app", "-x \"a b\" <&>", "/tmp"), (argument.FileName, argument.Arguments, argument.WorkingDirectory));
      // For "Timeline" the info read back is a TimelineInfo; for "Tracing" it is a PerformanceInfo
      // whose MeasureType prints as "Tracing".
      if (type == "Timeline") Assert.IsType<TimelineInfo>(read.Info);
      else Assert.Equal(type, Assert.IsType<PerformanceInfo>(read.Info).MeasureType.ToString());
      Assert.IsType<LocalHostParameters>(read.HostParameters);
      // These options are not set by the test, so they are compared with what was started rather
      // than with fixed values.
      Assert.Equal(myStarted.HostOptions.ReprofileDisableReason, read.HostOptions.ReprofileDisableReason);
      Assert.Equal((myStarted.CoreOptions.ControlKind, myStarted.CoreOptions.CoreLogMask), (read.CoreOptions.ControlKind, read.CoreOptions.CoreLogMask));
    }

    [Fact]
    public void AnInvalidSetupIsNotStartedAndSaysWhy()
    {
      // The executable is left unset, the directory contains a NUL character and the type is
      // "Memory"; the screen must report three errors and never call Profile.
      myScreen.Template.WorkingDirectory.Value = "/tmp\0";
      myScreen.Template.ProfilingType.Value = "Memory";
      myScreen.StartProfiling.StartProfilingCommand.Execute(null);

      Assert.Null(myStarted);
      Assert.Equal(3, myScreen.StartProfiling.Validation.Errors.Value.Count);

      myScreen.Template.Executable.Value = "/usr/bin/app";
      // The second run succeeds with an empty working directory, so an empty directory is not an
      // error.
      myScreen.Template.WorkingDirectory.Value = "";
      myScreen.Template.ProfilingType.Value = "Tracing";
      myScreen.StartProfiling.StartProfilingCommand.Execute(null);
      Assert.NotNull(myStarted);
      Assert.Empty(myScreen.StartProfiling.Validation.Errors.Value);
    }

    [Fact]
    public void WhatIsNoSetupIsNotRead()
    {
      // A missing file and an XML root with no setup both give null. An Argument element of type
      // "Remote" raises FormatException instead.
      Assert.Null(mySerializer.ReadConfigurationFromXml(FileSystemPath.Parse(myFile + ".missing")));
      File.WriteAllText(myFile, "<other />");
      Assert.Null(mySerializer.ReadConfigurationFromXml(FileSystemPath.Parse(myFile)));
      File.WriteAllText(myFile, "<root><Argument Type=\"Remote\" FileName=\"x\" /></root>");
      Assert.Throws<FormatException>(() => mySerializer.ReadConfigurationFromXml(FileSystemPath.Parse(myFile)));
    }
  }
}

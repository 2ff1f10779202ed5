/*
 * Tests the source page view model, the PDB options pipe and the open-in-Visual Studio action
 * against the fakes. Each test builds its own TabManager or options pipe over a per-instance Host,
 * opens a page or edits options, then drives properties and commands and checks what the fakes
 * recorded. The nested Settings, Ide and Context classes supply symbol-server settings, a single
 * IDE instance that owns /src/C.cs, and a data context that hands the OpenInVisualStudioComponent
 * to the handler.
 */
using JetBrains.Application.Components;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JetBrains.Application.DataContext;
using JetBrains.Common.DevenvGateway.Interface;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.SourceView.SourceModel;
using JetBrains.SourceView.SourceServices.Interface;
using JetBrains.SourceView.SourceServices.Interface.TextEditor;
using JetBrains.SourceView.ViewModels.Actions;
using JetBrains.SourceView.ViewModels.Options;
using JetBrains.SourceView.ViewModels.ShellComponents;
using JetBrains.SourceView.ViewModels.ViewModel.Interface;
using JetBrains.SourceView.ViewModels.ViewModel.Interface.Inner;
using JetBrains.SourceView.ViewModels.ViewModel.Options;
using JetBrains.Util;
using Xunit;

namespace Tests.SourceView
{
  public class SourcePageTests
  {
    /// <summary>
    /// xUnit creates a class instance per test, so each test's Host starts with an empty Log.
    /// </summary>
    private readonly Host myHost = new Host();

    /// <summary>
    /// Original path /build/C.cs, local path /src/C.cs and no measured ranges. The
    /// ChecksumsMismatch status is what produces the warning hint checked below.
    /// </summary>
    private static SourceCodeFile File(string text) =>
      new SourceCodeFile(FileSystemPath.Parse("/build/C.cs"), FileSystemPath.Parse("/src/C.cs"), text, new IMeasureRange[0], SourceSuspiciousStatus.ChecksumsMismatch);

    [Fact]
    public void ASourceTabShowsTheFileAndItsIlOnRequest()
    {
      var tabs = new TabManager(Lifetime.Eternal, myHost);
      // A single IL instruction is enough for IlCodeIsAvailable to become true.
      var page = new SourcePage { Source = File("class C {}"), MethodInstructions = new List<IMethodIlInstruction> { new MethodIlInstruction(0, "ret") } };
      var vm = tabs.Open<ISourcePageViewModel>(page);
      var header = (ISourceHeaderViewModel) vm.TitleViewModel;

      Assert.Equal("Source file checksum mismatches PDB file: collisions are possible", vm.WarningHint.Value);
      Assert.True(header.IlCodeIsAvailable.Value);
      header.ShowIlCode.Value = true;
      // Turning on IL shows the same file again with showIl true. Distinct drops repeated displays
      // of an identical pair, leaving false then true.
      Assert.Equal(new[] { (page.Source, false), (page.Source, true) }, tabs.Viewer.Shown.Distinct());
      Assert.Equal(7, tabs.SelectedMethodInfo.Line);
    }

    [Fact]
    public void PdbOptionsEditTheSymbolServerAndSaveOnlyAValidUrl()
    {
      var settings = new Settings();
      // Settings is passed twice because it implements both interfaces the pipe needs.
      var pipe = PdbOptionsPipe.Build(Lifetime.Eternal, settings, settings);
      var options = ((PdbOptionsViewModel) pipe.ViewModel).PdbServerOptions.ToList();

      Assert.Equal(new[] { "Server(s) defined in __NT__SYMBOL__PATH", "Custom source server", "Don't use symbol server" }, options.Select(o => o.Caption));
      // Six NT symbol path servers yield only the first four, joined by "\n", followed by "...".
      Assert.Equal("a\nb\nc\nd\n...", options[0].ServersDetails);
      Assert.True(options[2].IsSelected.Value);
      options[1].IsSelected.Value = true;
      // CustomSourceServer starts as "", so choosing Custom gives an empty-URL error and makes the
      // pipe invalid until a URL is typed.
      Assert.Equal("Please specify non-empty URL", options[1].ServerUrlError.Value);
      Assert.False(pipe.IsValid.Value);
      options[1].ServerUrl.Value = "http://sources";
      Assert.True(pipe.IsValid.Value);
      // Saving writes both the chosen provider and the URL back into Settings.
      pipe.SaveSignal.Fire();
      Assert.Equal(SourceSymbolServerType.Custom, settings.SelectedProvider.Value);
      Assert.Equal("http://sources", settings.CustomSourceServer.Value);
      options[0].IsSelected.Value = true;
      // Reset returns the selection to the saved Custom provider, undoing the unsaved switch to
      // the first option.
      pipe.ResetSignal.Fire();
      Assert.True(options[1].IsSelected.Value);
    }

    [Fact]
    public void OpenInVisualStudioOpensTheSelectedFunctionInTheIdeThatHasItsFile()
    {
      var ide = new Ide();
      var lifetime = new LifetimeDefinition();
      var tabs = new TabManager(lifetime.Lifetime, myHost, ide);
      tabs.Open<ISourcePageViewModel>(new SourcePage { Source = File("class C {}"), MethodInstructions = new List<IMethodIlInstruction>() });
      var handler = new OpenFileInVisualStudioActionHandler();
      var context = new Context { Component = tabs.OpenInVisualStudio };

      // Update is polled up to 50 times with 100 ms pauses, about five seconds, until the handler
      // reports it can run. Execute is then called whether or not it ever did.
      for (var i = 0; i < 50 && !handler.Update(context, null, null); i++) Thread.Sleep(100);
      handler.Execute(context, null);
      lifetime.Terminate();
      Assert.Equal(new[] { "/src/C.cs:7:3" }, ide.Opened);
    }

    private sealed class Settings : JetBrains.SourceView.SourceModel.FolderMapping.IFolderMappingManagerNotifyOnChange, IExternalSourcesSupportInfo
    {
      public IProperty<string> CustomSourceServer { get; } = new Property<string>("url", "");
      public IProperty<bool> DownloadSources { get; } = new Property<bool>("download");
      public IProperty<SourceSymbolServerType> SelectedProvider { get; } = new Property<SourceSymbolServerType>("server");
      public IEnumerable<string> NtSymbolPathSourceServers { get; } = new[] { "a", "b", "c", "d", "e", "f" };
      public void Show() { }
    }

    private sealed class Ide : IDevenvGateway, IDevenvGatewayInstance
    {
      public readonly List<string> Opened = new List<string>();
      public IEnumerable<IDevenvGatewayInstance> GetIdeInstances(Lifetime lifetime) => new[] { this };
      public bool IsAlive => true;
      /// <summary>
      /// Only the local path counts as a project item, so only this file can be opened in this IDE.
      /// </summary>
      public bool HasProjectItem(string fullPath) => fullPath == "/src/C.cs";
      public void OpenInEditor(string fullPath, int line, int column) => Opened.Add(fullPath + ":" + line + ":" + column);
    }

    private sealed class Context : IDataContext, IComponentContainer
    {
      public object Component;
      public T TryGetComponent<T>() where T : class => Component as T;

      /// <summary>
      /// Only the factoring container constant returns this object, from which the handler gets the
      /// component through TryGetComponent; every other constant yields null.
      /// </summary>
      public T GetData<T>(DataConstant<T> constant) where T : class =>
        constant.Id == ApplicationDataConstants.ComponentContainerForFactoring.Id ? (T) (object) this : null;
    }
  }
}

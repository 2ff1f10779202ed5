using System;
using System.Collections.Generic;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.DataFlow;
using JetBrains.Metadata.Debug.Pdb;
using JetBrains.SourceView.SourceModel.Pdb;
using JetBrains.Util;

namespace JetBrains.SourceView.SourceModel.FolderMapping
{
  /// <summary>
  /// The folder substitutions the user made and the download and decompiler switches; the viewer
  /// sets no symbol server, so no symbol file is downloaded.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class FolderMappingManager : IFolderMappingManager
  {
    private readonly Lazy<ISourceViewUiManager> myUi;
    private readonly List<(string Source, string Target, bool Enabled)> mySubstitutions = new List<(string, string, bool)>();

    public FolderMappingManager(Lazy<ISourceViewUiManager> ui) { myUi = ui; }

    public IProperty<bool> DownloadSources { get; } = new Property<bool>("DownloadSources");
    public IProperty<bool> DecompileSources { get; } = new Property<bool>("DecompileSources");

    public PdbDownloadResult DownloadPdb(IDebugAssemblyInfo info) => new PdbDownloadResult(DownloadState.PdbNotFound, "No symbol server is set.");

    /// <summary>
    /// The folder of the file the user chose stands for the folder of the original file.
    /// </summary>
    public void ProcessFindFileDialog(FileSystemPath originalFileName)
    {
      var target = myUi.Value.AskNewFileLocation(originalFileName);
      if (target == null) return;
      AddSubstitution(originalFileName.Parent.FullPath, FileSystemPath.Parse(target).Parent.FullPath, true);
      SettingsChanged();
    }

    public void AddSubstitution(string source, string target, bool enabled) => mySubstitutions.Add((source, target, enabled));

    public void SettingsChanged() => OnSettingsChanged?.Invoke(this, EventArgs.Empty);

    public event EventHandler OnSettingsChanged;
  }
}

/*
 * Provides the source view's user prompts and background tasks. File and folder pickers go through
 * the lazily resolved common file dialogs, and tasks run on the UI task executor's free-threaded
 * runner.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.Progress;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.UI.Controls.FileSystem;
using JetBrains.Application.UI.Progress;
using JetBrains.SourceView.SourceModel;
using JetBrains.UI.StdApplicationUI;
using JetBrains.Util;
using IWin32Window = System.Windows.Forms.IWin32Window;

namespace JetBrains.SourceView.ViewModels.ShellComponents
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class SourceViewUiManager : ISourceViewUiManager
  {
    private const string StandardSymbolFileMaskName = @"Symbol Files";
    private const string SourceFileMaskTemplateName = @"Source Files";
    private readonly string[] StandardSymbolFileMask = new[] { "pdb", "*" };
    private readonly string[] SourceFileMaskTemplate = new[] { "{0}", "*" };
    private readonly IMainWindow myMainWindow;
    private readonly UITaskExecutor myTaskExecutor;
    private readonly Lazy<ICommonFileDialogs> myCommonFileDialogs;

    /// <summary>
    /// The main window is optional and may be null; AskRootFolderToSearchIn allows for that.
    /// </summary>
    public SourceViewUiManager([Optional] IMainWindow mainWindow, UITaskExecutor taskExecutor, Lazy<ICommonFileDialogs> commonFileDialogs)
    {
      myMainWindow = mainWindow;
      myTaskExecutor = taskExecutor;
      myCommonFileDialogs = commonFileDialogs;
    }

    /// <summary>
    /// The filter follows the requested file's extension. For example, "x.pdb" gives a "pdb" filter
    /// named Symbol Files, while "Foo.cs" gives ".cs", trimmed to "cs", under Source Files. The
    /// comparison with ".pdb" is exact, so ".PDB" takes the source branch. An all-files filter is
    /// always second. Returns the chosen path's FullPath, or null when the dialog returns no path.
    /// </summary>
    public string AskNewFileLocation(FileSystemPath name)
    {
      string ext = name.ExtensionWithDot;
      var isPdb = ext == ".pdb";
      
      return myCommonFileDialogs.Value
                     .BrowseForOpenFile(
                               isPdb
                                 ? "Open Symbol File"
                                 : "Open Source File"
                               , new[]
                                 {isPdb
                                   ? new ChooseFileType("pdb", StandardSymbolFileMaskName)
                                   : new ChooseFileType(ext.TrimStart('.'), SourceFileMaskTemplateName),
                                   ChooseFileType.AllFiles
                                 }, 
                               name)?.FullPath;
    }

    public FileSystemPath AskRootFolderToSearchIn(FileSystemPath preselectedFolder)
    {
      // An owner window is attached only under Windows, and only when a main window exists and
      // yields an active Win32 window; otherwise the dialog gets a null owner.
      var window = PlatformUtil.IsRunningUnderWindows ? myMainWindow?.TryGetActiveWin32Window() : null;
      return myCommonFileDialogs.Value
                     .BrowseForFolder("Choose a Folder to Search For Source Files", preselectedFolder
                                                       , window != null ? new WindowsWindowOwner(null, window) : null);
    }

    public void ExecuteUiTask([NotNull] string taskName, TaskCancelable cancelable, [NotNull] Action<IProgressIndicator> action)
    {
      myTaskExecutor.FreeThreaded.ExecuteTask(taskName, TaskCancelable.Yes, action);
    }
  }
}

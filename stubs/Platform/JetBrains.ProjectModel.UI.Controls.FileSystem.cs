// Stand-in for the maker's "locate file" service: shows a file in the system's file manager.
using System;
using System.Diagnostics;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Util;

namespace JetBrains.ProjectModel.UI.Controls.FileSystem
{
  public interface ICommonLocateFile
  {
    string LocateActionName();
    void LocateFile(FileSystemPath path);
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class CommonLocateFile : ICommonLocateFile
  {
    public string LocateActionName() => "Locate Snapshot File";

    /// <summary>
    /// On Windows the file is selected in Explorer; elsewhere its folder is opened.
    /// </summary>
    public void LocateFile(FileSystemPath path)
    {
      if (System.Environment.OSVersion.Platform == PlatformID.Win32NT)
        Process.Start("explorer.exe", $"/select,\"{path.FullPath}\"");
      else
        Process.Start("xdg-open", $"\"{path.Parent.FullPath}\"");
    }
  }
}

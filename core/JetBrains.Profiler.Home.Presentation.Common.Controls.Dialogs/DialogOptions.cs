using System;
using System.Collections.Generic;

namespace JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs
{
  /// <summary>
  /// The buttons and icon of a message box, as the system's message box takes them.
  /// </summary>
  [Flags]
  public enum MessageBoxOptions
  {
    OK = 0x0,
    OKCancel = 0x1,
    YesNo = 0x4,
    IconError = 0x10,
    IconWarning = 0x30,
    IconInformation = 0x40
  }

  /// <summary>
  /// The title and the size of a dialog's client area.
  /// </summary>
  public class DialogOptions
  {
    public string WindowTitle { get; set; }
    public double WindowWidth { get; set; }
    public double WindowHeight { get; set; }
  }

  public class WizardOptions : DialogOptions
  {
  }

  /// <summary>
  /// A named file type and its extensions ("*" for any).
  /// </summary>
  public class FileDialogFilter
  {
    public string Name { get; set; }
    public List<string> Extensions { get; set; }
  }

  public class OpenFolderDialogOptions
  {
    public string Title { get; set; }

    /// <summary>
    /// The folder the picker starts in.
    /// </summary>
    public string Directory { get; set; }
  }

  public class SaveFileDialogOptions : OpenFolderDialogOptions
  {
    public List<FileDialogFilter> Filters { get; set; }
  }

  public class OpenFileDialogOptions : SaveFileDialogOptions
  {
    public string InitialFileName { get; set; }
  }
}

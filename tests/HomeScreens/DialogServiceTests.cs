/*
 * A fake object serves as both the common file dialogs and the modal state. It records the title,
 * file types and initial directory of each dialog call and returns the preset Answer.
 * DialogService is built on top of it. The tests check four things: filters become ChooseFileType
 * entries, the chosen path comes back as a string, no options give empty types and no directory,
 * and a null answer, as from a cancel, gives null. A directory containing a NUL character also
 * arrives as no directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Application.Environment;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Components.UIApplication;
using JetBrains.Application.UI.Controls.FileSystem;
using JetBrains.Common.UI.WPF.UIInteractive;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Home.GUI.WPF.Services;
using JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs;
using JetBrains.Util;
using Xunit;

namespace Tests.HomeScreens
{
  public class DialogServiceTests
  {
    private sealed class Dialogs : ICommonFileDialogs, IApplicationModalState
    {
      /// <summary>
      /// Holds one entry per dialog call, in call order; the folder dialog records null types.
      /// </summary>
      public readonly List<(string Title, ChooseFileType[] Types, FileSystemPath Directory)> Calls = new List<(string, ChooseFileType[], FileSystemPath)>();
      public FileSystemPath Answer;

      public FileSystemPath BrowseForSaveFile(string title, ChooseFileType[] fileTypes, FileSystemPath initialDirectory, string initialFileName) =>
        Record(title, fileTypes, initialDirectory);

      public FileSystemPath BrowseForOpenFile(string title, ChooseFileType[] fileTypes, FileSystemPath initialDirectory) =>
        Record(title, fileTypes, initialDirectory);

      public FileSystemPath BrowseForFolder(string title, FileSystemPath initialDirectory, string description) =>
        Record(title, null, initialDirectory);

      /// <summary>
      /// Returning a zero handle means the dialogs get no owner window.
      /// </summary>
      public IntPtr GetDialogOwnerHandle(IThreading threading, IMainWindow mainWindow) => IntPtr.Zero;

      private FileSystemPath Record(string title, ChooseFileType[] types, FileSystemPath directory)
      {
        Calls.Add((title, types, directory));
        return Answer;
      }
    }

    /// <summary>
    /// A new service is made for each call, but all of them share the same Dialogs, so Calls
    /// gathers every call made in a test.
    /// </summary>
    private static DialogService Service(Dialogs dialogs) =>
      new DialogService(Lifetime.Eternal, dialogs, new HostWindowBranding("test"), new JetThreading(), dialogs, new TopLevelControlFactory());

    [Fact]
    public async Task FiltersBecomeFileTypesAndTheChosenPathIsReturned()
    {
      var dialogs = new Dialogs {Answer = FileSystemPath.Parse("/tmp/a.xml")};
      var options = new OpenFileDialogOptions
      {
        Title = "Open", Directory = "/tmp",
        Filters = new List<FileDialogFilter>
        {
          new FileDialogFilter {Name = "Executable and Library Files", Extensions = new List<string> {"exe", "dll"}},
          new FileDialogFilter {Name = "All Files", Extensions = new List<string> {"*"}}
        }
      };

      // The same options go to an open dialog and then to a save dialog, and the loop below checks
      // both recorded calls.
      Assert.Equal("/tmp/a.xml", await Service(dialogs).ShowOpenFileDialog(null, options));
      Assert.Equal("/tmp/a.xml", await Service(dialogs).ShowSaveFileDialog(null, options));

      foreach (var call in dialogs.Calls)
      {
        Assert.Equal(("Open", "/tmp"), (call.Title, call.Directory.FullPath));
        // Each filter becomes one file type with the same name and extensions; for example,
        // extensions exe and dll read "Executable and Library Files: exe dll".
        Assert.Equal(new[] {"Executable and Library Files: exe dll", "All Files: *"},
          call.Types.Select(t => $"{t.Name}: {string.Join(" ", t.Extensions)}"));
      }
    }

    [Fact]
    public async Task NoOptionsGiveNoFileTypesNoFolderAndACancelGivesNull()
    {
      var dialogs = new Dialogs();

      // Answer is left null, as a cancelled dialog returns, so each call gives null.
      Assert.Null(await Service(dialogs).ShowSaveFileDialog());
      Assert.Null(await Service(dialogs).ShowOpenFolderDialog(null, new OpenFolderDialogOptions {Directory = "bad\0path"}));

      // A call made without options records an empty array of types, not null.
      Assert.Empty(dialogs.Calls[0].Types);
      // Both calls record a null directory: the first had none, and the second's "bad\0path"
      // contains a NUL character.
      Assert.All(dialogs.Calls, call => Assert.Null(call.Directory));
    }
  }
}

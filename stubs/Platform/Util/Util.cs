// Stand-in for the maker's utility library: paths, strings and message boxes.
using System;
using System.Collections.Generic;
using System.IO;

namespace JetBrains.Util
{
  public sealed class FileSystemPath
  {
    public static readonly FileSystemPath Empty = new FileSystemPath("");

    private FileSystemPath(string path) { FullPath = path; }

    public string FullPath { get; }

    public bool IsEmpty => FullPath.Length == 0;

    public string Name => Path.GetFileName(FullPath);

    public FileSystemPath Parent => Parse(Path.GetDirectoryName(FullPath) ?? "");

    public bool ExistsFile => !IsEmpty && File.Exists(FullPath);

    public bool ExistsDirectory => !IsEmpty && Directory.Exists(FullPath);

    public static FileSystemPath Parse(string path, FileSystemPathInternStrategy strategy) => Parse(path);

    public static FileSystemPath Parse(string path) =>
      string.IsNullOrEmpty(path) ? Empty : new FileSystemPath(Path.GetFullPath(path));

    public FileSystemPath Combine(string relative) => Parse(Path.Combine(FullPath, relative));

    public override string ToString() => FullPath;

    public override bool Equals(object obj) => obj is FileSystemPath other && other.FullPath == FullPath;

    public override int GetHashCode() => FullPath.GetHashCode();

    public static bool operator ==(FileSystemPath left, FileSystemPath right) => Equals(left, right);

    public static bool operator !=(FileSystemPath left, FileSystemPath right) => !Equals(left, right);
  }

  public enum FileSystemPathInternStrategy
  {
    Default
  }

  public static class PlatformUtil
  {
    public static bool IsRunningOnCore => System.Runtime.InteropServices.RuntimeInformation.FrameworkDescription.StartsWith(".NET Core")
                                          || System.Runtime.InteropServices.RuntimeInformation.FrameworkDescription.StartsWith(".NET ");

    /// <summary>
    /// Paths and processes behave as on Unix.
    /// </summary>
    public static bool ShouldBeSimilarToUnixExecution { get; set; }
  }

  public static class CollectionUtil
  {
    public static int IndexOf<T>(this IReadOnlyList<T> list, T item)
    {
      for (var i = 0; i < list.Count; i++)
        if (Equals(list[i], item)) return i;
      return -1;
    }
  }

  public static class StringUtil
  {
    public static bool IsEmpty(string value) => string.IsNullOrEmpty(value);
  }

  /// <summary>
  /// On the console engine a message box prints its caption and text.
  /// </summary>
  public static class MessageBox
  {
    /// <summary>
    /// Set by a UI engine to show the message in a window too.
    /// </summary>
    public static Action<string, string> Presenter { get; set; }

    public static void ShowError(string text, string caption) => Show(caption, text);

    public static void ShowInfo(string text, string caption) => Show(caption, text);

    private static void Show(string caption, string text)
    {
      Console.WriteLine($"{caption}{Environment.NewLine}{text}");
      Presenter?.Invoke(caption, text);
    }
  }
}

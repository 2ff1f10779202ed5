// Stand-in for the maker's utility library: paths, strings and message boxes.
using System;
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

    public static FileSystemPath Parse(string path) =>
      string.IsNullOrEmpty(path) ? Empty : new FileSystemPath(Path.GetFullPath(path));

    public FileSystemPath Combine(string relative) => Parse(Path.Combine(FullPath, relative));

    public override string ToString() => FullPath;

    public override bool Equals(object obj) => obj is FileSystemPath other && other.FullPath == FullPath;

    public override int GetHashCode() => FullPath.GetHashCode();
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
    public static void ShowError(string text, string caption) => Show(caption, text);

    public static void ShowInfo(string text, string caption) => Show(caption, text);

    private static void Show(string caption, string text)
    {
      Console.WriteLine($"{caption}{Environment.NewLine}{text}");
    }
  }
}

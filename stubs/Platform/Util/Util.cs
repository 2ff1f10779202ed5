// Stand-in for the maker's utility library: paths, strings and message boxes.
using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Interop.WinApi;

namespace JetBrains.Util
{
  public sealed class FileSystemPath
  {
    public static readonly FileSystemPath Empty = new FileSystemPath("");

    private FileSystemPath(string path) { FullPath = path; }

    public string FullPath { get; }

    public bool IsEmpty => FullPath.Length == 0;

    public string Name => Path.GetFileName(FullPath);

    public string ExtensionWithDot => Path.GetExtension(FullPath);

    public FileSystemPath Parent => Parse(Path.GetDirectoryName(FullPath) ?? "");

    public FileSystemPath Directory => Parent;

    public bool ExistsFile => !IsEmpty && File.Exists(FullPath);

    public bool ExistsDirectory => !IsEmpty && System.IO.Directory.Exists(FullPath);

    public bool IsUnc => FullPath.StartsWith(@"\\");

    public bool IsAbsolute => !IsEmpty && Path.IsPathRooted(FullPath);

    public bool IsNotEmpty => !IsEmpty;

    /// <summary>
    /// A path this system could name: not empty, no character that paths may not hold.
    /// </summary>
    public bool IsValidOnCurrentOS => !IsEmpty && FullPath.IndexOfAny(Path.GetInvalidPathChars()) < 0;

    public byte[] ReadAllBytes() => File.ReadAllBytes(FullPath);

    public Stream OpenFileForWriting() => File.Create(FullPath);

    /// <summary>
    /// An invalid path gives the empty path.
    /// </summary>
    public static FileSystemPath TryParse(string path, FileSystemPathInternStrategy strategy = FileSystemPathInternStrategy.INTERN)
    {
      try
      {
        return Parse(path);
      }
      catch (Exception e) when (e is ArgumentException || e is NotSupportedException || e is PathTooLongException)
      {
        return Empty;
      }
    }

    public static FileSystemPath Parse(string path, FileSystemPathInternStrategy strategy) => Parse(path);

    public static FileSystemPath Parse(string path) =>
      string.IsNullOrEmpty(path) ? Empty : new FileSystemPath(Path.GetFullPath(path));

    public FileSystemPath Combine(string relative) => Parse(Path.Combine(FullPath, relative));

    public string NameWithoutExtension => Path.GetFileNameWithoutExtension(FullPath);

    public enum Existence
    {
      Missing,
      File,
      Directory
    }

    public Existence Exists => ExistsFile ? Existence.File : ExistsDirectory ? Existence.Directory : Existence.Missing;

    /// <summary>
    /// The extension is given without its leading dot.
    /// </summary>
    public FileSystemPath ChangeExtension(string extension) => Parse(Path.ChangeExtension(FullPath, extension));

    public override string ToString() => FullPath;

    public override bool Equals(object obj) => obj is FileSystemPath other && other.FullPath == FullPath;

    public override int GetHashCode() => FullPath.GetHashCode();

    public static bool operator ==(FileSystemPath left, FileSystemPath right) => Equals(left, right);

    public static bool operator !=(FileSystemPath left, FileSystemPath right) => !Equals(left, right);
  }

  public enum FileSystemPathInternStrategy
  {
    Default,
    INTERN
  }

  public struct Pair<TFirst, TSecond>
  {
    public Pair(TFirst first, TSecond second)
    {
      First = first;
    }

    public TFirst First { get; }
  }

  public static class Pair
  {
    public static Pair<TFirst, TSecond> Of<TFirst, TSecond>(TFirst first, TSecond second) => new Pair<TFirst, TSecond>(first, second);
  }

  public static class PropertyValueEx
  {
    public static T GetValue<T>(this JetBrains.DataFlow.IProperty<T> property) => property.Value;
  }

  public static class PlatformUtil
  {
    public static bool IsRunningOnCore => System.Runtime.InteropServices.RuntimeInformation.FrameworkDescription.StartsWith(".NET Core")
                                          || System.Runtime.InteropServices.RuntimeInformation.FrameworkDescription.StartsWith(".NET ");

    /// <summary>
    /// Paths and processes behave as on Unix.
    /// </summary>
    public static bool ShouldBeSimilarToUnixExecution { get; set; }

    public static bool IsRunningUnderWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;
  }

  public static class CollectionUtil
  {
    public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
      foreach (var item in new List<T>(items)) collection.Add(item);
    }

    public static void ForEach<T>(IEnumerable<T> items, Action<T> action)
    {
      foreach (var item in items) action(item);
    }

    /// <summary>
    /// The items in the order the comparison gives.
    /// </summary>
    public static IEnumerable<T> TopoSort<T>(this IEnumerable<T> items, Comparison<T> comparison)
    {
      var list = new List<T>(items);
      list.Sort(comparison);
      return list;
    }

    public static int IndexOf<T>(this IReadOnlyList<T> list, T item)
    {
      for (var i = 0; i < list.Count; i++)
        if (Equals(list[i], item)) return i;
      return -1;
    }
  }

  public static class FileSystemPathEx
  {
    public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

    public static bool IsNullOrEmpty(this FileSystemPath path) => path == null || path.IsEmpty;
  }

  public static class XmlUtil
  {
    /// <summary>
    /// The first child element of that name, or null.
    /// </summary>
    public static System.Xml.XmlElement SelectSingleElement(this System.Xml.XmlNode node, string name) =>
      node.SelectSingleNode(name) as System.Xml.XmlElement;
  }

  public static class StringUtil
  {
    public static bool IsNullOrEmpty(string value) => string.IsNullOrEmpty(value);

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

    /// <summary>
    /// Set by a UI engine to ask in a window instead of on the console: given the caption, the text
    /// and the system's MB_ flags, it gives the system's code of the button chosen.
    /// </summary>
    public static Func<string, string, int, DialogBoxCommandId> Asker { get; set; }

    public static void ShowError(string text, string caption) => Show(caption, text);

    public static void ShowInfo(string text, string caption) => Show(caption, text);

    public static void ShowError(string text) => Show("Error", text);

    public static void ShowInfo(string text) => Show("Information", text);

    public static bool? ShowYesNoCancel(string text) => ShowYesNoCancel(text, "Question", IntPtr.Zero);

    /// <summary>
    /// Asks the asker (Yes, No, Cancel and a question mark), else on the console: an answer starting
    /// with y gives true, with n false, anything else (Cancel) null.
    /// </summary>
    public static bool? ShowYesNoCancel(string text, string caption, IntPtr owner)
    {
      if (Asker != null)
      {
        var id = Asker(caption, text, 0x23);
        return id == DialogBoxCommandId.IDYES ? true : id == DialogBoxCommandId.IDNO ? false : (bool?) null;
      }
      Show(caption, text + " [y/n/C]");
      var answer = Console.ReadLine()?.Trim() ?? "";
      if (answer.StartsWith("y", StringComparison.OrdinalIgnoreCase)) return true;
      if (answer.StartsWith("n", StringComparison.OrdinalIgnoreCase)) return false;
      return null;
    }

    /// <summary>
    /// Asks the asker (Yes and No, the default one second when it is No), else on the console; an
    /// empty answer or a closed input gives the default button.
    /// </summary>
    public static bool ShowYesNo(string text, string caption, IntPtr owner, bool defaultButton)
    {
      if (Asker != null) return Asker(caption, text, defaultButton ? 0x24 : 0x124) == DialogBoxCommandId.IDYES;
      Show(caption, text + (defaultButton ? " [Y/n]" : " [y/N]"));
      var answer = Console.ReadLine()?.Trim();
      return string.IsNullOrEmpty(answer) ? defaultButton : answer.StartsWith("y", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Asks the asker, else on the console, with the buttons the options name (the system's MB_
    /// flags); returns the system's code of the button chosen, the first one when the answer is empty.
    /// </summary>
    public static unsafe DialogBoxCommandId ShowCore(void* owner, string text, string caption, Enum options)
    {
      if (Asker != null) return Asker(caption, text, Convert.ToInt32(options));
      var buttons = Convert.ToInt32(options) & 0xF;
      var yesNo = buttons == 4;
      Show(caption, text + (yesNo ? " [Y/n]" : buttons == 1 ? " [OK/cancel]" : ""));
      var answer = buttons == 0 ? "" : Console.ReadLine()?.Trim() ?? "";
      var first = answer.Length == 0 || answer.StartsWith(yesNo ? "y" : "o", StringComparison.OrdinalIgnoreCase);
      return yesNo ? (first ? DialogBoxCommandId.IDYES : DialogBoxCommandId.IDNO) : first ? DialogBoxCommandId.IDOK : DialogBoxCommandId.IDCANCEL;
    }

    private static void Show(string caption, string text)
    {
      Console.WriteLine($"{caption}{Environment.NewLine}{text}");
      Presenter?.Invoke(caption, text);
    }
  }
}

namespace JetBrains.Util.dataStructures
{
  /// <summary>
  /// A value that several holders share and change.
  /// </summary>
  public sealed class Boxed<T>
  {
    public Boxed(T value) { Value = value; }

    public T Value { get; set; }
  }
}

namespace JetBrains.Util.Threading.Tasks
{
  /// <summary>
  /// The namespace of the maker's task helpers; the kept files name it and call none of them.
  /// </summary>
  public enum TaskPriority
  {
    Normal
  }

  internal static class TaskHelpers
  {
  }
}

namespace JetBrains.Util
{
  /// <summary>
  /// A span of text offsets [StartOffset, EndOffset).
  /// </summary>
  public struct TextRange
  {
    public static readonly TextRange InvalidRange = new TextRange(-1, -1);

    public TextRange(int startOffset, int endOffset)
    {
      StartOffset = startOffset;
      EndOffset = endOffset;
    }

    public int StartOffset { get; }
    public int EndOffset { get; }
    public int Length => EndOffset - StartOffset;
    public bool IsValid => StartOffset >= 0 && StartOffset <= EndOffset;

    /// <summary>
    /// True for an offset inside the range or at its end.
    /// </summary>
    public bool Contains(int offset) => StartOffset <= offset && offset <= EndOffset;

    public bool IsLeftTo(int offset) => EndOffset <= offset;

    public TextRange ExtendRight(int length) => new TextRange(StartOffset, EndOffset + length);

    public TextRange Shift(int delta) => new TextRange(StartOffset + delta, EndOffset + delta);

    public override string ToString() => $"({StartOffset}-{EndOffset})";
  }

  public static class Lazy
  {
    public static Lazy<T> Create<T>(Func<T> factory) => new Lazy<T>(factory);
  }
}

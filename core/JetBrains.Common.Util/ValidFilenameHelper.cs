using System.IO;
using System.Linq;

namespace JetBrains.Common.Util
{
  public static class ValidFilenameHelper
  {
    /// <summary>
    /// The name with each character that a file name cannot hold replaced by an underscore.
    /// </summary>
    public static string BuildValidFileName(string name) =>
      new string((name ?? "").Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == '/' || c == '\\' ? '_' : c).ToArray());
  }
}

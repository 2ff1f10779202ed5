using System.IO;
using System.Linq;

namespace JetBrains.Common.Util
{
  public static class ValidFilenameHelper
  {
    /// <summary>
    /// The name with each character that a file name may not hold replaced by '_'.
    /// </summary>
    public static string BuildValidFileName(string name)
    {
      var invalid = Path.GetInvalidFileNameChars();
      return new string((name ?? "").Select(c => invalid.Contains(c) ? '_' : c).ToArray());
    }
  }
}

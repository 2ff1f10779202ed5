using JetBrains.Application;
using JetBrains.Application.Parts;

namespace JetBrains.Common.Util.Shell.IconExtractor
{
  /// <summary>
  /// Extracts the icons of profiled programs; nothing here asks it.
  /// </summary>
  public interface IAsyncAppIconExtractor
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class AsyncAppIconExtractor : IAsyncAppIconExtractor
  {
  }
}

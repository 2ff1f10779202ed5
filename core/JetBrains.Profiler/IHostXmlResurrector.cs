using JetBrains.Application;
using JetBrains.Application.Parts;

namespace JetBrains.Profiler
{
  /// <summary>
  /// Reads hosts back from the XML they were saved in; nothing here asks it.
  /// </summary>
  public interface IHostXmlResurrector
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class HostXmlResurrector : IHostXmlResurrector
  {
  }
}

/*
 * Reports that exceptions are not to be stored, through a StoreExceptions value fixed at false.
 */
using JetBrains.Application;
using JetBrains.Application.ExceptionReport;
using JetBrains.Application.Parts;

namespace JetBrains.dotTrace.Viewer.Components
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class ExceptionStorageBehavior : IExceptionStorageBehavior
  {
    public bool StoreExceptions
    {
      get { return false; }
    }
  }
}

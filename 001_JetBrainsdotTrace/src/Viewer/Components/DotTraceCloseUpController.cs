/*
 * Adds one optional veto to the application close check. A single subscriber registers a callback
 * for a lifetime, and CanClose succeeds only if the base check passes and the callback, when set,
 * returns true.
 */
using System;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Environment;
using JetBrains.Application.Parts;
using JetBrains.Lifetimes;

namespace JetBrains.dotTrace.Viewer.Components
{
  [ShellComponent(Instantiation.ContainerSyncPrimaryThread)]
  public class DotTraceCloseUpController : ApplicationCloseUpController
  {
    private Func<bool> myCallback;

    public DotTraceCloseUpController(Lifetime lifetime, [NotNull] ApplicationShutdownRequests shutdowner) :
      base(lifetime, shutdowner)
    {
    }

    /// <summary>
    /// A second subscription while one is active throws. The callback is cleared when its lifetime
    /// ends, which lets a new subscriber register.
    /// </summary>
    public void Subscribe(Lifetime lifetime, Func<bool> callback)
    {
      if (myCallback != null)
        throw new InvalidOperationException("Only one subscriber is allowed");

      lifetime.Bracket(() => myCallback = callback, () => myCallback = null);
    }

    public override bool CanClose()
    {
      return base.CanClose() && (myCallback == null || myCallback());
    }
  }
}

/*
 * Declares how a failed profiling start is reported and a handler that shows the message in a box
 * captioned with the product display name.
 */
using JetBrains.Annotations;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Util;

namespace JetBrains.DotTrace.Sessions.ShellComponents
{
  public interface ISessionErrorsHandler
  {
    void StartProfilingFailed([NotNull] string message);
  }

  /// <summary>
  /// Shows session errors in message boxes.
  /// </summary>
  public class MessageBoxErrorsHandler : ISessionErrorsHandler
  {
    [NotNull] private readonly IWindowBranding myWindowBranding;

    public MessageBoxErrorsHandler([NotNull] IWindowBranding windowBranding)
    {
      myWindowBranding = windowBranding;
    }

    /// <summary>
    /// The explicit implementation forwards to a protected virtual method, so a subclass changes
    /// the reaction by overriding it.
    /// </summary>
    void ISessionErrorsHandler.StartProfilingFailed(string message) => OnStartProfilingFailed(message);

    protected virtual void OnStartProfilingFailed(string message)
    {
      MessageBox.ShowError(message, myWindowBranding.ProductDisplayName);
    }
  }
}

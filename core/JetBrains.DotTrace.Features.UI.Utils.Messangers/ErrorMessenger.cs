/*
 * Shows an error message in a message box whose caption is the product display name from the
 * window branding.
 */
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Parts;
using JetBrains.Util;

namespace JetBrains.DotTrace.Features.UI.Utils.Messangers
{
  /// <summary>
  /// Tells the user about an error, under the product's name.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class ErrorMessenger
  {
    [NotNull] private readonly IWindowBranding myWindowBranding;

    public ErrorMessenger([NotNull] IWindowBranding windowBranding)
    {
      myWindowBranding = windowBranding;
    }

    /// <summary>
    /// The product name is read from the branding on each call, not kept from construction.
    /// </summary>
    public void ShowError([NotNull] string message) => MessageBox.ShowError(message, myWindowBranding.ProductDisplayName);
  }
}

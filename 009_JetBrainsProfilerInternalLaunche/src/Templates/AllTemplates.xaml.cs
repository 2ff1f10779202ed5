/*
 * Supplies the shared WPF resources as a shell component, built and sealed when it is constructed.
 * It also handles the copy action in those templates by passing it to the ControllerVM behind the
 * clicked element.
 */
namespace JetBrains.Profiler.InternalLauncher.Templates
{
  using System.Windows;
  using Application;
  using Common.UI.Shell;
  using JetBrains.Annotations;
  using JetBrains.Util;

  [ShellComponent]
  public partial class AllTemplates : ResourceDictionary, IPlatformResourceProvider
  {
    public AllTemplates([NotNull] ILogger logger) => ResourceProviderUtil.CreateAndSealResources(this, logger);

    public ResourceDictionary Resources => this;

    /// <summary>
    /// Assumes the sender's DataContext is a ControllerVM; it performs the same copy that Ctrl+C
    /// does in the controller window.
    /// </summary>
    private void OnCopyProcessInfo(object sender, RoutedEventArgs e) =>
      ((ControllerVM) ((FrameworkElement) sender).DataContext).CopyCurrentProcessInfoIntoClipboard();
  }
}

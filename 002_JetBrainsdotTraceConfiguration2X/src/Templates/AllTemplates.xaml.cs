/*
 * A resource dictionary that the shell creates on demand, loading its XAML and freezing its
 * freezable values when it is constructed. It then hands itself out as the resources the host
 * merges into its shared dictionary.
 */
using System.Windows;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Common.UI.Shell;
using JetBrains.Util;

namespace JetBrains.dotTrace.Configuration2Xml.Templates
{
  /// <summary>
  /// Interaction logic for AllTemplates.xaml
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public partial class AllTemplates : ResourceDictionary, IPlatformResourceProvider, IResourceProvider
  {
    public AllTemplates(ILogger logger)
    {
      ResourceProviderUtil.CreateAndSealResources(this, logger);
    }

    public ResourceDictionary Resources
    {
      get { return this; }
    }
  }
}

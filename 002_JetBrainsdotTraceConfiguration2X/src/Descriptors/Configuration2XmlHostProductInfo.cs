/*
 * Supplies the product name and icon the shell shows for this tool, passing the lazy host info,
 * packages and logger unchanged to DotTraceBaseProductInfo.
 */
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Components;
using JetBrains.Application.Environment;
using JetBrains.dotTrace.Configuration2Xml.resources;
using JetBrains.DotTrace.DataStructures;
using JetBrains.Util;
using JetBrains.Util.Media.Imaging;

namespace JetBrains.dotTrace.Configuration2Xml.Descriptors
{
  [EnvironmentComponent]
  public class Configuration2XmlHostProductInfo : DotTraceBaseProductInfo
  {
    public Configuration2XmlHostProductInfo(ILazy<HostInfo> hostInfo, ILazy<ApplicationPackages> apppkgs,
      ILogger logger) : base(hostInfo, apppkgs, logger)
    {
    }

    public override string ProductPresentableName => @"dotTrace Configuration2Xml";

    /// <summary>
    /// Being expression-bodied, the property reads the icon group again from the embedded resource
    /// stream on every access.
    /// </summary>
    public override ByteArrayIconGroup ProductIcon =>
      ByteArrayIconGroup.ReadFromStream(Resources.ProductIcon);
  }
}

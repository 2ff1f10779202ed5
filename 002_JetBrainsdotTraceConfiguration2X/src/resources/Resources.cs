/*
 * Opens the embedded product icon as a stream, or null when the assembly has no resource of that
 * name.
 */
using System.IO;

namespace JetBrains.dotTrace.Configuration2Xml.resources
{
  internal static class Resources
  {
    internal static Stream ProductIcon =>
      typeof(Resources).Assembly.GetManifestResourceStream("JetBrains.dotTrace.Configuration2Xml.resources.ProductIcon");
  }
}

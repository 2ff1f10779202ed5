/*
 * Registers, on the shell main thread, an updates descriptor that adds nothing to
 * EmptyUpdatesDescriptor.
 */
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Application.Updates;

namespace JetBrains.dotTrace.Configuration2Xml.Descriptors
{
  [ShellComponent(Instantiation.ShellMainThread)]
  public class Configuration2XmlUpdatesDescriptor : EmptyUpdatesDescriptor
  {
  }
}

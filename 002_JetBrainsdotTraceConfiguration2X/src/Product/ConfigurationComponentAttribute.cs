/*
 * Marks classes as configuration-level components. ConfigurationManager registers the parts
 * carrying this attribute into each per-configuration container nested in the shell.
 */
using System;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Parts;

namespace JetBrains.dotTrace.Configuration2Xml.Product
{
  [AttributeUsage(AttributeTargets.Class)]
  [MeansImplicitUse]
  [ComponentContainerNestedIn(typeof(ShellComponentAttribute))]
  public class ConfigurationComponentAttribute : ComponentAttribute
  {
    public ConfigurationComponentAttribute(Instantiation instantiation) : base(instantiation) { }
  }
}

/*
 * Saves a profile configuration as child elements of a given XML root and rebuilds it from them. A
 * polymorphic part keeps its kind in a Type attribute and its fields as attributes; enums are
 * stored by name. Writing skips attributes whose value is null, and reading maps a missing
 * attribute back to null, or to a thrown InvalidOperationException where the field cannot be null.
 * A missing element leaves its property as it was.
 */
using System;
using System.Xml;
using JetBrains.Annotations;
using JetBrains.Profiler.Configuration.Info;
using JetBrains.Profiler.Configuration.Options;
using JetBrains.Profiler.Windows.Argument;
using JetBrains.Profiler.Windows.HostParameters;
using JetBrains.Profiler.Windows.Info;
using JetBrains.Profiler.Windows.Options;

namespace JetBrains.Profiler.Configuration
{
  /// <summary>
  /// One child element of the root a part of the configuration; a part that is null is not written
  /// and stays null when read.
  /// </summary>
  public partial class ProfileConfiguration
  {
    public void WriteToXml([NotNull] XmlElement root)
    {
      // An argument of any other kind writes no element; host parameters other than local ones are
      // handled the same way.
      if (Argument is StandaloneArgument argument)
        Add(root, "Argument", "Standalone", ("FileName", argument.FileName), ("Arguments", argument.Arguments),
          ("WorkingDirectory", argument.WorkingDirectory));
      // The enum is stored by name, so LineByLine is written as MeasureType="LineByLine".
      if (Info is PerformanceInfo performance)
        Add(root, "Info", "Performance", ("MeasureType", performance.MeasureType.ToString()));
      else if (Info is TimelineInfo)
        Add(root, "Info", "Timeline");
      if (HostParameters is LocalHostParameters local)
        Add(root, "HostParameters", "Local", ("CanShowElevationDialog", XmlConvert.ToString(local.CanShowElevationDialog)));
      if (HostOptions != null)
        Add(root, "HostOptions", null, ("ReprofileDisableReason", HostOptions.ReprofileDisableReason.ToString()));
      if (CoreOptions != null)
        Add(root, "CoreOptions", null, ("ControlKind", CoreOptions.ControlKind.ToString()),
          ("CoreLogMask", CoreOptions.CoreLogMask?.ToString()));
    }

    /// <summary>
    /// Reads what <see cref="WriteToXml"/> wrote; an unknown kind of a part throws.
    /// </summary>
    public void ReadFromXml([NotNull] IHostManager hostManager, [NotNull] XmlElement root)
    {
      // The indexer gives the first child element of that name; the argument is built before Kind
      // checks its Type.
      if (root["Argument"] is XmlElement argument)
        Argument = Kind(argument, "Standalone", new StandaloneArgument
        {
          FileName = Get(argument, "FileName"),
          Arguments = Get(argument, "Arguments"),
          WorkingDirectory = Get(argument, "WorkingDirectory")
        });
      // A Type other than Timeline first builds a PerformanceInfo, so a missing MeasureType throws
      // InvalidOperationException from .Value before Kind can throw FormatException.
      if (root["Info"] is XmlElement info)
        Info = info.GetAttribute("Type") == "Timeline"
          ? new TimelineInfo()
          : Kind<IInfo>(info, "Performance", new PerformanceInfo {MeasureType = Enum<MeasureType>(info, "MeasureType").Value});
      // A missing attribute reads as an empty string, which XmlConvert.ToBoolean rejects with a
      // FormatException.
      if (root["HostParameters"] is XmlElement host)
        HostParameters = Kind(host, "Local",
          new LocalHostParameters {CanShowElevationDialog = XmlConvert.ToBoolean(host.GetAttribute("CanShowElevationDialog"))});
      if (root["HostOptions"] is XmlElement hostOptions)
        HostOptions = new HostOptions {ReprofileDisableReason = Enum<ReprofileDisableReason>(hostOptions, "ReprofileDisableReason").Value};
      // ControlKind must be present, while an absent CoreLogMask stays null.
      if (root["CoreOptions"] is XmlElement coreOptions)
        CoreOptions = new CoreOptions
        {
          ControlKind = Enum<ControlKind>(coreOptions, "ControlKind").Value,
          CoreLogMask = Enum<CoreLogMask>(coreOptions, "CoreLogMask")
        };
    }

    /// <summary>
    /// Type is set only for a non-null kind, null values are skipped, and the element is appended
    /// after any existing children.
    /// </summary>
    private static void Add(XmlElement root, string name, string kind, params (string Name, string Value)[] attributes)
    {
      var element = root.OwnerDocument.CreateElement(name);
      if (kind != null) element.SetAttribute("Type", kind);
      foreach (var attribute in attributes)
        if (attribute.Value != null)
          element.SetAttribute(attribute.Name, attribute.Value);
      root.AppendChild(element);
    }

    /// <summary>
    /// GetAttribute gives an empty string for an absent attribute; this keeps absent as null and a
    /// written empty value as empty.
    /// </summary>
    private static string Get(XmlElement element, string name) => element.HasAttribute(name) ? element.GetAttribute(name) : null;

    /// <summary>
    /// Enum.Parse is case-sensitive and throws ArgumentException for an unknown name.
    /// </summary>
    private static T? Enum<T>(XmlElement element, string name) where T : struct =>
      element.HasAttribute(name) ? (T) System.Enum.Parse(typeof(T), element.GetAttribute(name)) : (T?) null;

    /// <summary>
    /// For an Argument element whose Type is Remote, the message is "Unknown Argument 'Remote'".
    /// </summary>
    private static T Kind<T>(XmlElement element, string kind, T value) =>
      element.GetAttribute("Type") == kind ? value : throw new FormatException($"Unknown {element.Name} '{element.GetAttribute("Type")}'");
  }
}

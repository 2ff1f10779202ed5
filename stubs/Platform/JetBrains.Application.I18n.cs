// Stand-in for the maker's localisation: resource managers per culture context; with no context
// set, a lookup gives the resource's name.
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using JetBrains.Application.I18n.Plurals;
using JetBrains.DataFlow;

namespace JetBrains.Application.I18n
{
  public class JetResourceManager
  {
    private readonly ResourceManager myManager;

    public JetResourceManager(ResourceManager manager) { myManager = manager; }

    public ChoiceFormatter ChoiceFormatter { get; protected set; } = new ChoiceFormatter();

    public virtual string GetString(string name, CultureInfo culture) => myManager.GetString(name, culture);
  }

  public sealed class ErrorJetResourceManager : JetResourceManager
  {
    public static readonly ErrorJetResourceManager Instance = new ErrorJetResourceManager();

    private ErrorJetResourceManager() : base(null) { ChoiceFormatter = null; }

    public override string GetString(string name, CultureInfo culture) => name;
  }

  public sealed class CultureContextComponent
  {
    public static readonly IProperty<CultureContextComponent> Instance = new Property<CultureContextComponent>("CultureContextComponent");

    public JetResourceManager CreateResourceManager(string baseName, Assembly assembly) =>
      new JetResourceManager(new ResourceManager(baseName, assembly));
  }
}

namespace JetBrains.Application.I18n.Plurals
{
  /// <summary>
  /// Formats with the current culture's rules.
  /// </summary>
  public sealed class ChoiceFormatter : IFormatProvider
  {
    public object GetFormat(Type formatType) => CultureInfo.CurrentCulture.GetFormat(formatType);
  }
}

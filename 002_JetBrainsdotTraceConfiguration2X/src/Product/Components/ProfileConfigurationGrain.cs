/*
 * Holds one opened profile configuration together with a lifetime nested under the caller's, so
 * CloseConfiguration can end what is bound to Lifetime without ending the parent. The one-argument
 * constructor leaves SourceFileName and SourceConfiguration null.
 */
using System;
using JetBrains.Annotations;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Configuration;
using JetBrains.Util;

namespace JetBrains.dotTrace.Configuration2Xml.Product.Components
{
  public class ProfileConfigurationGrain
  {
    private readonly LifetimeDefinition myLifetimeDefinition;
    [CanBeNull] public readonly FileSystemPath SourceFileName;
    public readonly ProfileConfiguration SourceConfiguration;

    public ProfileConfigurationGrain([NotNull] Lifetime lifetime)
    {
      // Lifetime.Define makes a child definition, so ending the parent lifetime also ends this
      // one.
      myLifetimeDefinition = Lifetime.Define(lifetime);
    }

    public ProfileConfigurationGrain(
      [NotNull] Lifetime lifetime,
      [NotNull] FileSystemPath sourceFileName,
      [NotNull] ProfileConfiguration sourceConfiguration
    ) : this(lifetime)
    {
      if (sourceFileName == null)
      {
        throw new ArgumentNullException("sourceFileName");
      }

      if (sourceConfiguration == null)
      {
        throw new ArgumentNullException("sourceConfiguration");
      }

      SourceFileName = sourceFileName;
      SourceConfiguration = sourceConfiguration;
    }

    public Lifetime Lifetime => myLifetimeDefinition.Lifetime;

    /// <summary>
    /// Terminates only the nested lifetime; the parent passed to the constructor is unaffected.
    /// </summary>
    public void CloseConfiguration()
    {
      myLifetimeDefinition.Terminate();
    }
  }
}

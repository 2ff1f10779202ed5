/*
 * Opens profiling configurations, either new ones or ones read from an XML file, and gives each
 * its own component container. Both public entry points build a ProfileConfigurationGrain under
 * the manager's lifetime and pass it to OpenConfigCore. OpenConfigCore composes a child container
 * of configuration-level parts, chained to the shell container. It then records the grain and its
 * container as a pair in a list shared by all opened configurations.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using JetBrains.Util;
using JetBrains.Lifetimes;
using JetBrains.Application.Parts;
using JetBrains.Application;
using JetBrains.Application.Components;
using JetBrains.Application.Environment;
using JetBrains.Application.Extensibility;
using JetBrains.Profiler.Configuration;
using JetBrains.Application.Catalogs.Filtering;

namespace JetBrains.dotTrace.Configuration2Xml.Product.Components
{
  [ShellComponent(Instantiation.ActivatedImplicitly)]
  public class ConfigurationManager
  {
    [NotNull] private readonly Lifetime myLifetime;
    [NotNull] private readonly ConfigurationSerializer mySerializer;
    [NotNull] private readonly IComponentContainer myParentContainer;
    [NotNull] private readonly ShellPartCatalogSet myCatalogueSet;

    [NotNull] private readonly List<Pair<ProfileConfigurationGrain, ComponentContainer>> myOpenedConfigurations =
      new List<Pair<ProfileConfigurationGrain, ComponentContainer>>();

    public ConfigurationManager([NotNull] Lifetime lifetime, [NotNull] ConfigurationSerializer serializer,
                                [NotNull] IComponentContainer parentContainer,
                                [NotNull] ShellPartCatalogSet catalogueSet)
    {
      if (serializer == null)
      {
        throw new ArgumentNullException(nameof(serializer));
      }

      if (parentContainer == null)
      {
        throw new ArgumentNullException(nameof(parentContainer));
      }

      if (catalogueSet == null)
      {
        throw new ArgumentNullException(nameof(catalogueSet));
      }

      myLifetime = lifetime;
      mySerializer = serializer;
      myParentContainer = parentContainer;
      myCatalogueSet = catalogueSet;
    }

    private void OpenConfigCore([NotNull] ProfileConfigurationGrain profileConfiguration)
    {
      if (profileConfiguration == null)
      {
        throw new ArgumentNullException(nameof(profileConfiguration));
      }

      // The child container lives on the grain's lifetime, so it ends with that configuration.
      // Chaining to the parent lets configuration parts resolve shell components, and registering
      // the grain and this manager lets those parts receive both by injection.
      var newContainer = new ComponentContainer(profileConfiguration.Lifetime, "ProfileConfiguration")
      .RegisterCatalog<ConfigurationComponentAttribute>(myCatalogueSet, PartSelector.Default)
      .ChainTo(myParentContainer)
      .Register(profileConfiguration)
      .Register(this);
      // Compose runs only after every registration above, so the parts it creates can be given the
      // grain and the manager.
      newContainer.Compose();

      // Add is given the grain's lifetime along with the pair, so each opened grain is kept next
      // to the container built for it.
      myOpenedConfigurations.Add(profileConfiguration.Lifetime, new Pair<ProfileConfigurationGrain, ComponentContainer>(profileConfiguration, newContainer));
    }

    public void CreateNewConfig()
    {
      OpenConfigCore(new ProfileConfigurationGrain(myLifetime));
    }

    public void EditConfig(FileSystemPath configFile)
    {
      var config = mySerializer.ReadConfigurationFromXml(configFile);
      // A null result from the serializer is treated as an unreadable file: an error box is shown
      // and no container is opened.
      if (config == null)
      {
        MessageBox.ShowError("Invalid file format");
        return;
      }
      OpenConfigCore(new ProfileConfigurationGrain(myLifetime, configFile, config));
    }
  }
}

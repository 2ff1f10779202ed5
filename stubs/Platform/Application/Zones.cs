// Stand-in for the maker's zone system: finds the component types of a folder's assemblies and
// keeps those whose zones are active.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.Environment;
using JetBrains.Application.Parts;
using JetBrains.Util;

namespace JetBrains.Application.Catalogs
{
  public sealed class PartCatalog
  {
    private readonly Dictionary<string, List<Type>> myRequirementsByNamespace = new Dictionary<string, List<Type>>();

    public PartCatalog(IEnumerable<Type> types)
    {
      Types = types.ToList();
      foreach (var marker in Types.Where(t => t.IsDefined(typeof(ZoneMarkerAttribute), false) && t.GetCustomAttribute<ZoneMarkerAttribute>().Zones.Length == 0))
      {
        var ns = marker.Namespace ?? "";
        if (!myRequirementsByNamespace.TryGetValue(ns, out var list)) myRequirementsByNamespace[ns] = list = new List<Type>();
        list.AddRange(GenericArguments(marker, typeof(IRequire<>)));
      }
    }

    public IReadOnlyList<Type> Types { get; }

    /// <summary>
    /// The zones the host found active.
    /// </summary>
    public HashSet<Type> ActiveZones { get; private set; } = new HashSet<Type>();

    /// <summary>
    /// The loadable types of every assembly in the folder; an assembly or type that cannot load is
    /// skipped and logged.
    /// </summary>
    public static PartCatalog FromFolder(string folder, ILogger logger)
    {
      var types = new List<Type>();
      foreach (var file in Directory.GetFiles(folder).Where(f => f.EndsWith(".dll") || f.EndsWith(".exe")).OrderBy(f => f))
      {
        Assembly assembly;
        try
        {
          assembly = Assembly.LoadFrom(file);
        }
        catch (Exception e) when (e is BadImageFormatException || e is FileLoadException)
        {
          continue;
        }
        var missing = assembly.GetReferencedAssemblies().FirstOrDefault(r => !CanLoad(r));
        if (missing != null)
        {
          logger.Warn($"Skipped {assembly.GetName().Name}: {missing.Name} cannot load");
          continue;
        }
        try
        {
          types.AddRange(assembly.GetTypes());
        }
        catch (ReflectionTypeLoadException e)
        {
          logger.Warn($"Skipped {e.Types.Count(t => t == null)} types of {assembly.GetName().Name} that cannot load");
          types.AddRange(e.Types.Where(t => t != null));
        }
      }
      return new PartCatalog(types);
    }

    private static bool CanLoad(AssemblyName name)
    {
      try
      {
        Assembly.Load(name);
        return true;
      }
      catch (Exception e) when (e is FileNotFoundException || e is FileLoadException || e is BadImageFormatException)
      {
        return false;
      }
    }

    /// <summary>
    /// The zones a type needs: those its namespace's markers and each enclosing namespace's require.
    /// </summary>
    public IEnumerable<Type> GetRequiredZones(Type type)
    {
      foreach (var zone in type.GetCustomAttribute<ZoneMarkerAttribute>(false)?.Zones ?? Type.EmptyTypes)
        yield return zone;
      var ns = type.Namespace ?? "";
      while (true)
      {
        if (myRequirementsByNamespace.TryGetValue(ns, out var zones))
          foreach (var zone in zones) yield return zone;
        if (ns.Length == 0) yield break;
        var dot = ns.LastIndexOf('.');
        ns = dot < 0 ? "" : ns.Substring(0, dot);
      }
    }

    /// <summary>
    /// The environment zone, what active activators turn on, and every zone they extend.
    /// </summary>
    public HashSet<Type> GetActiveZones(Type environmentZone)
    {
      var active = new HashSet<Type>();
      Activate(active, environmentZone);
      var activators = Types.Where(t => t.IsDefined(typeof(ZoneActivatorAttribute), false)).ToList();
      bool changed;
      do
      {
        changed = false;
        foreach (var activator in activators.Where(a => IsActive(a, active)))
          foreach (var zone in GenericArguments(activator, typeof(IActivate<>)))
            changed |= Activate(active, zone);
      } while (changed);
      return ActiveZones = active;
    }

    public bool IsActive(Type type, ICollection<Type> activeZones) => GetRequiredZones(type).All(activeZones.Contains);

    /// <summary>
    /// Component types whose zones are all active.
    /// </summary>
    public IEnumerable<Type> GetComponents<TAttribute>(ICollection<Type> activeZones) where TAttribute : PartAttribute =>
      Types.Where(t => t.IsClass && !t.IsAbstract && t.IsDefined(typeof(TAttribute), false) && IsActive(t, activeZones));

    private static bool Activate(HashSet<Type> active, Type zone)
    {
      if (!active.Add(zone)) return false;
      foreach (var implied in zone.GetInterfaces()) active.Add(implied);
      return true;
    }

    private static IEnumerable<Type> GenericArguments(Type type, Type genericInterface) =>
      type.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == genericInterface)
        .Select(i => i.GetGenericArguments()[0]);
  }
}

// Stand-in for the maker's component container: constructor injection by parameter type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Application.Parts;
using JetBrains.Lifetimes;

namespace JetBrains.Application.Components
{
  public interface ILazy<out T>
  {
    T Value { get; }
  }

  public interface IComponentContainer
  {
    T TryGetComponent<T>() where T : class;
  }

  public class ComponentContainer : IComponentContainer
  {
    private readonly Lifetime myLifetime;
    private ComponentContainer myParent;
    private readonly List<Type> myTypes = new List<Type>();
    private readonly Dictionary<Type, object> myInstances = new Dictionary<Type, object>();
    private readonly HashSet<Type> myCreating = new HashSet<Type>();
    private readonly object myLock = new object();

    public ComponentContainer(Lifetime lifetime, string id, ComponentContainer parent = null)
    {
      myLifetime = lifetime;
      Id = id;
      myParent = parent;
    }

    public string Id { get; }

    public void RegisterInstance(object instance)
    {
      lock (myLock)
      {
        myTypes.Add(instance.GetType());
        myInstances[instance.GetType()] = instance;
      }
    }

    /// <summary>
    /// Registers the component types; a type that another registered type hides is left out.
    /// </summary>
    public ComponentContainer Register(object instance)
    {
      RegisterInstance(instance);
      return this;
    }

    /// <summary>
    /// Adds the catalog's components of that kind whose zones are active.
    /// </summary>
    public ComponentContainer RegisterCatalog<TAttribute>(JetBrains.Application.Extensibility.ShellPartCatalogSet catalogSet,
      JetBrains.Application.Catalogs.Filtering.PartSelector selector) where TAttribute : PartAttribute
    {
      Register(catalogSet.Catalog.GetComponents<TAttribute>(catalogSet.Catalog.ActiveZones));
      return this;
    }

    /// <summary>
    /// What this container does not hold, the given one gives.
    /// </summary>
    public ComponentContainer ChainTo(IComponentContainer parent)
    {
      myParent = (ComponentContainer) parent;
      return this;
    }

    public void Register(IEnumerable<Type> types)
    {
      lock (myLock)
      {
        var all = myTypes.Concat(types).ToList();
        // The parent's components hide too.
        var hidden = new HashSet<Type>(all.Concat(myParent?.myTypes ?? new List<Type>()).SelectMany(t => t.GetInterfaces())
          .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IHideImplementation<>))
          .Select(i => i.GetGenericArguments()[0]));
        myTypes.Clear();
        myTypes.AddRange(all.Where(t => !hidden.Contains(t)).Distinct());
      }
    }

    /// <summary>
    /// Creates every component whose kind is not a demand one.
    /// </summary>
    public void Compose()
    {
      foreach (var type in myTypes.ToList())
        if (!(type.GetCustomAttribute<PartAttribute>()?.Instantiation.IsDemand() ?? false))
          GetInstance(type);
    }

    public T GetComponent<T>() => (T) GetComponent(typeof(T));

    public object GetComponent(Type type) =>
      TryGetComponent(type) ?? throw new InvalidOperationException($"No component {type.FullName} in {Id}");

    public IEnumerable<T> GetComponents<T>() => GetAll(typeof(T)).Cast<T>().ToList();

    private IEnumerable<object> GetAll(Type type) =>
      FindTypes(type).Select(GetInstance).Concat(myParent?.GetAll(type) ?? Enumerable.Empty<object>());

    public T TryGetComponent<T>() where T : class => (T) TryGetComponent(typeof(T));

    public object TryGetComponent(Type type)
    {
      var found = FindTypes(type);
      if (found.Count > 1)
        throw new InvalidOperationException($"{type.FullName} is implemented by {string.Join(", ", found)}");
      if (found.Count == 1) return GetInstance(found[0]);
      return myParent?.TryGetComponent(type);
    }

    private List<Type> FindTypes(Type type)
    {
      lock (myLock)
        return myTypes.Where(type.IsAssignableFrom).ToList();
    }

    private object GetInstance(Type type)
    {
      lock (myLock)
      {
        if (myInstances.TryGetValue(type, out var existing)) return existing;
        if (!myCreating.Add(type)) throw new InvalidOperationException($"Circular dependency on {type.FullName}");
        try
        {
          var constructor = type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
            .OrderByDescending(c => c.GetParameters().Length).First();
          var instance = constructor.Invoke(constructor.GetParameters().Select(Resolve).ToArray());
          myInstances[type] = instance;
          if (instance is IDisposable disposable) myLifetime.AddDispose(disposable);
          return instance;
        }
        catch (TargetInvocationException e) when (e.InnerException != null)
        {
          throw new InvalidOperationException($"Could not create {type.FullName}: {e.InnerException.Message}", e.InnerException);
        }
        finally
        {
          myCreating.Remove(type);
        }
      }
    }

    private object Resolve(ParameterInfo parameter)
    {
      var type = parameter.ParameterType;
      if (type == typeof(Lifetime)) return myLifetime;
      if (type == typeof(ComponentContainer) || type == typeof(IComponentContainer)) return this;
      if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>))
      {
        var items = GetAll(type.GetGenericArguments()[0]).ToArray();
        var array = Array.CreateInstance(type.GetGenericArguments()[0], items.Length);
        items.CopyTo(array, 0);
        return array;
      }
      if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Lazy<>))
        return GetType().GetMethod(nameof(CreateLazy), BindingFlags.NonPublic | BindingFlags.Instance)
          .MakeGenericMethod(type.GetGenericArguments()[0]).Invoke(this, null);
      if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ILazy<>))
        return Activator.CreateInstance(typeof(LazyComponent<>).MakeGenericType(type.GetGenericArguments()[0]), this);
      var component = TryGetComponent(type);
      if (component != null || parameter.IsDefined(typeof(OptionalAttribute)) || parameter.HasDefaultValue)
        return component ?? (parameter.HasDefaultValue ? parameter.DefaultValue : null);
      throw new InvalidOperationException($"No component {type.FullName} for {parameter.Member.DeclaringType?.FullName}");
    }

    private Lazy<T> CreateLazy<T>() => new Lazy<T>(GetComponent<T>);

    private sealed class LazyComponent<T> : ILazy<T>
    {
      private readonly Lazy<T> myLazy;

      public LazyComponent(ComponentContainer container) { myLazy = new Lazy<T>(() => container.GetComponent<T>()); }

      public T Value => myLazy.Value;
    }
  }
}

// Stand-in for the maker's application platform: component attributes, instantiation kinds and zones.
using System;

namespace JetBrains.Application.Parts
{
  /// <summary>
  /// Container and implicit kinds are created when the host starts, demand kinds on first request.
  /// </summary>
  public enum Instantiation
  {
    ActivatedImplicitly,
    ContainerAsyncAnyThreadSafe,
    ContainerAsyncPrimaryThread,
    ContainerSyncPrimaryThread,
    OnZoneActivated,
    ShellMainThread,
    DemandAnyThread,
    DemandAnyThreadSafe,
    DemandAnyThreadUnsafe,
    DemandInitialization
  }

  /// <summary>
  /// A component of an opened snapshot's container; the snapshot manager creates them.
  /// </summary>
  public sealed class SnapshotComponentAttribute : PartAttribute
  {
    public SnapshotComponentAttribute(string id = "", Instantiation instantiation = Instantiation.ContainerAsyncAnyThreadSafe) : base(instantiation) { }
  }

  public static class InstantiationEx
  {
    public static bool IsDemand(this Instantiation instantiation) =>
      instantiation.ToString().StartsWith("Demand", StringComparison.Ordinal);
  }

  [AttributeUsage(AttributeTargets.Class, Inherited = false)]
  public abstract class PartAttribute : Attribute
  {
    protected PartAttribute(Instantiation instantiation) { Instantiation = instantiation; }

    public Instantiation Instantiation { get; }
  }

  /// <summary>
  /// A kind of component that lives in a container of its own.
  /// </summary>
  public abstract class ComponentAttribute : PartAttribute
  {
    protected ComponentAttribute(Instantiation instantiation) : base(instantiation) { }
  }

  /// <summary>
  /// The container of this kind of component is nested in that of the given kind.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class ComponentContainerNestedInAttribute : Attribute
  {
    public ComponentContainerNestedInAttribute(Type parentAttribute) { }
  }
}

namespace JetBrains.Application
{
  using JetBrains.Application.Parts;

  public sealed class ShellComponentAttribute : PartAttribute
  {
    public ShellComponentAttribute(Instantiation instantiation = Instantiation.ContainerAsyncAnyThreadSafe) : base(instantiation) { }
  }

  /// <summary>
  /// A component that implements it keeps <typeparamref name="T"/> from being created.
  /// </summary>
  public interface IHideImplementation<T> { }

  /// <summary>
  /// A type of the component model's assembly, which assemblies of components name.
  /// </summary>
  public class AssemblyReferenceClass_ComponentModel
  {
  }
}

namespace JetBrains.Application.Environment
{
  using JetBrains.Application.Parts;

  public sealed class EnvironmentComponentAttribute : PartAttribute
  {
    public EnvironmentComponentAttribute(Instantiation instantiation = Instantiation.ContainerAsyncAnyThreadSafe) : base(instantiation) { }
  }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class ZoneActivatorAttribute : Attribute { }

  public interface IActivate<TZone> { }
}

namespace JetBrains.Application.BuildScript.Application.Zones
{
  public interface IZone { }

  /// <summary>
  /// The environment zone of a WPF-hosted UI.
  /// </summary>
  public interface IWpfUIEnvZone : IZone { }

  /// <summary>
  /// On a class named ZoneMarker it marks its namespace; with zones given, on a component it adds
  /// them to the component's own requirements.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class ZoneMarkerAttribute : Attribute
  {
    public ZoneMarkerAttribute(params Type[] zones) { Zones = zones; }

    public Type[] Zones { get; }
  }

  public interface IRequire<TZone> { }

  /// <summary>
  /// Active in the maker's internal builds; here when the host is started with /Internal=true.
  /// </summary>
  public interface IInternalVisibilityZone : IZone { }
}

namespace JetBrains.Application.BuildScript.Application
{
  /// <summary>
  /// The product name that windows and message boxes show.
  /// </summary>
  public interface IWindowBranding
  {
    string ProductDisplayName { get; }
  }

  public sealed class HostInfo
  {
    private HostInfo(string hostName) { HostName = hostName; }

    public string HostName { get; }

    public static HostInfo CreateForCurrentWave(string hostName) => new HostInfo(hostName);
  }
}

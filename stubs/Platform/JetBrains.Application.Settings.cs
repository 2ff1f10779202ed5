// Stand-in for the maker's settings store: typed settings keys whose entries are read from and
// written to one in-memory store, with the defaults their attributes give.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using JetBrains.Application.Parts;
using JetBrains.Application.Threading;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;

namespace JetBrains.Application.Settings
{
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class SettingsKeyAttribute : Attribute
  {
    public SettingsKeyAttribute(Type parent, Type resourceType, string descriptionResourceName)
    {
    }
  }

  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public sealed class SettingsEntryAttribute : Attribute
  {
    public SettingsEntryAttribute(object defaultValue, Type resourceType, string descriptionResourceName)
    {
      DefaultValue = defaultValue;
    }

    public object DefaultValue { get; }
  }

  public enum ContextRange
  {
    ApplicationWide
  }

  /// <summary>
  /// Change notifications of a settings property are delivered on the primary thread; the store here
  /// delivers them on the thread that sets the value.
  /// </summary>
  public sealed class ApartmentForNotifications
  {
    public static ApartmentForNotifications Primary(IThreading threading) => new ApartmentForNotifications();
  }

  /// <summary>
  /// Makes settings objects; nothing here asks it for one.
  /// </summary>
  public interface ISettingsFactory
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class SettingsFactory : ISettingsFactory
  {
  }

  public interface ISettingsStore
  {
    IContextBoundSettingsStoreLive BindToContextLive(Lifetime lifetime, ContextRange range);
  }

  public interface IContextBoundSettingsStoreLive
  {
    IProperty<TEntry> GetValueProperty<TKey, TEntry>(Lifetime lifetime, Expression<Func<TKey, TEntry>> entry, object apartment);
    IProperty<TEntry> GetValueProperty2<TKey, TEntry>(Lifetime lifetime, Expression<Func<TKey, TEntry>> entry, ApartmentForNotifications apartment);
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class SettingsStore : ISettingsStore, IContextBoundSettingsStoreLive
  {
    private readonly Dictionary<MemberInfo, object> myValues = new Dictionary<MemberInfo, object>();

    public IContextBoundSettingsStoreLive BindToContextLive(Lifetime lifetime, ContextRange range) => this;

    /// <summary>
    /// The property starts with the stored value, or the entry's default; setting it stores the value.
    /// </summary>
    public IProperty<TEntry> GetValueProperty<TKey, TEntry>(Lifetime lifetime, Expression<Func<TKey, TEntry>> entry, object apartment)
    {
      var member = ((MemberExpression) entry.Body).Member;
      object value;
      lock (myValues)
        if (!myValues.TryGetValue(member, out value))
          value = member.GetCustomAttribute<SettingsEntryAttribute>()?.DefaultValue;
      var property = new Property<TEntry>(member.Name, value == null ? default(TEntry) : (TEntry) value);
      property.Change.Advise(lifetime, args =>
      {
        lock (myValues) myValues[member] = args.New;
      });
      return property;
    }

    public IProperty<TEntry> GetValueProperty2<TKey, TEntry>(Lifetime lifetime, Expression<Func<TKey, TEntry>> entry, ApartmentForNotifications apartment) =>
      GetValueProperty(lifetime, entry, apartment);
  }
}

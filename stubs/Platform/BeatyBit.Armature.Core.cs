// Stand-in for the BeatyBit.Armature package (a dependency-injection builder): a builder holds rules
// saying how to get a type; a child builder's rules come before its parent's.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BeatyBit.Armature;

namespace BeatyBit.Armature.Core
{
  public class Builder
  {
    private readonly Builder myParent;
    private readonly Dictionary<Type, CreationTuner> myRules = new Dictionary<Type, CreationTuner>();

    public Builder(Builder parent = null) { myParent = parent; }

    public Tuner<T> Treat<T>() => new Tuner<T>(this, typeof(T));

    public Tuner<object> Treat(Type type) => new Tuner<object>(this, type);

    /// <summary>
    /// Replaces the rule for the type that this builder or a parent holds.
    /// </summary>
    public Tuner<T> TreatOverride<T>() => new Tuner<T>(this, typeof(T));

    internal void SetRule(Type type, CreationTuner tuner) => myRules[type] = tuner;

    public T Build<T>() => (T) Build(typeof(T));

    /// <summary>
    /// Builds the type by the nearest rule; a class without a rule is created with its largest
    /// constructor, each argument built the same way, here.
    /// </summary>
    public object Build(Type type)
    {
      for (var builder = this; builder != null; builder = builder.myParent)
        if (builder.myRules.TryGetValue(type, out var tuner))
          return tuner.Get(this);
      if (!type.IsClass || type.IsAbstract)
        throw new ArgumentException($"No rule to build {type.FullName}");
      return Create(type);
    }

    internal object Create(Type type)
    {
      var constructor = type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
        .OrderByDescending(c => c.GetParameters().Length).First();
      try
      {
        return constructor.Invoke(constructor.GetParameters().Select(p => Build(p.ParameterType)).ToArray());
      }
      catch (TargetInvocationException e) when (e.InnerException != null)
      {
        throw e.InnerException;
      }
    }
  }
}

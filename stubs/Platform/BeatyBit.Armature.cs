// Stand-in for the BeatyBit.Armature package: the rules a builder is tuned with.
using System;
using BeatyBit.Armature.Core;

namespace BeatyBit.Armature
{
  public sealed class Tuner<T>
  {
    private readonly Builder myBuilder;
    private readonly Type myType;

    internal Tuner(Builder builder, Type type)
    {
      myBuilder = builder;
      myType = type;
    }

    public void AsInstance(T instance) => myBuilder.SetRule(myType, new CreationTuner(_ => instance));

    public CreationTuner AsIs() => AsCreated<T>();

    public CreationTuner AsCreated<TImplementation>() where TImplementation : T
    {
      var tuner = new CreationTuner(builder => builder.Create(typeof(TImplementation)));
      myBuilder.SetRule(myType, tuner);
      return tuner;
    }
  }

  /// <summary>
  /// Creates a new object on each build, or one only once it is a singleton.
  /// </summary>
  public sealed class CreationTuner
  {
    private readonly Func<Builder, object> myCreate;
    private bool mySingleton;
    private object myInstance;

    internal CreationTuner(Func<Builder, object> create) { myCreate = create; }

    public CreationTuner AsSingleton()
    {
      mySingleton = true;
      return this;
    }

    /// <summary>
    /// Drops the singleton made so far and hands it back; the next build makes a new one.
    /// </summary>
    public object ResetInstance()
    {
      var instance = myInstance;
      myInstance = null;
      return instance;
    }

    internal object Get(Builder builder)
    {
      if (!mySingleton) return myCreate(builder);
      return myInstance ?? (myInstance = myCreate(builder));
    }
  }
}

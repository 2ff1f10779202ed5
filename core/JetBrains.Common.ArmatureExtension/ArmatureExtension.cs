using System;
using BeatyBit.Armature;
using JetBrains.Lifetimes;

namespace JetBrains.Common.ArmatureExtension
{
  public static class ArmatureExtension
  {
    /// <summary>
    /// One instance while the lifetime lives; it is disposed when the lifetime ends.
    /// </summary>
    public static CreationTuner AsSingleton(this CreationTuner tuner, Lifetime lifetime)
    {
      tuner.AsSingleton();
      lifetime.OnTermination(() => (tuner.ResetInstance() as IDisposable)?.Dispose());
      return tuner;
    }
  }
}

using System;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;

namespace JetBrains.Common.Util.Shell.ViewerHelpers
{
  /// <summary>
  /// Publishes a property of this viewer to the other running viewers while the lifetime lasts.
  /// </summary>
  public interface IRemotePropertyRegistrator
  {
    void RegisterProperty(Lifetime lifetime, string name, IProperty<string> property);
  }

  /// <summary>
  /// Publishes a value that is read when another viewer asks.
  /// </summary>
  public interface ILegacyRemotePropertyRegistrator
  {
    void Register(Lifetime lifetime, string name, Func<string> value);
  }
}

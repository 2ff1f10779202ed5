// ReSharper disable once CheckNamespace
namespace System.Runtime.CompilerServices
{
  [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
  internal sealed class RefSafetyRulesAttribute : Attribute
  {
    /// <summary>
    /// A public readonly field, so the version passed to the constructor can be read but never
    /// changed afterwards.
    /// </summary>
    public readonly int Version;

    public RefSafetyRulesAttribute(int version)
    {
      this.Version = version;
    }
  }
}

namespace JetBrains.dotTrace.SnapShotApi.Signatures
{
  /// <summary>
  /// A function's name as the call tree stores it.
  /// </summary>
  public sealed class FunctionSignature
  {
    public enum Options
    {
      Short,
      Full
    }

    public FunctionSignature(string fullName) { FullName = fullName; }

    public string FullName { get; }

    public string ToString(Options options) => options == Options.Full || FullName.LastIndexOf('.') < 0 ? FullName : FullName.Substring(FullName.LastIndexOf('.') + 1);

    public override string ToString() => ToString(Options.Full);
  }
}

namespace JetBrains.Common.Util.Metadata
{
  /// <summary>
  /// A function of the snapshot: the calls of one name share it.
  /// </summary>
  public struct FunctionId
  {
    private FunctionId(uint value) { Value = value; }

    public uint Value { get; }

    public static FunctionId Create(uint value) => new FunctionId(value);

    public static bool operator ==(FunctionId left, FunctionId right) => left.Value == right.Value;
    public static bool operator !=(FunctionId left, FunctionId right) => left.Value != right.Value;
    public override bool Equals(object obj) => obj is FunctionId other && other.Value == Value;
    public override int GetHashCode() => (int) Value;
    public override string ToString() => Value.ToString();
  }
}

namespace JetBrains.Common.Util.Snapshot
{
  /// <summary>
  /// Who reads the snapshot's streams.
  /// </summary>
  public enum StreamType
  {
    UserStream
  }
}

namespace JetBrains.Profiler.Snapshot.Legacy
{
  /// <summary>
  /// The versions in which a call tree section has been written.
  /// </summary>
  public enum CallTreeSectionAvailableVersions
  {
    CallTree_Plain = 1,
    CallTree_CustomParts = 2
  }
}

namespace JetBrains.DotTrace.DataStructures.CallTree.Backend
{
  /// <summary>
  /// Moves the focus of a call tree to the next call worth a look.
  /// </summary>
  public interface IFocusNextImportantCallProvider
  {
    void FocusNextImportantCall();

    bool IsFocusNextImportantCallAvailable();
  }
}

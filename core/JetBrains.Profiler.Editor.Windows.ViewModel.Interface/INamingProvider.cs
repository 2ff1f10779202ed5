namespace JetBrains.Profiler.Editor.Windows.ViewModel.Interface
{
  /// <summary>
  /// The text shown for a localisation constant.
  /// </summary>
  public interface INamingProvider
  {
    string this[string constant] { get; }
  }
}

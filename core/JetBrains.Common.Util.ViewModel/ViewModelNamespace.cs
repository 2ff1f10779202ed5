namespace JetBrains.Common.Util.ViewModel
{
  /// <summary>
  /// The namespace of the view-model helpers; the kept files name it and call none of its types.
  /// </summary>
  internal static class ViewModelNamespace
  {
  }
}

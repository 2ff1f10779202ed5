namespace JetBrains.Profiler.Home.Presentation.Assembler.Scoping
{
  /// <summary>
  /// Where the home screens are shown.
  /// </summary>
  public enum UiStateScope
  {
    MainWindow,
    ModalWindow
  }
}

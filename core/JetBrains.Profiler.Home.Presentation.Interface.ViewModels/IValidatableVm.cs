namespace JetBrains.Profiler.Home.Presentation.Interface.ViewModels
{
  /// <summary>
  /// Content that checks itself before a dialog accepts it.
  /// </summary>
  public interface IValidatableVm
  {
    bool Validate();
  }
}

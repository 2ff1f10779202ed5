namespace JetBrains.Profiler.Home.Presentation.Interface.Services
{
  public interface ISupportedHomeFeatures
  {
  }

  /// <summary>
  /// Which of the home screens' optional features a product shows, in the home's order.
  /// </summary>
  public class SupportedHomeFeatures : ISupportedHomeFeatures
  {
    public SupportedHomeFeatures(params bool[] features)
    {
    }
  }
}

using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.SourceView.SourceServices.Interface
{
  /// <summary>
  /// The source view services.
  /// </summary>
  public interface IDotCommonSourceViewZone : IZone
  {
  }
}

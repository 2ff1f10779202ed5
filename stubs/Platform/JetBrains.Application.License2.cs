// Stand-in for the maker's licensing: how a licensed entity is evaluated.
namespace JetBrains.Application.License2
{
  public enum EvaluationUsageMode
  {
    EmbeddingLicense,
    Eap
  }

  /// <summary>
  /// Checks the product's licence; nothing here asks it, and no licence is ever valid.
  /// </summary>
  public interface ILicense2CheckComponent
  {
  }

  [JetBrains.Application.ShellComponent]
  public sealed class License2CheckComponent : ILicense2CheckComponent
  {
  }
}

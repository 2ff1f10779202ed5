// Stand-in for the maker's licensing: how a licensed entity is evaluated.
namespace JetBrains.Application.License2
{
  public enum EvaluationUsageMode
  {
    Evaluation,
    EmbeddingLicense,
    Eap
  }
}

// Stand-in for the maker's progress indicators.
namespace JetBrains.Application.Progress
{
  public interface IProgressIndicator
  {
    void Start(int units);
    void Advance(double units = 1);
  }

  public sealed class NullProgressIndicator : IProgressIndicator
  {
    public static IProgressIndicator Create() => new NullProgressIndicator();

    public void Start(int units) { }

    public void Advance(double units = 1) { }
  }
}

// Stand-in for the maker's progress indicators.
namespace JetBrains.Application.Progress
{
  public interface IProgressIndicator
  {
    void Start(int units);
    void Advance(double units = 1);
  }

  public enum TaskCancelable
  {
    No,
    Yes
  }

  /// <summary>
  /// Counts the units done of those started; a lifetime that ends stops it.
  /// </summary>
  public class ProgressIndicator : IProgressIndicator
  {
    public ProgressIndicator(JetBrains.Lifetimes.Lifetime lifetime) { lifetime.OnTermination(() => Changed = null); }

    public double Units { get; private set; }
    public double Done { get; private set; }
    public event System.Action Changed;

    public void Start(int units)
    {
      Units = units;
      Done = 0;
      Changed?.Invoke();
    }

    public void Advance(double units = 1)
    {
      Done = System.Math.Min(Units, Done + units);
      Changed?.Invoke();
    }
  }

  /// <summary>
  /// Maps its own units onto a share of the parent's.
  /// </summary>
  public sealed class SubProgressIndicator : IProgressIndicator
  {
    private readonly IProgressIndicator myParent;
    private readonly double myParentUnits;
    private double myUnits;

    public SubProgressIndicator(IProgressIndicator parent, double parentUnits)
    {
      myParent = parent;
      myParentUnits = parentUnits;
    }

    public void Start(int units) => myUnits = units;

    public void Advance(double units = 1) => myParent.Advance(myUnits > 0 ? units * myParentUnits / myUnits : 0);
  }

  public sealed class NullProgressIndicator : IProgressIndicator
  {
    public static IProgressIndicator Create() => new NullProgressIndicator();

    public void Start(int units) { }

    public void Advance(double units = 1) { }
  }
}

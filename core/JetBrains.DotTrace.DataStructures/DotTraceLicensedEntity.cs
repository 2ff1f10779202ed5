using System.Collections.Generic;
using JetBrains.Application.Environment;
using JetBrains.Application.License2;

namespace JetBrains.DotTrace.DataStructures
{
  /// <summary>
  /// What the profiler's licences are checked against: their signatures and how the product may be
  /// used without one.
  /// </summary>
  public abstract class DotTraceLicensedEntity
  {
    protected DotTraceLicensedEntity(ApplicationPackages apppkgs)
    {
    }

    public abstract IEnumerable<string> Signatures { get; }

    public abstract EvaluationUsageMode Mode { get; }
  }
}

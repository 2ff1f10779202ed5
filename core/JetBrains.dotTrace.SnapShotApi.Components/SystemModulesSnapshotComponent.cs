using System;
using JetBrains.Application.Parts;
using JetBrains.dotTrace.SnapShotApi.Signatures;

namespace JetBrains.dotTrace.SnapShotApi.Components
{
  /// <summary>
  /// The snapshot's system modules, whose calls navigation steps over.
  /// </summary>
  [SnapshotComponent("", Instantiation.DemandAnyThreadSafe)]
  public class SystemModulesSnapshotComponent
  {
    /// <summary>
    /// A function of the runtime's own libraries (the System and Microsoft namespaces), not the
    /// profiled program's code.
    /// </summary>
    public bool IsSystemFunction(FunctionSignature signature) =>
      signature.FullName.StartsWith("System.", StringComparison.Ordinal) || signature.FullName.StartsWith("Microsoft.", StringComparison.Ordinal);
  }
}

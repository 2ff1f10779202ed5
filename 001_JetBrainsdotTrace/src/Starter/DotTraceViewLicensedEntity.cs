/*
 * Environment component that gives the viewer's licensed entity one signature string and the Eap
 * evaluation mode, and passes the application packages on to DotTraceLicensedEntity.
 */
using System.Collections.Generic;
using JetBrains.Application.Environment;
using JetBrains.Application.License2;
using JetBrains.DotTrace.DataStructures;

namespace JetBrains.dotTrace.Starter
{
  [EnvironmentComponent]
  internal class DotTraceViewLicensedEntity : DotTraceLicensedEntity
  {
    public override IEnumerable<string> Signatures
    {
      get
      {
        return new[] { "LICENSE_SIGNATURE_PLACEHOLDER" };
      }
    }

    public override EvaluationUsageMode Mode
    {
      get { return EvaluationUsageMode.Eap; }
    }

    public DotTraceViewLicensedEntity(ApplicationPackages apppkgs)
      : base(apppkgs)
    {
    }
  }
}

/*
 * Licensed entity for the viewer, built on the dotTrace one, with a one-item signature list and
 * the embedding-license evaluation mode.
 */
using System.Collections.Generic;
using JetBrains.Application.Environment;
using JetBrains.Application.License2;
using JetBrains.DotTrace.DataStructures;

namespace JetBrains.TimelineViewer.Avalonia.Environment
{
  [EnvironmentComponent]
  public class TimelineLicensedEntity : DotTraceLicensedEntity
  {
    /// <summary>
    /// A new array is created on every read.
    /// </summary>
    public override IEnumerable<string> Signatures => new[]
    {
      "LICENSE_SIGNATURE_PLACEHOLDER"
    };

    public override EvaluationUsageMode Mode => EvaluationUsageMode.EmbeddingLicense;

    public TimelineLicensedEntity(ApplicationPackages apppkgs)
      : base(apppkgs)
    {
    }
  }
}

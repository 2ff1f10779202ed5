/*
 * Build step that reports the package holding the executing assembly as having invalid zoning, by
 * creating a PackageZoningInvalid result for that assembly against all assemblies.
 */
using System.Reflection;
using JetBrains.Application.Build.Validation;
using JetBrains.Application.BuildScript.Solution;

namespace JetBrains.dotTrace.Properties
{
  public class ExemptFromZoningValidation
  {
    [Build.BuildStep]
    public static ZonesValidationResult.PackageZoningInvalid MyZoningIsInvalid(AllAssembliesOnEverything allAssemblies)
    {
      var assembly = Assembly.GetExecutingAssembly();

      return ZonesValidationResult.PackageZoningInvalid.CreateForPackageOfAssembly(assembly, allAssemblies);
    }
  }
}

/*
 * Supplies the packaging metadata and the license agreement for the product's subplatform as one
 * build step. The step returns a pair of arrays. The first holds a package component describing
 * the product: names, details, version strings, build date, subscription-check date, icon and host
 * spec. The second binds the supplied subscription agreement to the same subplatform name. The
 * vector icon is kept as a XAML DrawingBrush string constant and embedded in the product info.
 */
using System;
using JetBrains.Application.BuildScript;
using JetBrains.Application.BuildScript.Application.Eula;
using JetBrains.Application.BuildScript.Compile;
using JetBrains.Application.BuildScript.PackageSpecification;
using JetBrains.Application.BuildScript.Solution;
using JetBrains.Build;
using JetBrains.Util;

namespace JetBrains.DotTrace.Standalone.Windows.BuildScript
{
  public class DotTraceWindowsProductDef
  {
    // ReSharper disable once StringLiteralTypo
    public const string Icon = @"<DrawingBrush xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"" xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"" Stretch=""Uniform"">
<DrawingBrush.Drawing>
<DrawingGroup ClipGeometry=""M0,0 V32 H32 V0 H0 Z"">
<DrawingGroup.Transform>
<TranslateTransform X=""4.5454544306267053E-05"" Y=""0"" />
</DrawingGroup.Transform>
<GeometryDrawing Brush=""#FF6B57FF"" Geometry=""F1 M32,32z M0,0z M8.225,3L2.095,3C0.945,3,0.0149999999999997,3.945,0.0349999999999997,5.095L0.12,10.615C0.13,11.205,0.395,11.765,0.84,12.15L19.92,28.505C20.295,28.825,20.77,29,21.265,29L26.94,29C28.075,29,29,28.075,29,26.94L29,21.435C29,20.84,28.745,20.275,28.295,19.885L9.585,3.51C9.205,3.18,8.725,3,8.225,3"" />
<GeometryDrawing Geometry=""F1 M32,32z M0,0z M7.495,3L2.06,3C0.925,3,0,3.925,0,5.06L0,11.345Q-0.001,11.495,0.02,11.645L2.745,30.235A2.065,2.065,0,0,0,4.785,32L12.485,32C13.625,32,14.55,31.075,14.55,29.935L14.545,20.685C14.545,20.47,14.51,20.26,14.45,20.06L9.46,4.435A2.07,2.07,0,0,0,7.495,3"">
<GeometryDrawing.Brush>
<LinearGradientBrush StartPoint=""-0.194,3.835"" EndPoint=""12.196,30.565"" MappingMode=""Absolute"" SpreadMethod=""Pad"" Opacity=""1"">
<GradientStop Color=""#FF6B57FF"" Offset=""0.18"" />
<GradientStop Color=""#FFFF2358"" Offset=""0.54"" />
</LinearGradientBrush>
</GeometryDrawing.Brush>
</GeometryDrawing>
<GeometryDrawing Geometry=""F1 M32,32z M0,0z M29.94,0L12.875,0C12.045,0,11.295,0.495,10.975,1.26L3.075,19.97C2.965,20.23,2.91,20.51,2.915,20.79L2.99,29.955A2.06,2.06,0,0,0,5.05,32L13.885,32C14.285,32,14.68,31.88,15.015,31.66L31.07,21.105C31.65,20.725,32,20.075,32,19.385L32,2.06C32,0.925,31.075,0,29.94,0"">
<GeometryDrawing.Brush>
<LinearGradientBrush StartPoint=""2.16,29.964"" EndPoint=""31.46,0.669"" MappingMode=""Absolute"" SpreadMethod=""Pad"" Opacity=""1"">
<GradientStop Color=""#FFFF2358"" Offset=""0.12"" />
<GradientStop Color=""#FFFF45ED"" Offset=""0.92"" />
</LinearGradientBrush>
</GeometryDrawing.Brush>
</GeometryDrawing>
<GeometryDrawing Brush=""#FF000000"" Geometry=""F1 M32,32z M0,0z M26,6L6,6 6,26 26,26z"" />
<GeometryDrawing Brush=""#FFFFFFFF"" Geometry=""F0 M32,32z M0,0z M8.495,8.495L11.35,8.495C12.065,8.495,12.7,8.66,13.265,8.98Q14.105,9.46 14.585,10.315 15.059,11.17 15.06,12.25C15.06,12.97,14.9,13.61,14.585,14.18Q14.105,15.034,13.265,15.52C12.7,15.84,12.065,16,11.35,16L8.495,16z M12.51,14.435Q13.014,14.136 13.285,13.575 13.561,13.014 13.56,12.25 13.561,11.484 13.285,10.92C13.105,10.55 12.845,10.26 12.51,10.06 12.175,9.86 11.78,9.76 11.335,9.76L9.96,9.76 9.96,14.735 11.335,14.735C11.78,14.735,12.175,14.635,12.51,14.435"" />
<GeometryDrawing Brush=""#FFFFFFFF"" Geometry=""F1 M32,32z M0,0z M16.495,22L8.495,22 8.495,23.5 16.495,23.5z M21.585,8.495L15.565,8.495 15.565,9.815 17.845,9.815 17.845,16 19.31,16 19.31,9.815 21.585,9.815z"" />
</DrawingGroup>
</DrawingBrush.Drawing>
</DrawingBrush>";
    
    /// <summary>
    /// The build framework supplies the assembly set, the build timestamp and the subscription
    /// agreement artifact as inputs. The result is two parallel arrays keyed by one subplatform
    /// name, holding either one entry each or none.
    /// </summary>
    [BuildStep]
    public static (SubplatformComponentForPackagingFast[], LicenseAgreementForSubplatform[]) ProductMetaDependency(
        AllAssembliesOnEverything allass, 
        BuiltOn builton,
        ToolboxSubscriptionAgreementArtifact licenseAgreement)
    {
      // When the subplatform holding this class is not a SubplatformOnSources, or the lookup gives
      // null, both arrays come back empty rather than null, so callers can iterate the result
      // without checks.
      if (!(allass.FindSubplatformByClass<DotTraceWindowsProductDef>() is SubplatformOnSources subplatform))
        return (EmptyArray.GetInstance<SubplatformComponentForPackagingFast>(), EmptyArray.GetInstance<LicenseAgreementForSubplatform>());

      // BuildDate comes from the build's own UTC timestamp, while the subscription check uses a
      // separate constant date. Version and marketing string use the same GlobalDefines values as
      // the launcher hosts, and HostName equals the main shell host's branding name. ZoningSpec is
      // set to null explicitly.
      return (new[]
      {
        new SubplatformComponentForPackagingFast(subplatform.Name, new JetPackageMetadata()
        {
          ProductInfo = new ProductInfo()
          {
            SubscriptionCheckDate = UltimateLicensingConstants.ProductBuiltDateUsedForSubscriptionCheck,
            ProductPresentableName = "dotTrace",
            ProductTechnicalName = "dotTrace",
            BuildDate = builton.BuiltOnUtc,
            ProductDetails = ".NET performance profiler",
            ProductUrl = "http://www.profiler-vendor.example/profiler/",
            ProductTwitterUrl = "https://twitter.com/dottrace",
            ProductUrlEvaluate = "http://www.profiler-vendor.example/profiler/download/",
            CompanyName = "JetBrains",
            CompanyNameLegal = "JetBrains s.r.o.",
            Version = GlobalDefines.SemanticVersion,
            VersionMarketingString = GlobalDefines.FullMarketingVersionString,
            Icon = DotTraceWindowsProductDef.Icon
          },
          Spec = new JetSubplatformSpec()
          {
            HostName = "dotTrace",
            InstallOptions = ProductInstallSpec.ToolWindowsInRTNow,
          },
          ZoningSpec = null,
        })
      }, new[]
      {
        new LicenseAgreementForSubplatform(subplatform.Name, licenseAgreement)
      });
    }
  }
}

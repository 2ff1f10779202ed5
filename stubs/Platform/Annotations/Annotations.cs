// Stand-in for the maker's JetBrains.Annotations package: the code annotations the kept files use.
using System;

namespace JetBrains.Annotations
{
  [AttributeUsage(AttributeTargets.All)]
  public sealed class NotNullAttribute : Attribute { }

  [AttributeUsage(AttributeTargets.All)]
  public sealed class CanBeNullAttribute : Attribute { }

  [AttributeUsage(AttributeTargets.All)]
  public sealed class UsedImplicitlyAttribute : Attribute { }

  [AttributeUsage(AttributeTargets.All)]
  public sealed class PublicAPIAttribute : Attribute { }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class MeansImplicitUseAttribute : Attribute { }

  [AttributeUsage(AttributeTargets.All)]
  public sealed class ItemNotNullAttribute : Attribute { }

  /// <summary>
  /// This stub allows the attribute on any target, while the JetBrains.Annotations package limits
  /// PureAttribute to methods.
  /// </summary>
  [AttributeUsage(AttributeTargets.All)]
  public sealed class PureAttribute : Attribute { }
}

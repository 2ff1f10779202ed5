// ReSharper disable once CheckNamespace
namespace Microsoft.CodeAnalysis
{
  /// <summary>
  /// Declared locally so compiler-generated attributes in this assembly resolve without an external
  /// definition.
  /// </summary>
  internal sealed class EmbeddedAttribute : System.Attribute
  { }
}

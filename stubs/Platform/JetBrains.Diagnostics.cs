// Stand-in for the maker's assertion helpers.
using System;

namespace JetBrains.Diagnostics
{
  public static class Assertion
  {
    /// <summary>
    /// Returns the value, or throws with the message when it is null.
    /// </summary>
    public static T NotNull<T>(this T value, string message) where T : class =>
      value ?? throw new InvalidOperationException(message);
  }
}

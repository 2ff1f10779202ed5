/*
 * Declares an interface for argument factories with no members.
 */
namespace JetBrains.Profiler.Factories
{
  public interface IArgumentFactory
  {
  }
}

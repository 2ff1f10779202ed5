// Stand-in for the maker's task helpers: the kept files name the namespace and call none of them.
namespace JetBrains.Application.Threading.Tasks
{
  internal static class TaskNamespace
  {
  }
}

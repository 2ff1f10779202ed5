// Stand-in for the maker's form validation: the validators a prompt checks its value with.
using JetBrains.Application.Parts;

namespace JetBrains.Application.UI.Validation
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class FormValidators
  {
  }
}

using JetBrains.Application;
using JetBrains.Application.Parts;

namespace JetBrains.Common.Util.ViewModel.ModalWindows
{
  /// <summary>
  /// Shows view models in modal windows; nothing here asks it.
  /// </summary>
  public interface IModalDialogController
  {
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class ModalDialogController : IModalDialogController
  {
  }
}

using System;
using JetBrains.Collections.Viewable;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Lifetimes;

namespace JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs
{
  /// <summary>
  /// Content whose own buttons end the dialog through the signal.
  /// </summary>
  public interface IControlledDialogVm
  {
    ISignal<bool> DialogResultSignal { get; }
  }

  public interface IWizardPage
  {
  }

  /// <summary>
  /// A dialog around content: OK and Cancel fire the result.
  /// </summary>
  public class ContentDialogVm<TContent>
  {
    private readonly ISignal<bool> myResultSignal;

    public ContentDialogVm(TContent content, ISignal<bool> resultSignal, bool isControlledByContent,
      IDataController<bool> alwaysShow, string alwaysShowText)
    {
      Content = content;
      myResultSignal = resultSignal;
    }

    public TContent Content { get; }

    public void Ok() => myResultSignal.Fire(true);

    public void Cancel() => myResultSignal.Fire(false);
  }

  /// <summary>
  /// Edits a copy of a text.
  /// </summary>
  public class TextEditDialogVm
  {
    public TextEditDialogVm(string text) { Text = new DataProperty<string>(text); }

    public DataProperty<string> Text { get; }
  }

  /// <summary>
  /// The wizard's pages, the first one shown.
  /// </summary>
  public class WizardVm
  {
    public WizardVm(Lifetime lifetime, IWizardPage[] pages, ISignal<bool> resultSignal)
    {
      CurrentPage = new DataProperty<IWizardPage>(pages[0]);
    }

    public DataProperty<IWizardPage> CurrentPage { get; }
  }
}

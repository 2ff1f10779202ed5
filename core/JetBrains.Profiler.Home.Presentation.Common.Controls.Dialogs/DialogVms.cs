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
  /// A dialog around content: OK and Cancel fire the result. Views name this class, as they cannot
  /// name the generic one.
  /// </summary>
  public abstract class ContentDialogVm
  {
    private readonly ISignal<bool> myResultSignal;

    protected ContentDialogVm(ISignal<bool> resultSignal) { myResultSignal = resultSignal; }

    public void Ok() => myResultSignal.Fire(true);

    public void Cancel() => myResultSignal.Fire(false);
  }

  public class ContentDialogVm<TContent> : ContentDialogVm
  {
    public ContentDialogVm(TContent content, ISignal<bool> resultSignal, bool isControlledByContent,
      IDataController<bool> alwaysShow, string alwaysShowText) : base(resultSignal)
    {
      Content = content;
    }

    public TContent Content { get; }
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
  /// The wizard's pages, the first one shown; finishing fires true.
  /// </summary>
  public class WizardVm
  {
    private readonly ISignal<bool> myResultSignal;

    public WizardVm(Lifetime lifetime, IWizardPage[] pages, ISignal<bool> resultSignal)
    {
      myResultSignal = resultSignal;
      CurrentPage = new DataProperty<IWizardPage>(pages[0]);
    }

    public DataProperty<IWizardPage> CurrentPage { get; }

    public void Finish() => myResultSignal.Fire(true);
  }
}

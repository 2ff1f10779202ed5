/*
 * Wraps any object as the ViewModel of an edit-configuration wrapper. The private constructor
 * leaves Wrap as the only way to create one, and ViewModel cannot change afterwards.
 */
using System.ComponentModel;

namespace JetBrains.dotTrace.Configuration2Xml.Product.ViewModel
{
  public class EditConfigurationWrapperViewModel : INotifyPropertyChanged
  {
    public static EditConfigurationWrapperViewModel Wrap(object model)
    {
      return new EditConfigurationWrapperViewModel(model);
    }

    private EditConfigurationWrapperViewModel(object viewModel)
    {
      ViewModel = viewModel;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public object ViewModel { get; }
  }
}

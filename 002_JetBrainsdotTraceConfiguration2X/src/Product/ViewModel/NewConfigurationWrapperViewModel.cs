/*
 * Wraps any object as the ViewModel of a new-configuration wrapper. The private constructor leaves
 * Wrap as the only way to create one, and ViewModel cannot change afterwards.
 */
using System.ComponentModel;

namespace JetBrains.dotTrace.Configuration2Xml.Product.ViewModel
{
  public class NewConfigurationWrapperViewModel : INotifyPropertyChanged
  {
    public static NewConfigurationWrapperViewModel Wrap(object model)
    {
      return new NewConfigurationWrapperViewModel(model);
    }
    private NewConfigurationWrapperViewModel(object viewModel)
    {
      ViewModel = viewModel;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public object ViewModel { get; }
  }
}

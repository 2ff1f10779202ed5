// Stand-in for the maker's UI automation base of view models.
using System.ComponentModel;

namespace JetBrains.Application.UI.UIAutomation
{
  public abstract class AAutomation : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
  }
}

/*
 * Fixed text and icon for a tab header, both set once in the constructor; PropertyChanged is
 * declared but nothing here raises it.
 */
using System.ComponentModel;
using JetBrains.UI.Icons;

namespace JetBrains.SourceView.ViewModels.ViewModel.Interface.Core
{
  public class TabHeaderViewModel : INotifyPropertyChanged
  {
    private readonly string myText;
    private readonly IconId myIconId;

    public TabHeaderViewModel(string text, IconId iconId)
    {
      myText = text;
      myIconId = iconId;
    }

    public string Text
    {
      get { return myText; }
    }

    public IconId IconId
    {
      get { return myIconId; }
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}

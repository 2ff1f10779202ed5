/*
 * Source page view model contract that inherits Init from IPageViewModelBase and adds a title, a
 * warning hint and the viewer control.
 */
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;
using JetBrains.SourceView.ViewModels.ViewModel.Interface.Core;

namespace JetBrains.SourceView.ViewModels.ViewModel.Interface
{
  public interface ISourcePageViewModel :  IPageViewModelBase
  {
        /// <summary>
        /// Typed as plain object, so any title model fits.
        /// </summary>
        object TitleViewModel { get; }
        
        IDataNotifier<string> WarningHint { get; }
        
        ISourceViewerControl SourceView { get; }
    }
}

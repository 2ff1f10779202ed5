/*
 * Fills the main window's content area with the dotTrace home profiling view model, built from the
 * shell dependencies passed to the constructor. The content presenter is watched for the
 * constructor's lifetime, and every non-null placeholder it holds gets a freshly built view model.
 */
using System;
using System.IO;
using System.Windows.Markup;
using System.Windows.Controls;
using JetBrains.Annotations;
using JetBrains.Util;
using JetBrains.Profiler.Home.Presentation.Assembler.Scoping;
using JetBrains.Lifetimes;
using JetBrains.DataFlow;
using JetBrains.dotTrace.Home.Presentation.Scoping;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.dotTrace.Configuration2Xml.Assembler;
using JetBrains.Standalone.TabWell.StdApplicationUI.MainWindow;

namespace JetBrains.dotTrace.Configuration2Xml.Product.Components
{
  [ShellComponent(Instantiation.ActivatedImplicitly)]
  public class ConfigurationWindow
  {
    public ConfigurationWindow(
      Lifetime lifetime,
      [NotNull] IDotTraceHomeScopeShellDependencies shellDependencies,
      [NotNull] ITabWellMainWindow mainWindow)
    {
      if (mainWindow == null)
      {
        throw new ArgumentNullException(nameof(mainWindow));
      }

      if (shellDependencies == null)
      {
        throw new ArgumentNullException(nameof(shellDependencies));
      }

      // Each non-null presenter value comes with its own nested lifetime lt. The view model is
      // built on lt rather than on the constructor's lifetime, so it is tied to that placeholder
      // value.
      mainWindow.ContentPresenter.ForEachValue_NotNull(lifetime, (lt, mainPlaceHolder) =>
                                                                 {
                                                                   mainPlaceHolder.Content =
                                                                     BuildHomeVm(lt, shellDependencies);
                                                                 });
    }

    private object BuildHomeVm(Lifetime lifetime, IDotTraceHomeScopeShellDependencies shellDependencies)
    {
      // Scopes are chained: the home profiling scope creates an IProfileItemScope, which in turn
      // creates the DotTraceProfilingVm that is returned as content.
      return new DotTraceHomeProfilingScope(lifetime, shellDependencies).Create<IProfileItemScope>().Create<Home.GUI.WPF.ViewModels.DotTraceProfilingVm>();
    }
  }
}

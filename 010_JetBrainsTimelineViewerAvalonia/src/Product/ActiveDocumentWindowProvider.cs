/*
 * Turns the tab manager's selected snapshot document into a stream of framed windows: a non-null
 * selection yields a new placeholder window, a null selection yields null. The constructor builds
 * that stream and keeps a sink over it for the component's lifetime, and LastActiveDocumentWindow
 * reads the sink. The placeholder window does not hold data or expose a title, content or frame;
 * those members throw NotSupportedException. Its Close closes all snapshots through the manager,
 * and closing handlers registered on it are ignored.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.UI.Tabs;
using JetBrains.Application.UI.WindowManagement;
using JetBrains.Application.UI.WindowManagement.Serialization;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Lifetimes;
using JetBrains.Standalone.Shell.Avalonia.Layout;
using JetBrains.Timeline.Standalone.Product.Components;
using JetBrains.Util;
using JetBrains.Util.Media.Imaging;

namespace JetBrains.TimelineViewer.Avalonia.Product
{
  [ShellComponent(instantiation: Application.Parts.Instantiation.ContainerSyncPrimaryThread)]
  public class ActiveDocumentWindowProvider : IActiveDocumentWindowProvider
  {
    private readonly IDataSink<IFramedWindow> myDocumentWindowSink;
    
    public ActiveDocumentWindowProvider(Lifetime lifetime, SnapshotStateTabManagerComponent stateSelector)
    {
      // Each change of selection creates a fresh window object, so selecting another document
      // gives a different instance even though every instance closes the same way.
      ActiveDocumentWindow = stateSelector.SelectedDocument.ToDataProvider().Transform(x => x != null ? 
        new TimelineFramedWindow (stateSelector.CloseAllSnapshots) : null);

      // The sink keeps the latest value of the stream until the lifetime ends; without it there
      // would be nothing to read the last window from.
      myDocumentWindowSink = ActiveDocumentWindow.ToSink(lifetime);
    }

    public IDataProvider<IFramedWindow> ActiveDocumentWindow { get; }

    /// <summary>
    /// Yields null whenever the sink reports itself inactive instead of handing out a stale value.
    /// </summary>
    public IFramedWindow LastActiveDocumentWindow => myDocumentWindowSink.IsActive ? myDocumentWindowSink.Value : null;

    private class TimelineFramedWindow : IFramedWindow
    {
      /// <summary>
      /// Set once by the constructor and run by Close.
      /// </summary>
      private Action myOnClose;

      public TimelineFramedWindow(Action onClose)
      {
        myOnClose = onClose;
      }

      T IUserDataHolder.GetData<T>(Key<T> key)
      {
        throw new NotSupportedException();
      }

      void IUserDataHolder.PutData<T>(Key<T> key, T value)
      {
        throw new NotSupportedException();
      }

      T IUserDataHolder.GetOrCreateDataUnderLock<T>(Key<T> key, Func<T> factory)
      {
        throw new NotSupportedException();
      }

      T IUserDataHolder.GetOrCreateDataUnderLock<T, TState>(Key<T> key, TState state, Func<TState, T> factory)
      {
        throw new NotSupportedException();
      }

      IEnumerable<KeyValuePair<object, object>> IUserDataHolder.EnumerateData()
      {
        throw new NotSupportedException();
      }

      DataFlow.IProperty<System.Windows.Media.ImageSource> IFramedWindow.ImageSource => throw new NotSupportedException();
      Lifetime IFramedWindow.Lifetime => throw new NotSupportedException();

      string IFramedWindow.Title
      {
        get => throw new NotSupportedException();
        set => throw new NotSupportedException();
      }

      WindowFrame IFramedWindow.Frame => throw new NotSupportedException();

      object IFramedWindow.Content
      {
        get => throw new NotSupportedException();
      
        set => throw new NotSupportedException();
      }

      object IFramedWindow.TabToolTip
      {
        get => throw new NotSupportedException();
      
        set => throw new NotSupportedException();
      }

      bool? IFramedWindow.CanClose
      {
        get => throw new NotSupportedException();
        set => throw new NotSupportedException();
      }

      void IFramedWindow.Activate(bool focus)
      {
        throw new NotSupportedException();
      }

      /// <summary>
      /// The handler is dropped, so it never gets a chance to veto Close.
      /// </summary>
      void IFramedWindow.RegisterClosingHandler(Lifetime lifetime, Func<bool> closingHandler)
      {
        
      }

      /// <summary>
      /// This skips any CanClose check and closes all snapshots rather than a single document.
      /// </summary>
      void IFramedWindow.Close()
      {
        myOnClose();
      }
    }
  }
}

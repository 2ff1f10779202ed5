/*
 * Tracks whether the selected method's source file is a project item in a running Visual Studio
 * instance, and opens the file there at the method's line and column. A timer reads the method set
 * by SetMethod every second and pushes its file name into an async data pipe. A thread-pool
 * transform runs the instance search on the STA dispatcher and publishes a bool on the main
 * thread; CanOpenProvider exposes that bool and CanOpen reads it through a sink. Open repeats the
 * search on the STA dispatcher and opens the editor in the first matching instance.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Common.DevenvGateway.Interface;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Common.Util.Tasks;
using JetBrains.Common.Util.Tasks.Impl;
using JetBrains.Diagnostics;
using JetBrains.Lifetimes;
using JetBrains.SourceView.SourceModel;
using JetBrains.Threading.ThreadManager;
using JetBrains.Util;
using JetBrains.Util.Logging;
using JetBrains.Util.Threading.Tasks;

namespace JetBrains.SourceView.ViewModels.ShellComponents
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class OpenInVisualStudioComponent
  {
    private readonly IDevenvGateway myDevEnvGateway;
    private readonly IStaExecutor mySta;
    /// <summary>
    /// SetMethod writes this on the caller's thread, while the timer callback and Open read it on
    /// other threads, so each reader copies it once into a local.
    /// </summary>
    private volatile IFunctionFilenameProvider mySelectedMethod;

    /// <summary>
    /// In milliseconds; the polling timer uses it as both its first delay and its period.
    /// </summary>
    private const uint UpdateTimeout = 1000;

    private readonly IAsyncDataController<SelectedFile> mySelectedFile;
    private readonly IDataProvider<bool> myCanOpenProvider;
    private readonly IDataSink<bool> myCanOpenSink;
    private readonly ILogger myLogger;

    /// <summary>
    /// The value pushed on each timer tick; HasNewFileName is true when the name differs from the
    /// value last pushed.
    /// </summary>
    private struct SelectedFile
    {
      public bool HasNewFileName;
      public FileSystemPath FileName;
    }

    public OpenInVisualStudioComponent(Lifetime lifetime, ILogger logger, IDevenvGateway devEnvGateway, IStaExecutor sta)
    {
      myLogger = logger;
      myDevEnvGateway = devEnvGateway;
      mySta = sta;
      mySelectedFile = DataProviders.CreateAsync<SelectedFile>();

      // The STA scheduler is built only when the first search needs it, so a component that never
      // sees a file name never creates one.
      var staDispatcher = Lazy.Create(() => new DispatcherTaskScheduler(AsyncLifetime.Eternal, new StaThreadDispatcher(sta.GetTargetDispatcher())));

      myCanOpenProvider = mySelectedFile
        .Switch()
        .ToThreadPool(new DataPipeLifetime(lifetime))
        .ControlledTransform((selectedFile, executionController, transformController) =>
        {
          // A changed file clears the flag at once, so the command is not left enabled for the
          // previous file while the new search runs.
          if (selectedFile.HasNewFileName)
          {
            transformController.RaiseChanged(false);
          }

          // With no file there is nothing to search: the value stays false if the name just
          // changed, otherwise the last published value stays.
          if (selectedFile.FileName.IsNullOrEmpty())
          {
            return;
          }

          var task = staDispatcher.Value.Schedule(_ =>
          {
            using (var lf = new TransientLifetime())
              return TryFindAliveDevEnvWithFile(lf, selectedFile.FileName);
          }
          );

          // A search over 500 ms disables the command while it waits, then hands the wait to the
          // execution controller; the finally block gives the task a last 100 ms even if that wait
          // ends early.
          if (!task.Wait(TimeSpan.FromMilliseconds(500)))
          {
            transformController.RaiseChanged(false);
            try
            {
              executionController.Wait(task);
            }
            finally
            {
              task.Wait(TimeSpan.FromMilliseconds(100));
            }
          }

          // A faulted, cancelled or unfinished task gives false, and so does a search that found
          // no instance.
          transformController.RaiseChanged(task.Status == TaskStatus.RanToCompletion && task.Result != null);
        })
        .SwitchToMainThread(false);

      myCanOpenSink = myCanOpenProvider.ToSink(lifetime);

      // Disposed when the lifetime ends, which stops the polling.
      var timer = new Timer(OnTimer, null, UpdateTimeout, UpdateTimeout);
      lifetime.OnTermination(timer.Dispose);
    }

    public void SetMethod(IFunctionFilenameProvider selectedMethod)
    {
      mySelectedMethod = selectedMethod;
    }

    public IDataProvider<bool> CanOpenProvider
    {
      get { return myCanOpenProvider; }
    }

    private void OnTimer(object state)
    {
      var fileName = mySelectedMethod?.FileName;
      mySelectedFile.RaiseChanged(
        new SelectedFile
          {
            FileName = fileName,
            HasNewFileName = fileName != mySelectedFile.Value.FileName
          });
    }

    public bool CanOpen()
    {
      return myCanOpenSink.Value;
    }

    public void Open()
    {
      // Taken once, so the null check, the file name and the line and column all come from the
      // same method even if SetMethod runs meanwhile.
      var methodInfo = mySelectedMethod;
      if (methodInfo == null)
        return;

      var filename = methodInfo.FileName;
      if (filename.IsNullOrEmpty())
        return;

      // The search and the editor call run on the STA dispatcher, the same one the polling search
      // uses.
      mySta.GetTargetDispatcher().Invoke("OpenInVisualStudioExecute", () =>
      {
        using (var lf = new TransientLifetime())
        {
          var ideInstance = TryFindAliveDevEnvWithFile(lf, filename);
          if (ideInstance == null)
            return;

          ideInstance.OpenInEditor(filename.FullPath, methodInfo.Line, methodInfo.Column);
        }
      });
    }

    private IDevenvGatewayInstance TryFindAliveDevEnvWithFile(Lifetime lifetime, [CanBeNull] FileSystemPath filename)
    {
      if (filename.IsNullOrEmpty())
        return null;

      try
      {
        myLogger.Trace("Searching VS with file {0}", filename);

        // This list only feeds the count in the log; the loop below asks the gateway for the
        // instances a second time.
        var instances = myDevEnvGateway.GetIdeInstances(lifetime).ToList();
        myLogger.Trace("Found {0} VS instances (Gateway: {1}), enumerating:", instances.Count, myDevEnvGateway.GetType());

        var i = 0;
        foreach (var ideInstance in myDevEnvGateway.GetIdeInstances(lifetime))
        {
          myLogger.Trace("Instance #{0}: {1}, IsAlive: {2}", i, ideInstance, ideInstance.IsAlive);
          // Instances that are not alive are skipped, and the first alive instance that reports
          // the path as a project item is returned.
          if (!ideInstance.IsAlive)
            continue;

          myLogger.Trace("Start searching for {0} in {1}", filename, ideInstance);
          
          var result = ideInstance.HasProjectItem(filename.FullPath);
          myLogger.Trace("Result: {0}", result);

          if (result)
            return ideInstance;

          i++;
        }

        myLogger.Trace("No VS instances with {0} were found", filename);

        return null;
      }
      catch (COMException)
      {
        //no active instances
        return null;
      }
    }
  }
}

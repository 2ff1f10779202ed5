/*
 * Lets the user pick a process by dragging from this view onto another window. A left press
 * installs a Windows input hook tied to a per-drag lifetime and captures the mouse. Moves more
 * than 100 units from the press point minimize the host window and track the window under the
 * pointer, recording its process id and setting the cursor to show whether that process is
 * acceptable. Release, or Escape seen by the hook, ends the drag, terminates the lifetime,
 * restores the window and passes the pid to SelectPid when IsPidInList accepts it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JetBrains.Application.Interop.NativeHook;
using JetBrains.Diagnostics;
using JetBrains.Interop.WinApi;
using JetBrains.Lifetimes;
using JetBrains.Threading;
using JetBrains.UI.Extensions;
using JetBrains.Util;
using JetBrains.Util.Logging;
using Cursors = System.Windows.Input.Cursors;

namespace JetBrains.Profiler.Home.GUI.WPF.Views
{
  public class WindowInfo
  {
    public WindowInfo(IntPtr hwnd)
    {
      HWnd = hwnd;
    }

    /// <summary>
    /// True only when the owning process is found and is not the current process, so this app's own
    /// windows never count.
    /// </summary>
    public bool IsNonowningProcess
    {
      get
      {
        var process = OwningProcess;
        return process != null && process.Id != System.Diagnostics.Process.GetCurrentProcess().Id;
      }
    }

    public System.Diagnostics.Process OwningProcess => GetWindowThreadProcess(HWnd);
    public IntPtr HWnd { get; }

    public string Description
    {
      get
      {
        var process = OwningProcess;
        return process.MainWindowTitle + " - " + process.ProcessName + " [" + process.Id + "]";
      }
    }

    public override string ToString()
    {
      return Description;
    }

    /// <summary>
    /// Resolves the process id of the window's thread; when GetProcessById throws ArgumentException
    /// for that id, null is returned.
    /// </summary>
    public static System.Diagnostics.Process GetWindowThreadProcess(IntPtr hwnd)
    {
      int processId = User32Dll.Helpers.GetWindowProcessId(hwnd);
      try
      {
        return System.Diagnostics.Process.GetProcessById(processId);
      }
      catch (ArgumentException)
      {
        return null;
      }
    }
  }

  public partial class WindowFinderView
  {
    private readonly ILogger myLogger = Logger.GetLogger(typeof(WindowFinderView));

    /// <summary>
    /// Set by the host: IsPidInList decides whether a pid may be picked and SelectPid receives the
    /// pick; both are skipped when null.
    /// </summary>
    public static readonly DependencyProperty IsPidInListProperty = DependencyProperty.Register(nameof(IsPidInList), typeof(Predicate<int>), typeof(WindowFinderView), new PropertyMetadata(null));
    public static readonly DependencyProperty SelectPidProperty = DependencyProperty.Register(nameof(SelectPid), typeof(Action<int>), typeof(WindowFinderView), new PropertyMetadata(null));

    public Predicate<int> IsPidInList
    {
      get { return (Predicate<int>)GetValue(IsPidInListProperty); }
      set { SetValue(IsPidInListProperty, value); }
    }

    public Action<int> SelectPid
    {
      get { return (Action<int>)GetValue(SelectPidProperty); }
      set { SetValue(SelectPidProperty, value); }
    }

    private readonly Action<MouseEventArgs> myOnStartDragAction;

    private LifetimeDefinition myDragLifetimeDef;
    private Cursor myFailedCursor;
    private WindowsHookManager myHookManager;
    private bool myIsDragging;
    private Cursor myMatchedCursor;
    private Point myStartDraggingPoint;
    private WindowState myWindowStateOnActionStart;
    private WindowInfo myWindowUnderCursor;

    /// <summary>
    /// -1 means no window has been picked; it is the start value and the value Escape resets to.
    /// </summary>
    private int mySelectedPid = -1;

    public WindowFinderView()
    {
      InitializeComponent();
      LoadCustomCursor();

      PreviewMouseLeftButtonDown += MouseLButtonDown;
      MouseMove += MouseMoveHandler;
      MouseLeftButtonUp += MouseLButtonUp;

      // Runs on each drag move and starts the real drag only once the pointer is more than 100
      // units from the press point: (61,80) from (0,0) is about 100.6 and starts it, while (60,80)
      // is exactly 100 and does not. Once the host window is minimized the check returns early, so
      // later moves skip it.
      myOnStartDragAction = e =>
      {
        var window = this.FindWindow();
        if (window?.WindowState == WindowState.Minimized || Distance(e.GetPosition(this), myStartDraggingPoint) <= 100)
          return;

        OnStartDrag();
        CaptureMouse();
        AnalyzeWindowUnderCursor();
      };
    }

    private void LoadCustomCursor()
    {
      myMatchedCursor = Cursors.Cross;
      myFailedCursor = Cursors.No;
    }

    private void OnStartDrag()
    {
      var window = this.FindWindow();
      if (window == null)
        return;

      // The prior state is saved so that OnEndDrag can restore it.
      myWindowStateOnActionStart = window.WindowState;
      window.WindowState = WindowState.Minimized;
    }

    private void OnEndDrag()
    {
      var window = this.FindWindow();
      if (window == null)
        return;

      if (window.WindowState == WindowState.Minimized)
        window.WindowState = myWindowStateOnActionStart;

      // Selection happens only if the predicate accepts the last recorded pid.
      if (IsPidInList?.Invoke(mySelectedPid) == true)
        SelectPid?.Invoke(mySelectedPid);
    }

    private void MouseLButtonDown(object sender, MouseButtonEventArgs e)
    {
      PrepareHooking();
      StartTargetsSearch(e);
      e.Handled = true;
    }

    /// <summary>
    /// The input hook sees key presses made while the pointer is outside this app. Escape cancels
    /// the drag.
    /// </summary>
    private void OnHookInputMessage(WindowsMessageEventArgs args)
    {
      if ((args.Message == WindowsMessage.KEYDOWN || args.Message == WindowsMessage.SYSKEYDOWN) && (int)args.WParam == (int)System.Windows.Forms.Keys.Escape)
      {
        myLogger.LogMessage(LoggingLevel.INFO, "Diagnosed ONHOOK key down");
        // Because the pid is cleared before ending, IsPidInList receives -1, not the window under
        // the pointer.
        mySelectedPid = -1;
        MouseLButtonUp(null, null);
      }
    }

    private void MouseMoveHandler(object sender, MouseEventArgs e)
    {
      if (!myIsDragging)
        return;

      // A move with the button already up stops the search without calling OnEndDrag, so no pid is
      // selected and a minimized window is not restored.
      if (e.LeftButton == MouseButtonState.Released)
      {
        StopTargetsSearch(e);
        return;
      }

      AnalyzeWindowUnderCursor();
      myOnStartDragAction(e);
    }

    private void AnalyzeWindowUnderCursor()
    {
      var hwnd = GetWindowUnderMouse();
      // The first call after a press only records the current window, so the pid and cursor change
      // only once the pointer reaches a different window.
      if (myWindowUnderCursor == null)
        myWindowUnderCursor = new WindowInfo(hwnd);
      if (hwnd == myWindowUnderCursor.HWnd)
        return;

      myWindowUnderCursor = new WindowInfo(hwnd);
      mySelectedPid = myWindowUnderCursor.OwningProcess.Id;

      // The Cross cursor appears when the target belongs to another process and the host accepts
      // its pid; the No cursor appears otherwise.
      Cursor = myWindowUnderCursor.IsNonowningProcess && IsPidInList?.Invoke(mySelectedPid) ==true ? myMatchedCursor : myFailedCursor;
    }

    private void MouseLButtonUp(object sender, MouseButtonEventArgs e)
    {
      StopTargetsSearch(e);
      OnEndDrag();
    }

    private void PrepareHooking()
    {
      // Each press gets a fresh lifetime; the hook manager and its input subscription are created
      // on it, and StopTargetsSearch terminates it.
      myDragLifetimeDef = Lifetime.Define(nameof(WindowFinderView));
      myHookManager = new WindowsHookManager(myDragLifetimeDef.Lifetime, JetDispatcher.CurrentDispatcher);
      myHookManager.AdviseInputMessage(myDragLifetimeDef.Lifetime, OnHookInputMessage);
    }

    private void StartTargetsSearch(MouseEventArgs e)
    {
      CaptureMouse();
      myStartDraggingPoint = e.GetPosition(this);
      myIsDragging = true;
      Cursor = myFailedCursor;

      // Reset so that AnalyzeWindowUnderCursor treats the next window it sees as new.
      myWindowUnderCursor = null;
    }

    private void StopTargetsSearch(MouseEventArgs e)
    {
      ReleaseMouseCapture();
      myIsDragging = false;
      Cursor = null;

      myDragLifetimeDef?.Terminate();
    }

    private double Distance(Point p1, Point p2)
    {
      return Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
    }

    public static IntPtr GetWindowUnderMouse()
    {
      var point = User32Dll.Helpers.GetCursorInfo();
      // Returns the window handle at the cursor position, or zero when there is none.
      if (User32Dll.WindowFromPoint(point) == IntPtr.Zero)
        return IntPtr.Zero;

      return User32Dll.WindowFromPoint(point);
    }
  }
}

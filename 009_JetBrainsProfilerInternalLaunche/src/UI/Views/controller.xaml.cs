/*
 * Implements the profiler controller window. The view model drives it through a binding and a
 * subscription, and the window handles its own edge resizing and taskbar icon. Expanding the
 * details panel switches SizeToContent to Manual, and OnPropertyChanged then runs CorrectSize. The
 * remembered expanded height moves from SavedHeightForOnload into mySavedMaxHeight on load, and
 * back again on closing. A mouse resize runs down, move, up on a Border: mouse down records which
 * edges were grabbed and captures the mouse, and each move resizes until mouse up releases it.
 * Closing is cancelled unless myCloseRequested is set.
 */
namespace JetBrains.Profiler.InternalLauncher.UI.Views
{
  using System;
  using System.ComponentModel;
  using System.Diagnostics.CodeAnalysis;
  using System.Runtime.InteropServices;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Input;
  using System.Windows.Interop;
  using System.Windows.Threading;
  using InternalLauncher;
  using JetBrains.Annotations;
  using JetBrains.Diagnostics;
  using JetBrains.Interop.WinApi;
  using JetBrains.Lifetimes;
  using JetBrains.Util;
  using JetBrains.Util.Logging;
  using Controls;

  public partial class Controller : ApplicationWindowBase, IControllerWindow
  {
    [NotNull]
    private readonly ControllerVM myViewModel;

    private static readonly ILogger Logger = JetBrains.Util.Logging.Logger.GetLogger(typeof(Controller));
    /// <summary>
    /// Registered message id for TaskbarButtonCreated, compared against incoming messages in
    /// WndProcHook.
    /// </summary>
    private static readonly uint ourTaskbarButtonCreated = User32Dll.RegisterWindowMessageW("TaskbarButtonCreated");
    /// <summary>
    /// Icon copies owned by this window; each is destroyed when replaced and again in OnClosed.
    /// </summary>
    private IntPtr myTaskbarBigIconCopy = IntPtr.Zero;
    private IntPtr myTaskbarSmallIconCopy = IntPtr.Zero;
    [DllImport("user32.dll", SetLastError = true)]
    static extern IntPtr CopyIcon(IntPtr hIcon);

    /// <summary>
    /// True between a mouse down on a border band and the matching mouse up; the four side flags
    /// are only meaningful while it is set.
    /// </summary>
    private bool myDragStarted;
    private bool fromLeftSide, fromRightSide, fromTopSide, fromBottomSide;
    /// <summary>
    /// Set from outside before the window loads. OnLoaded reads it, and OnClosing overwrites it
    /// with mySavedMaxHeight, so a value of -1 comes back when no height was ever recorded.
    /// </summary>
    [NotNull]
    public double SavedHeightForOnload { private get; set; }
    /// <summary>
    /// Height used in expanded (Manual) mode; -1 means none recorded yet, and CorrectSize then
    /// falls back to cMinExpandedHeight.
    /// </summary>
    private int mySavedMaxHeight = -1;
    private const int cMinWidth = 550;
    private const int cMinExpandedHeight = 230;
    /// <summary>
    /// Width in pixels of the band inside a Border that counts as a resize edge.
    /// </summary>
    private const int cBorderShiftMargin= 6;
    /// <summary>
    /// wParam values selecting which icon WM_GETICON and WM_SETICON act on.
    /// </summary>
    private const int ICON_SMALL = 0;
    private const int ICON_BIG = 1;
    private const uint WM_GETICON = 0x007F;
    private const uint WM_SETICON = 0x0080;

    public Controller([NotNull] Lifetime lt, [NotNull] ControllerVM vm) : base(vm)
    {
      myViewModel = vm;
      InitializeComponent();
      KeyDown += OnKeyDown;
      Closing += OnClosing;
      Loaded += OnLoaded;
      // Expanded uses Manual sizing so the user can resize the height; collapsed lets the height
      // follow the content. Either change reaches CorrectSize through OnPropertyChanged.
      vm.IsDetailsPanelExpanded.Change.Advise(lt, args =>
        {
          if (args.HasNew)
            SizeToContent = args.New ? SizeToContent.Manual : SizeToContent.Height;

        });
      SetBinding(TopmostProperty, new Binding($"{nameof(myViewModel.AlwaysOnTop)}.{nameof(myViewModel.AlwaysOnTop.Value)}") { Source = vm});
    }

    private void OnLoaded([NotNull] object sender, [NotNull] RoutedEventArgs e)
    {
      if (SavedHeightForOnload > 0)
      {
        // Clamps to the expanded minimum, so a saved 180 becomes 230. The height is applied only
        // if the window is already expanded; otherwise CorrectSize applies it on the next expand.
        mySavedMaxHeight = Math.Max((int) SavedHeightForOnload, cMinExpandedHeight);
        if (SizeToContent == SizeToContent.Manual)
          Height = mySavedMaxHeight;
      }
    }

    private void OnClosing([NotNull] object sender, [NotNull] CancelEventArgs cancelEventArgs)
    {
      Logger.LogMessage(LoggingLevel.INFO, $"Called close event. Reason = {(myCloseRequested?"internal":"external")}");
      // Runs before the cancel check, so the height is handed back even when the close is refused.
      SavedHeightForOnload = mySavedMaxHeight;
      if (!myCloseRequested)
        cancelEventArgs.Cancel = true;
    }

    private void OnKeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
    {
      if ((e.Key == Key.System) && (e.SystemKey == Key.F4))
        e.Handled = true; //neve close controller on alt+f4
      // Ctrl+C is checked through the keyboard state, so either Ctrl key works.
      if (e.Key == Key.C)
      {
        if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
        {
          myViewModel.CopyCurrentProcessInfoIntoClipboard();
          e.Handled = true;
        }
      }
    }

    [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
    [NotNull]
    protected override void OnPropertyChanged([NotNull] DependencyPropertyChangedEventArgs e)
    {
      base.OnPropertyChanged(e);
      // Each time the window becomes visible while not topmost, it is forced topmost.
      // DeactivateAsync then restores the view model's AlwaysOnTop binding two seconds later.
      if (ReferenceEquals(e.Property, VisibilityProperty) && ((Visibility) e.NewValue) == Visibility.Visible)
        if (!Topmost)
        {
          Topmost = true;
          DeactivateAsync();
        }

      if (ReferenceEquals(e.Property, SizeToContentProperty))
        // Hack to fix minimum width and heights.
        CorrectSize((SizeToContent)e.NewValue);
    }

    private void CorrectSize(SizeToContent newValue)
    {
      // Expanding restores the remembered height and stops the user from shrinking below 230.
      // Collapsing drops MinHeight first, so the small Height of 50 is allowed before content
      // sizing takes over.
      if (newValue == SizeToContent.Manual)
      {
        // Correction of expanded controller minimum size to avoid collapse by user.
        if (mySavedMaxHeight == -1)
          mySavedMaxHeight = cMinExpandedHeight;
        Height = mySavedMaxHeight;
        MinHeight = cMinExpandedHeight;
      }
      //Correction of collapsed controller size to appear after mode switch to SizeToContent.Height
      else if (newValue == SizeToContent.Height)
      {
        MinHeight = 0;
        Height = 50;
      }
    }

    /// <summary>
    /// Hack for correcting remembered manual resizing height when the controller is expanded back
    /// without manual resizing.
    /// </summary>
    private void Controller_OnSizeChanged([NotNull] object sender, [NotNull] SizeChangedEventArgs e)
    {
      Logger.LogMessage(LoggingLevel.INFO, "OnSizeChanged: Entered with request {0} and Mode={1}", (int) e.NewSize.Height, SizeToContent);
      // controller height after expanding without manual resizin is MaxHeight, it grows to desired height, so criterion is not 'equal', but is 'approx. equal',
      var approxEqual = Math.Abs(e.NewSize.Height - mySavedMaxHeight) < 50;
      if (SizeToContent == SizeToContent.Manual && approxEqual)
      {
        Logger.LogMessage(LoggingLevel.INFO, "OnSizeChanged: Correcting mySavedMaxHeight to " + ((int)e.NewSize.Height));
        mySavedMaxHeight = (int)e.NewSize.Height;
      }
    }

    private void DraggableArea_OnMouseDown([NotNull] object sender, [NotNull] MouseButtonEventArgs e)
    {
      if (e.ChangedButton == MouseButton.Left) 
        DragMove();
    }

    private void BorderOnMouseEnter([NotNull] object sender, [NotNull] MouseEventArgs e)
    {
      if (!myDragStarted)
        ChangeMouseCursorOnPosition(e, (Border)sender);
    }

    private void BorderOnMouseLeave([NotNull] object sender, [NotNull] MouseEventArgs e)
    {
      if (!myDragStarted)
        MarkMouseLeave(sender);
    }

    private void BorderOnMouseDown([NotNull] object sender, [NotNull] MouseButtonEventArgs e)
    {
      if (e.ButtonState != MouseButtonState.Pressed) return;
      var control = (Border) sender;
      // A press inside the border but away from its edge bands starts no resize. Capturing the
      // mouse keeps move and up events coming to this border after the cursor leaves it.
      myDragStarted = IsMouseOnBorder(e, control);
      if (myDragStarted)
      {
        fromLeftSide = IsMouseOnLBorder(e, control);
        fromRightSide = IsMouseOnRBorder(e, control);
        fromTopSide = IsMouseOnTBorder(e, control);
        fromBottomSide = IsMouseOnBBorder(e, control);
        Mouse.Capture(control);
      }
    }

    private void BorderOnMouseUp([NotNull] object sender, [NotNull] MouseButtonEventArgs e)
    {
      if (myDragStarted)
        Mouse.Capture((Border) sender, CaptureMode.None);
      myDragStarted = false;
    }

    private unsafe void BorderOnMouseMove([NotNull] object sender, [NotNull] MouseEventArgs e)
    {
      var control = (Border) sender;
      if (myDragStarted)
      {
        // The position is relative to the window, so for the right and bottom edges it is the new
        // size directly.
        var pos = Mouse.GetPosition(this);
        if (fromRightSide)
        {
          if (pos.X > 0)
            Width = pos.X;
        }

        if (fromBottomSide)
        {
          if (pos.Y > 0)
            Height = pos.Y;
        }

        if (fromLeftSide)
        {
          //if less then minWidth, then actualleft stop moving
          var actualLeft = Math.Min(Width - cMinWidth, pos.X);
          if (Width - actualLeft > cMinWidth)
          {
            // SetWindowPos takes screen pixels, so both corners are converted and the left and
            // width change in one call, without reordering or activating the window.
            var screenLeftTopPixel = PointToScreen(new Point(actualLeft, 0));
            var screenRightBottomPixel = PointToScreen(new Point(Width, Height));
            User32Dll.SetWindowPos(Handle, null,
                                   (int)screenLeftTopPixel.X,
                                   (int)screenLeftTopPixel.Y,
                                   (int)(screenRightBottomPixel.X - screenLeftTopPixel.X),
                                   (int)(screenRightBottomPixel.Y - screenLeftTopPixel.Y),
                                   (uint)(SetWindowPosFlags.SWP_NOOWNERZORDER | SetWindowPosFlags.SWP_NOZORDER | SetWindowPosFlags.SWP_NOACTIVATE));
          }
          else
            Width -= actualLeft;
        }

        if (fromTopSide)
          if (pos.Y < Height && (pos.Y > 0 || (int)Height != (int)MaxHeight))
          {
            // The top edge stops once the height is down to its minimum, as the left edge does.
            var actualTop = Math.Min(ActualHeight - MinHeight, pos.Y);
            Top += actualTop;
            Height -= actualTop;
          }

        return;
      }

      // A changed cursor that is now off every edge band is reset to the arrow; otherwise the
      // cursor is updated for the current position.
      if (WereOnBorder(control) && !IsMouseOnBorder(e, control))
      {
        MarkMouseLeave(sender);
        return;
      }

      ChangeMouseCursorOnPosition(e, control);
    }

    /// <summary>
    /// Only resizable cursor can be changed
    /// </summary>
    private void ChangeMouseCursorOnPosition(MouseEventArgs e, Border border)
    {
      // Corner and vertical cursors appear only in Manual mode; the horizontal cursor appears in
      // any mode. When nothing matches, the cursor is left as it was.
      if (SizeToContent == SizeToContent.Manual && (IsMouseOnLBorder(e, border) && IsMouseOnTBorder(e, border)))
        border.Cursor = Cursors.SizeNWSE;
      else if (SizeToContent == SizeToContent.Manual && (IsMouseOnLBorder(e, border) && IsMouseOnBBorder(e, border)))
        border.Cursor = Cursors.SizeNESW;
      else if (SizeToContent == SizeToContent.Manual && (IsMouseOnRBorder(e, border) && IsMouseOnTBorder(e, border)))
        border.Cursor = Cursors.SizeNESW;
      else if (SizeToContent == SizeToContent.Manual && (IsMouseOnRBorder(e, border) && IsMouseOnBBorder(e, border)))
        border.Cursor = Cursors.SizeNWSE;
      else if (SizeToContent == SizeToContent.Manual && (IsMouseOnTorBBorder(e, border) && !IsMouseOnLorRBorder(e, border)))
        border.Cursor = Cursors.SizeNS;  //vertical resize handle
      else if (IsMouseOnLorRBorder(e, border) && !IsMouseOnTorBBorder(e, border))
        border.Cursor = Cursors.SizeWE;
    }

    private void MarkMouseLeave([NotNull] object sender) =>
      ((Border)sender).Cursor = Cursors.Arrow;

    /// <summary>
    /// The cursor doubles as the record of whether the mouse was last over an edge band.
    /// </summary>
    private bool WereOnBorder([NotNull] Border border) =>
      border.Cursor != Cursors.Arrow;

    private static bool IsMouseOnBorder([NotNull] MouseEventArgs e, [NotNull] Border control) =>
      IsMouseOnLorRBorder(e, control) || IsMouseOnTorBBorder(e, control);

    private static bool IsMouseOnLorRBorder([NotNull] MouseEventArgs e, [NotNull] Border control) =>
      IsMouseOnLBorder(e, control) || IsMouseOnRBorder(e, control);

    private static bool IsMouseOnTorBBorder([NotNull] MouseEventArgs e, [NotNull] Border control) =>
      IsMouseOnTBorder(e, control) || IsMouseOnBBorder(e, control);

    private static bool IsMouseOnLBorder([NotNull] MouseEventArgs e, [NotNull] Border control) =>
      e.GetPosition(control).X < cBorderShiftMargin;

    private static bool IsMouseOnRBorder([NotNull] MouseEventArgs e, [NotNull] Border control)
    {
      var pos = e.GetPosition(control);
      // For a border 400 wide, the right band is 394 < X < 400; the bottom band is computed the
      // same way.
      return pos.X > control.ActualWidth - cBorderShiftMargin && pos.X < control.ActualWidth;
    }

    private static bool IsMouseOnTBorder([NotNull] MouseEventArgs e, [NotNull] Border control) =>
      e.GetPosition(control).Y < cBorderShiftMargin;

    private static bool IsMouseOnBBorder([NotNull] MouseEventArgs e, [NotNull] Border control)
    {
      var pos = e.GetPosition(control);
      return pos.Y > control.ActualHeight - cBorderShiftMargin && pos.Y < control.ActualHeight;
    }

    private void DeactivateAsync()
    {
      // Tick is subscribed after Start; the timer ticks on this dispatcher, so it cannot fire
      // before this method returns. It stops itself on the first tick.
      var timer = new DispatcherTimer
                  {
                    Interval = TimeSpan.FromSeconds(2)
                  };
      timer.Start();
      timer.Tick += (s, a) =>
      {
        timer.Stop();
        DeActivate();
      };
    }

    private void DeActivate()
    {
      Logger.LogMessage(LoggingLevel.INFO, "Controller(ApplicationWindowBase) --DeActivate CALLED");
      Topmost = false;
      // Drops the forced value and ties Topmost to AlwaysOnTop again, as the constructor did.
      SetBinding(TopmostProperty, new Binding($"{nameof(myViewModel.AlwaysOnTop)}.{nameof(myViewModel.AlwaysOnTop.Value)}") { Source = myViewModel});
    }

    [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
    protected override void OnSourceInitialized([NotNull] EventArgs e)
    {
      base.OnSourceInitialized(e);
      var source = PresentationSource.FromVisual(this) as HwndSource;
      // The hook sees this window's native messages before WPF handles them.
      source?.AddHook(WndProcHook);
    }

    [NotNull]
    private unsafe IntPtr WndProcHook([NotNull] IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      // The icons are set again whenever the taskbar announces a newly created button for the
      // window.
      if (msg == ourTaskbarButtonCreated)
      {
        var windowPtr = (void*) hwnd;
        RefreshTaskbarButtonIcon(windowPtr, ICON_BIG, ref myTaskbarBigIconCopy);
        RefreshTaskbarButtonIcon(windowPtr, ICON_SMALL, ref myTaskbarSmallIconCopy);
      }
      // Returns zero and leaves handled false, so WPF still processes every message.
      return IntPtr.Zero;
    }

    private static unsafe void RefreshTaskbarButtonIcon(void* hwnd, int iconType, ref IntPtr ownedCopy)
    {

      // On a later refresh WM_GETICON returns the copy set last time. It is copied again before
      // the old copy is destroyed, and the new one is set first, so the window never holds a
      // destroyed icon.
      var icon = User32Dll.SendMessageW(hwnd, WM_GETICON, (IntPtr)iconType, IntPtr.Zero);
      if (icon == IntPtr.Zero)
        return;
      var iconCopy = CopyIcon(icon);
      if (iconCopy == IntPtr.Zero)
        return;

      User32Dll.SendMessageW(hwnd, WM_SETICON, (IntPtr)iconType, iconCopy);

      DestroyTaskbarIconCopy(ref ownedCopy);
      ownedCopy = iconCopy;
    }

    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);
      DestroyTaskbarIconCopy(ref myTaskbarBigIconCopy);
      DestroyTaskbarIconCopy(ref myTaskbarSmallIconCopy);
    }

    /// <summary>
    /// Clears the field after destroying, so a second call for the same field does nothing.
    /// </summary>
    private static unsafe void DestroyTaskbarIconCopy(ref IntPtr ownedCopy)
    {
      if (ownedCopy == IntPtr.Zero)
        return;
      User32Dll.DestroyIcon((void*)ownedCopy);
      ownedCopy = IntPtr.Zero;
    }

    private unsafe void* Handle => (void*) new WindowInteropHelper(this).Handle;

    bool IControllerWindow.Topmost { get => Topmost;
      set => Topmost = value; }

    void IControllerWindow.Show()
    {
      Show();
    }
  }
}

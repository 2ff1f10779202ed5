using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using JetBrains.dotTrace.TreeControl;
using JetBrains.Util.NetFX.Interop.GraphicsContainers;

namespace Tests.TreeControl
{
  /// <summary>
  /// WinForms under Mono needs an X display: one Xvfb is started for the test run when none is set;
  /// it ends after the test process.
  /// </summary>
  internal static class Display
  {
    private static readonly object ourLock = new object();
    private static bool ourReady;

    public static void Ensure()
    {
      lock (ourLock)
      {
        if (ourReady) return;
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
        {
          var watch = $"Xvfb -displayfd 1 -nolisten tcp & x=$!; while kill -0 {Process.GetCurrentProcess().Id}; do sleep 1; done; kill $x";
          var xvfb = Process.Start(new ProcessStartInfo("sh", $"-c \"{watch}\"")
            {UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true});
          Environment.SetEnvironmentVariable("DISPLAY", ":" + xvfb.StandardOutput.ReadLine());
        }
        ourReady = true;
      }
    }
  }

  /// <summary>
  /// A row node with a name and a fixed content width; the control's own nodes read WPF fonts.
  /// </summary>
  internal sealed class Node : TreeViewRowNode
  {
    public string Name;

    public override string ToString() => Name;

    public override AbstractTreeNode CreateChild() => new Node();

    public Node Add(string name)
    {
      var child = (Node) AddChild();
      child.Name = name;
      return child;
    }

    protected override int ContentPreferredWidth => 300;
    protected override int ContentPreferredWidthFast => 300;
    protected override void DrawContent(Rectangle bounds, IGraphicsContainer gc) { }
    public override bool HasImage => false;
    public override bool HasMouse { get; protected set; }
    public override Point MouseLocation { get; protected set; }
  }

  internal static class TestTree
  {
    /// <summary>
    /// root (hidden) with a (a1, a2 (a2x)), b. Rows: 1 a, 2 a1, 3 a2, 4 a2x, 5 b once all are expanded.
    /// </summary>
    public static JetBrains.dotTrace.TreeControl.TreeControl Create(out Node a, out Node a1, out Node a2, out Node a2x, out Node b)
    {
      Display.Ensure();
      var root = new Node {Name = "root"};
      var tree = new JetBrains.dotTrace.TreeControl.TreeControl(root) {Width = 200, Height = 200};
      // The row height comes from OnDpiChange, which reads the WPF system font.
      typeof(JetBrains.dotTrace.TreeControl.TreeControl).GetField("_rowFixedHeight", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tree, 20);
      a = root.Add("a");
      a1 = a.Add("a1");
      a2 = a.Add("a2");
      a2x = a2.Add("a2x");
      b = root.Add("b");
      root.Expanded = true;
      return tree;
    }
  }
}

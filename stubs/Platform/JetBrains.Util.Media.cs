// Stand-in for the maker's media types: font styles, colours and points in the platform's own units.
using System;
using System.Drawing;
using JetBrains.UI.Utils;

namespace JetBrains.Util.Media
{
  [Flags]
  public enum JetFontStyles
  {
    Regular = 0,
    Bold = 1,
    Italic = 2
  }

  public struct JetRgbaColor
  {
    public JetRgbaColor(byte r, byte g, byte b, byte a)
    {
      R = r;
      G = g;
      B = b;
      A = a;
    }

    public byte R { get; }
    public byte G { get; }
    public byte B { get; }
    public byte A { get; }

    public static JetRgbaColor FromRgb(byte r, byte g, byte b) => new JetRgbaColor(r, g, b, 255);

    public static JetRgbaColor FromArgb(byte a, byte r, byte g, byte b) => new JetRgbaColor(r, g, b, a);
  }

  public static class JetRgbaColors
  {
    public static readonly JetRgbaColor Black = new JetRgbaColor(0, 0, 0, 255);
    public static readonly JetRgbaColor Transparent = new JetRgbaColor(255, 255, 255, 0);
    public static readonly JetRgbaColor Green = JetRgbaColor.FromRgb(0, 128, 0);
    public static readonly JetRgbaColor Blue = JetRgbaColor.FromRgb(0, 0, 255);
    public static readonly JetRgbaColor DarkCyan = JetRgbaColor.FromRgb(0, 139, 139);
    public static readonly JetRgbaColor Teal = JetRgbaColor.FromRgb(0, 128, 128);
    public static readonly JetRgbaColor LightGray = JetRgbaColor.FromRgb(211, 211, 211);
    public static readonly JetRgbaColor DeepSkyBlue = JetRgbaColor.FromRgb(0, 191, 255);
    public static readonly JetRgbaColor LightBlue = JetRgbaColor.FromRgb(173, 216, 230);
    public static readonly JetRgbaColor Red = JetRgbaColor.FromRgb(255, 0, 0);
  }

  /// <summary>
  /// A point in device-independent pixels.
  /// </summary>
  public struct JetPoint
  {
    public JetPoint(double x, double y)
    {
      X = x;
      Y = y;
    }

    public double X { get; }
    public double Y { get; }
  }

  /// <summary>
  /// A point in screen pixels.
  /// </summary>
  public struct JetPhysicalPoint
  {
    public JetPhysicalPoint(int x, int y)
    {
      X = x;
      Y = y;
    }

    public int X { get; }
    public int Y { get; }
  }

  public struct JetPhysicalSize
  {
    public JetPhysicalSize(int width, int height)
    {
      Width = width;
      Height = height;
    }

    public int Width { get; }
    public int Height { get; }
  }

  public struct JetPhysicalRect
  {
    public JetPhysicalRect(JetPhysicalPoint location, JetPhysicalSize size) : this(location.X, location.Y, size.Width, size.Height)
    {
    }

    public JetPhysicalRect(int left, int top, int width, int height)
    {
      Left = left;
      Top = top;
      Width = width;
      Height = height;
    }

    public int Left { get; }
    public int Top { get; }
    public int Width { get; }
    public int Height { get; }

    public bool Contains(double x, double y) => x >= Left && x < Left + Width && y >= Top && y < Top + Height;
  }
}

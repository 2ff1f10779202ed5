// Stand-in for the maker's media types: fonts, colours and points in the platform's own units.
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
  }

  public static class JetRgbaColors
  {
    public static readonly JetRgbaColor Black = new JetRgbaColor(0, 0, 0, 255);
    public static readonly JetRgbaColor Transparent = new JetRgbaColor(255, 255, 255, 0);
  }

  /// <summary>
  /// A font by family, size in device-independent pixels (1/96 inch) and style.
  /// </summary>
  public sealed class JetFont
  {
    public JetFont(string family, double size, JetFontStyles styles)
    {
      Family = family;
      Size = size;
      Styles = styles;
    }

    public string Family { get; }
    public double Size { get; }
    public JetFontStyles Styles { get; }

    public Font ToWindowsFormsFont(DpiResolution dpi)
    {
      var style = ((Styles & JetFontStyles.Bold) != 0 ? FontStyle.Bold : FontStyle.Regular) |
                  ((Styles & JetFontStyles.Italic) != 0 ? FontStyle.Italic : FontStyle.Regular);
      return new Font(Family, (float) (Size * dpi.DpiY / 96), style, GraphicsUnit.Pixel);
    }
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

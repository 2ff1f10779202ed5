/*
 * Holds the style names and colors used for source code highlighting and its margins, as constants
 * and static read-only values. It also declares an empty view-model class that only derives from
 * AssemblyReferenceClass_ComponentModel.
 */
#pragma warning disable 1591
// ReSharper disable InconsistentNaming
namespace JetBrains.SourceView.Avalonia
{
    using Util.Media;
    
    public static class CodeHighlighterRendererParameters
    {
        // Keyword highlighting
        public const string CommentStyleName = "Comment";
        /// <summary>
        /// Being const, these strings are copied into calling code at compile time, so changing a
        /// value needs a rebuild of every assembly that uses it.
        /// </summary>
        public const string KeywordStyleName = "Keyword";
        public const string LiteralStyleName = "Literal";
        public const string PreprocessorStyleName = "Preprocessor";

        public const string CurMemberStyleName = "CurrentMember";
        public const string NumberMarginStyleName = "NumberMargin";
        public const string MeasureMarginStyleName = "MeasureMargin";
        public const string IlStyleName = "ILCode";
        public const string ExtraLineActiveStyleName = "ExtraLineActive";
        public const string ExtraLinePassiveStyleName = "ExtraLinePassive";

        /// <summary>
        /// These are static readonly rather than const because JetRgbaColor values come from calls
        /// run at type initialization. Comment and preprocessor text share the same green
        /// foreground, so changing one of the two leaves the other as it is.
        /// </summary>
        public static readonly JetRgbaColor CommentForeground = JetRgbaColors.Green;
        public static readonly JetRgbaColor KeywordForeground = JetRgbaColors.Blue;
        public static readonly JetRgbaColor LiteralForeground = JetRgbaColors.DarkCyan;
        public static readonly JetRgbaColor PreprocessorForeground = JetRgbaColors.Green;

        /// <summary>
        /// Colors built with FromRgb are given as separate red, green and blue components.
        /// </summary>
        public static readonly JetRgbaColor CurMemberBackcolor = JetRgbaColor.FromRgb(232, 245, 255);
        public static readonly JetRgbaColor CurMemberForeColor = JetRgbaColors.Black;

        public static readonly JetRgbaColor IlBackColor = JetRgbaColor.FromRgb(243, 243, 243);
        public static readonly JetRgbaColor IlForeColor = JetRgbaColor.FromRgb(123, 123, 123);

        public static readonly JetRgbaColor ExtraLineBackColor = JetRgbaColor.FromRgb(179, 222, 255);
        public static readonly JetRgbaColor ExtraLineActiveForeColor = JetRgbaColors.Black;
        public static readonly JetRgbaColor ExtraLineUnderlineForeColor = JetRgbaColors.Black;
        public static readonly JetRgbaColor ExtraLinePassiveForeColor = JetRgbaColor.FromRgb(141, 152, 160);
        public static readonly JetRgbaColor ExtraLineActiveUnderlineColor = JetRgbaColor.FromArgb(255, 2, 139, 255);

        public static readonly JetRgbaColor NumberMarginFontColor = JetRgbaColors.Teal;
        public static readonly JetRgbaColor NumberMarginSeparatorColor = JetRgbaColors.LightGray;

        public static readonly JetRgbaColor MeasureMarginFontColor = JetRgbaColors.DeepSkyBlue;
        public static readonly JetRgbaColor MeasureMarginBackColor = JetRgbaColors.LightBlue;
        public static readonly JetRgbaColor MeasureMarginSeparatorColor = JetRgbaColors.Red;
    }
}

namespace JetBrains.SourceView.ViewModels
{
  using Application;

  /// <summary>
  /// Adds no members of its own; everything it offers comes from
  /// AssemblyReferenceClass_ComponentModel.
  /// </summary>
  public class AssemblyReferenceClass_CommonSourceViewWPF : AssemblyReferenceClass_ComponentModel
  {
  }
}

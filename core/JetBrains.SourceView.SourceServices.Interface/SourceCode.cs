/*
 * Data types for showing source together with measurements. These are ranges mapping text spans to
 * IL offsets, ranges paired with their MeasureNode, IL instruction lines, a function signature,
 * and source files holding their text and measured ranges. The concrete classes keep the values
 * given at construction and never change them. File existence and readiness are computed each time
 * they are read.
 */
using System.Collections.Generic;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Common.Util.Snapshot.Data;
using JetBrains.SourceView.SourceModel;
using JetBrains.Util;

namespace JetBrains.SourceView.SourceServices.Interface
{
  /// <summary>
  /// A span of source text (1-based lines and columns, end column exclusive) and the IL offsets
  /// [Offset, EndOffset) compiled from it.
  /// </summary>
  public interface ISourceCodeRange
  {
    bool IsValid { get; }
    int StartLine { get; }
    int StartColumn { get; }
    int EndLine { get; }
    int EndColumn { get; }
    int Offset { get; }
    int EndOffset { get; }
  }

  /// <summary>
  /// Stores its six values as given, with no validation at construction.
  /// </summary>
  public sealed class SourceCodeRange : ISourceCodeRange
  {
    public SourceCodeRange(int startLine, int startColumn, int endLine, int endColumn, int offset, int endOffset)
    {
      StartLine = startLine;
      StartColumn = startColumn;
      EndLine = endLine;
      EndColumn = endColumn;
      Offset = offset;
      EndOffset = endOffset;
    }

    public bool IsValid => StartLine > 0 && EndLine >= StartLine;
    public int StartLine { get; }
    public int StartColumn { get; }
    public int EndLine { get; }
    public int EndColumn { get; }
    public int Offset { get; }
    public int EndOffset { get; }

    /// <summary>
    /// All six fields are compared, and only another SourceCodeRange can be equal, not some other
    /// ISourceCodeRange implementation.
    /// </summary>
    public override bool Equals(object obj) => obj is SourceCodeRange r && r.StartLine == StartLine && r.StartColumn == StartColumn &&
                                               r.EndLine == EndLine && r.EndColumn == EndColumn && r.Offset == Offset && r.EndOffset == EndOffset;

    /// <summary>
    /// Mixes only start line, start column and offset. Ranges equal in all six fields agree on
    /// these three, so the hash stays consistent with Equals.
    /// </summary>
    public override int GetHashCode() => (StartLine * 397 ^ StartColumn) * 397 ^ Offset;
  }

  /// <summary>
  /// A source range with what the profiler measured for it.
  /// </summary>
  public interface IMeasureRange
  {
    ISourceCodeRange Range { get; }
    MeasureNode MeasureInfo { get; }
  }

  /// <summary>
  /// Pairs a source range with its measured node, both kept as given.
  /// </summary>
  public sealed class MeasureRange : IMeasureRange
  {
    public MeasureRange(ISourceCodeRange range, MeasureNode measureInfo)
    {
      Range = range;
      MeasureInfo = measureInfo;
    }

    public ISourceCodeRange Range { get; }
    public MeasureNode MeasureInfo { get; }
  }

  public interface IMethodIlInstruction
  {
    int Offset { get; }
    string InstructionText { get; }
  }

  /// <summary>
  /// One IL instruction rendered as text, keyed by its offset.
  /// </summary>
  public sealed class MethodIlInstruction : IMethodIlInstruction
  {
    public MethodIlInstruction(int offset, string instructionText)
    {
      Offset = offset;
      InstructionText = instructionText;
    }

    public int Offset { get; }
    public string InstructionText { get; }
  }

  /// <summary>
  /// The function whose source is shown.
  /// </summary>
  public sealed class FunctionSignatureInfo
  {
    public FunctionSignatureInfo(string name) { Name = name; }

    public string Name { get; }
  }

  /// <summary>
  /// One source file as found for a function: its text, where it was and is, and the measured ranges
  /// that fall in it.
  /// </summary>
  public interface ISourceCodeFile
  {
    string SourceCode { get; }
    IEnumerable<IMeasureRange> FileRanges { get; }
    bool FileExist { get; }
    FileSystemPath LocalFileName { get; }
    FileSystemPath OriginalFileName { get; }
    bool ReadyToDisplaySource { get; }
    SourceSuspiciousStatus SuspiciousStatus { get; }
  }

  /// <summary>
  /// The suspicious status defaults to OK when the caller does not give one.
  /// </summary>
  public sealed class SourceCodeFile : ISourceCodeFile
  {
    public SourceCodeFile(FileSystemPath originalFileName, FileSystemPath localFileName, string sourceCode,
      IEnumerable<IMeasureRange> fileRanges, SourceSuspiciousStatus suspiciousStatus = SourceSuspiciousStatus.OK)
    {
      OriginalFileName = originalFileName;
      LocalFileName = localFileName;
      SourceCode = sourceCode;
      // Only the reference is stored, so a lazily built sequence is evaluated again on each
      // enumeration.
      FileRanges = fileRanges;
      SuspiciousStatus = suspiciousStatus;
    }

    public string SourceCode { get; }
    public IEnumerable<IMeasureRange> FileRanges { get; }
    /// <summary>
    /// Checked against the file system on every read, so the answer can change while the object
    /// lives.
    /// </summary>
    public bool FileExist => LocalFileName.ExistsFile;
    public FileSystemPath LocalFileName { get; }
    public FileSystemPath OriginalFileName { get; }
    /// <summary>
    /// Ready whenever source text was supplied, that is, whenever SourceCode is not null.
    /// </summary>
    public bool ReadyToDisplaySource => SourceCode != null;
    public SourceSuspiciousStatus SuspiciousStatus { get; }
  }
}

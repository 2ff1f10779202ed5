/*
 * The outcome of fetching a symbol file is a DownloadState plus a log, and Success is true only
 * for Ok.
 */
namespace JetBrains.SourceView.SourceModel.Pdb
{
  public enum DownloadState
  {
    Ok,
    NoSourceToRepair,
    PdbNotFound,
    UserCanceled
  }

  public sealed class PdbDownloadResult
  {
    public PdbDownloadResult(DownloadState state, string detailedLog)
    {
      State = state;
      DetailedLog = detailedLog;
    }

    public bool Success => State == DownloadState.Ok;
    public DownloadState State { get; }
    public string DetailedLog { get; }
  }
}

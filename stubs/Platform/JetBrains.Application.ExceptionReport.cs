// Stand-in for the maker's exception reports: what a report adds and whether reports are kept.
using System;

namespace JetBrains.Application.ExceptionReport
{
  public interface IExceptionReportDataProvider
  {
    void ProvideExceptionData(Exception ex);
  }

  public interface IExceptionStorageBehavior
  {
    bool StoreExceptions { get; }
  }
}

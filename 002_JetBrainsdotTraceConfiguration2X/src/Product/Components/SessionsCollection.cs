/*
 * Tells anything resolving ISessionsCollection that no profiling session exists, by exposing the
 * shared DataProviders.False provider.
 */
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;
using JetBrains.DotTrace.Sessions;

namespace JetBrains.dotTrace.Configuration2Xml.Product.Components
{
  [ShellComponent(Instantiation.ShellMainThread)]
  public class SessionsCollection : ISessionsCollection
  {
    public IDataProvider<bool> HasProfilingSession => DataProviders.False;
  }
}

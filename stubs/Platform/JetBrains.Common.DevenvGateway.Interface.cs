// Stand-in for the gateway to running Visual Studio instances (an outside host): none runs here,
// so the gateway finds no instance.
using System.Collections.Generic;
using System.Linq;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Lifetimes;

namespace JetBrains.Common.DevenvGateway.Interface
{
  public interface IDevenvGatewayInstance
  {
    bool IsAlive { get; }
    bool HasProjectItem(string fullPath);
    void OpenInEditor(string fullPath, int line, int column);
  }

  public interface IDevenvGateway
  {
    IEnumerable<IDevenvGatewayInstance> GetIdeInstances(Lifetime lifetime);
  }

  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public sealed class DevenvGateway : IDevenvGateway
  {
    public IEnumerable<IDevenvGatewayInstance> GetIdeInstances(Lifetime lifetime) => Enumerable.Empty<IDevenvGatewayInstance>();
  }
}

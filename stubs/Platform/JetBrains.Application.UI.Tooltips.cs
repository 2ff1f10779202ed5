// Stand-in for the maker's tooltip contract: a provider gives the tooltip at a point; a tooltip
// knows the area it belongs to.
using System.Threading.Tasks;
using JetBrains.Lifetimes;
using JetBrains.Util.Media;

namespace JetBrains.Application.UI.Tooltips
{
  public interface ITooltipInfo
  {
    bool HitTestToolArea(JetPoint point);
  }

  public interface ITooltipProvider
  {
    Task<ITooltipInfo> GetTooltipAsync(Lifetime lifetime, JetPhysicalPoint point);
  }
}

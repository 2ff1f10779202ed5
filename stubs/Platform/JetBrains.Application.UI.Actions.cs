// Stand-in for the maker's action presentation: what a menu item shows after an action's update.
namespace JetBrains.Application.UI.Actions
{
  public class ActionPresentation
  {
    public string Text { get; set; }
  }

  public class CheckedActionPresentation : ActionPresentation
  {
    public bool Checked { get; set; }
  }

  /// <summary>
  /// The next handler of the same action; none here.
  /// </summary>
  public delegate bool DelegateUpdate();

  public delegate void DelegateExecute();
}

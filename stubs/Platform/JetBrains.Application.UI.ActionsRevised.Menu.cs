// Stand-in for the maker's actions: the attribute that makes a class a menu command and the
// contracts a command implements.
using System;
using System.Reflection;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;

namespace JetBrains.Application.UI.ActionsRevised.Menu
{
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class ActionAttribute : Attribute
  {
    public ActionAttribute(string text) { Text = text; }

    /// <summary>
    /// The text is the named static property of the resource type.
    /// </summary>
    public ActionAttribute(Type resourceType, string resourceName)
    {
      Text = resourceType.GetProperty(resourceName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null) as string ?? resourceName;
    }

    public string Text { get; }
    public int Id { get; set; }
    public Type Icon { get; set; }
    public string[] IdeaShortcuts { get; set; }
    public string[] VsShortcuts { get; set; }
  }

  public interface IExecutableAction
  {
    bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate);
    void Execute(IDataContext context, DelegateExecute nextExecute);
  }

  public interface ICheckableAction
  {
    bool Update(IDataContext context, CheckedActionPresentation presentation);
    void Execute(IDataContext context);
  }

  /// <summary>
  /// The action's update runs on the main thread.
  /// </summary>
  public interface INeedMainThreadToUpdateAction
  {
  }
}

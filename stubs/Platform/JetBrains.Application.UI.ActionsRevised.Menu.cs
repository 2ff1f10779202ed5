// Stand-in for the maker's action system: an action's attribute and the executable contract.
using System;
using JetBrains.Application.DataContext;
using JetBrains.Application.UI.Actions;

namespace JetBrains.Application.UI.ActionsRevised.Menu
{
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class ActionAttribute : Attribute
  {
    public ActionAttribute(Type resourceType, string textResourceName)
    {
      ResourceType = resourceType;
      TextResourceName = textResourceName;
    }

    public Type ResourceType { get; }
    public string TextResourceName { get; }
    public int Id { get; set; }
  }

  /// <summary>
  /// Update tells whether the action is enabled in the context; Execute runs it.
  /// </summary>
  public interface IExecutableAction
  {
    bool Update(IDataContext context, ActionPresentation presentation, DelegateUpdate nextUpdate);
    void Execute(IDataContext context, DelegateExecute nextExecute);
  }
}

namespace JetBrains.Application.UI.Actions
{
  public sealed class ActionPresentation
  {
  }

  public delegate bool DelegateUpdate();

  public delegate void DelegateExecute();
}

// Stand-in for the maker's action system: action groups, their order, and the menus built from
// them.
using System;
using System.Collections.Generic;

namespace JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu
{
  public interface IAction
  {
  }

  [Flags]
  public enum ActionGroupInsertStyles
  {
    None = 0,
    Submenu = 1,
    InsertAround = 2,
    HardConstraintFirstPossible = 4
  }

  /// <summary>
  /// An action group: its constructor's action parameters are its children.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class ActionGroupAttribute : Attribute
  {
    public ActionGroupAttribute(ActionGroupInsertStyles styles) : this(null, styles) { }

    public ActionGroupAttribute(string text, ActionGroupInsertStyles styles)
    {
      Text = text;
    }

    public string Text { get; set; }
    public int Id { get; set; }
  }

  /// <summary>
  /// The group goes first into <typeparamref name="TGroup"/>.
  /// </summary>
  public interface IInsertFirst<TGroup> where TGroup : IAction
  {
  }
}

namespace JetBrains.Application.UI.ActionSystem.ActionBar
{
  /// <summary>
  /// A menu built from an action group: a submenu with items, or an item that runs an action.
  /// </summary>
  public interface IActionMenu
  {
    string Text { get; }
    IReadOnlyList<IActionMenu> Items { get; }
  }
}

namespace JetBrains.Application.UI.ActionSystem.ActionsRevised.Menu
{
  /// <summary>
  /// The group goes last into <typeparamref name="TGroup"/>.
  /// </summary>
  public interface IInsertLast<TGroup> where TGroup : IAction
  {
  }

  /// <summary>
  /// The action goes into <typeparamref name="TGroup"/> just before <typeparamref name="TBefore"/>.
  /// </summary>
  public interface IInsertBefore<TGroup, TBefore> where TGroup : IAction
  {
  }

  /// <summary>
  /// The action shows only in internal builds.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class InternalActionAttribute : Attribute
  {
  }

  /// <summary>
  /// A divider between the items of a group.
  /// </summary>
  public sealed class Separator : IAction
  {
  }
}

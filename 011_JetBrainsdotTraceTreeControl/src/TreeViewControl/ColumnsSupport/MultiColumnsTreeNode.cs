namespace JetBrains.dotTrace.TreeControl.TreeViewControl.ColumnsSupport
{
  /// <summary>
  /// Root of a tree shown in columns; the tree control keeps the column widths it was given.
  /// </summary>
  public class MultiColumnsTreeNode : PresentableTreeNode
  {
  }
}

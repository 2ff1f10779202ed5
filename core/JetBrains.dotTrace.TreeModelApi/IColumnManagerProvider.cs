using System.Collections.Generic;

namespace JetBrains.dotTrace.TreeModelApi
{
  /// <summary>
  /// A control whose tree is shown in columns.
  /// </summary>
  public interface IColumnManagerProvider
  {
    IColumnsManager ColumnsManager { get; }
  }

  public interface IColumnsManager
  {
    List<IColumn> Columns { get; }
  }

  public interface IColumn
  {
    int Width { get; }
  }
}

using LiteDB;
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Data.Entities {
  #region Misc
  /// <summary>
  /// Group which denotes the correct tab and sequence.
  /// </summary>
  public enum DataSourceType {
    /// <summary>
    /// Explicit values set the tab order: Herd, then OpenTask, then Worklist.
    /// </summary>
    Herd = 0,
    OpenTask = 1,
    Worklist = 2,
    Index = 3,
    Local = 4,
    DataBase = 5,
    Search = 6,
    FromDairy = 7,
  }
  #endregion Misc
}

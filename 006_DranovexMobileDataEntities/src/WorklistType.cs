namespace Dranovex.Mobile.Data.Entities {
  #region Worklist
  /// <summary>
  /// Enumeration for the worklist type
  /// </summary>
  public enum WorklistType {
    /// <summary>
    /// Implicit values 0 to 4 follow declaration order, so reordering changes the numbers.
    /// </summary>
    General,
    Todo,
    Hospital,
    Veterinary,
    Event,
    Delete,
    BodyConditionScore,
    Dry,
    Heat
  }
  #endregion Worklist
}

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
    Heat,
    Healthlist = 20,
    Collectionlist = 21,
    RFID = 22,
    Tasks = 23,
    Queued = 24,
    Breeding = 25,
    Dairy = 26,
    Vaccination = 27,
    HealthIssue = 28,
    NotEditable = 29,
    BreedingWorklist = 30,
    TreatmentWorklist = 31,
    HealthWorklist = 32,
    PregnancyWorklist = 33,
    OpenWorklist = 34
  }
  #endregion Worklist
}

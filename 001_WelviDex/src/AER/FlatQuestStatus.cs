namespace AER {
  /// <summary>
  /// Stored as a signed byte, so renumbering changes the meaning of data already written.
  /// </summary>
  public enum FlatQuestStatus : sbyte {
    Undiscovered = 0,
    Failed = 1,
    Ongoing = 2,
    Completed = 3,
  };
};

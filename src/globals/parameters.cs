/*
 * Declares plain enumerations, each naming a closed set of alternatives, with no logic.
 */
namespace globals {
  /// <summary>
  /// Members take implicit values from zero in declaration order, so reordering any of them changes
  /// their integer values.
  /// </summary>
  public enum PerceivedSet {
    PerceivedNone,

    PerceivedSpeculative,

    PerceivedThreatIgnorer,

    PerceivedProtector,

    PerceivedRouteThreatener,

    PerceivedExact,

    PerceivedKnown
  }

  /// <summary>
  /// Enabled is listed first, so it is the zero default here, unlike the other two-way sets, where
  /// disabled is zero.
  /// </summary>
  public enum PositionRepetitionSet {
    PositionRepetitionEnabled,

    PositionRepetitionDisabled
  }

  public enum ResumedChaseSet {
    ResumedChaseDisabled,

    ResumedChaseEnabled
  }

  public enum ScoutRangeAttacksSet {
    ScoutRangeAttacksDisabled,

    ScoutRangeAttacksEnabled
  }

  public enum SetupSet {
    SetupRandom,

    SetupGenerated,

    SetupSuperSetup
  }

  public enum ShieldSet {
    ShieldNone,

    ShieldCorner,

    ShieldBackRow,

    ShieldEdge,

    ShieldInteriorRow,

    ShieldOther
  }

  public enum SkillLevelSet {
    SkillLevelBeginner,

    SkillLevelIntermediate,

    SkillLevelExpert
  }

  public enum TwoSquaresSet {
    TwoSquaresDisabled,

    TwoSquaresThreeMoves,

    TwoSquaresFiveMoves
  }
}

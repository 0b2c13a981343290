/*
 * Judges how a piece of a given rank and side could lose to its neighbours, using two summaries of
 * adjacent pieces: one for threateners and one for protectors. It returns the result in a fresh
 * AdjacentRiskRecord. Each check only sets flags or counts, so several can hold at once, and no
 * shared game state is changed.
 */
using globals;
using static globals.__Global;

namespace RiskToLoseToKnownOrGuessedAdjacentPiece {
  public static class __Global {
    public static AdjacentRiskRecord RiskToLoseToKnownOrGuessedAdjacentPiece(
      byte PieceRank,
      byte PieceSide,
      PerceivedSet PiecePerceivedState,
      AdjacentPiecesRecord AdjacentProtector,
      AdjacentPiecesRecord AdjacentThreatener
      ) {
      bool mVulnerableToAttackByUnknownMobilePiece;
      AdjacentRiskRecord mAdjacentRiskRecord;

      mAdjacentRiskRecord = new AdjacentRiskRecord();

      mAdjacentRiskRecord.RiskDrawAttacked = false;
      mAdjacentRiskRecord.RiskStrongerMobileAttacked = false;
      mAdjacentRiskRecord.ProtectedFromStrongerAttack = false;
      mAdjacentRiskRecord.ProtectorFromStrongerIsKnown = false;
      mAdjacentRiskRecord.ProtectorSpy = false;
      mAdjacentRiskRecord.ProtectorSpyIsKnown = false;
      mAdjacentRiskRecord.StrongerIsKnown = false;
      mAdjacentRiskRecord.GPAttackRisks = 0;
      mAdjacentRiskRecord.UUAttackRisks = 0;

      // Guessed and unknown neighbours count as risks only when this check holds for the piece's
      // rank and side.
      mVulnerableToAttackByUnknownMobilePiece = VulnerableToAttackByUnknownMobilePiece.__Global.VulnerableToAttackByUnknownMobilePiece(PieceRank, PieceSide);

      if (mVulnerableToAttackByUnknownMobilePiece) mAdjacentRiskRecord.GPAttackRisks = AdjacentThreatener.AdjacentGuessedPieces;

      // Unknown adjacent pieces are not counted for ranks 5 through 9, even when the piece is
      // vulnerable.
      if (mVulnerableToAttackByUnknownMobilePiece && !(PieceRank >= 5 && PieceRank <= 9)) mAdjacentRiskRecord.UUAttackRisks = AdjacentThreatener.AdjacentUUs;

      // When equal ranks do not win, a threatener of the same rank means an attack ends in a draw.
      if (AdjacentThreatener.StrongestPieceRank == PieceRank && GameSettings.EqualRankAttacksWinState == EqualRankAttacksWinSet.EqualRankAttacksWinDisabled) mAdjacentRiskRecord.RiskDrawAttacked = true;

      // A rank 1 piece is at risk whenever a spy is adjacent, even if the strongest threatener
      // would not win. The known flag still follows the strongest threatener's perceived state.
      if (PieceRank == 1 && AdjacentThreatener.AdjacentSpy) {
        mAdjacentRiskRecord.RiskStrongerMobileAttacked = true;
        if (AdjacentThreatener.StrongestPerceivedState == PerceivedSet.PerceivedKnown) mAdjacentRiskRecord.StrongerIsKnown = true;
      }

      // Strongest ranks outside 1 to 10 skip this check; inside that range, AttackerWins decides.
      if (AdjacentThreatener.StrongestPieceRank >= 1 && AdjacentThreatener.StrongestPieceRank <= 10 && AttackerWins.__Global.AttackerWins(AdjacentThreatener.StrongestPieceRank, PieceRank)) {
        mAdjacentRiskRecord.RiskStrongerMobileAttacked = true;
        if (AdjacentThreatener.StrongestPerceivedState == PerceivedSet.PerceivedKnown) mAdjacentRiskRecord.StrongerIsKnown = true;
      }

      // Protection is judged only against the strongest threatener, and only once a
      // stronger-attack risk has been found.
      if (mAdjacentRiskRecord.RiskStrongerMobileAttacked && AttackerWins.__Global.AttackerWins(AdjacentProtector.StrongestPieceRank, AdjacentThreatener.StrongestPieceRank)) {
        mAdjacentRiskRecord.ProtectedFromStrongerAttack = true;
        if (AdjacentProtector.StrongestPerceivedState == PerceivedSet.PerceivedKnown) mAdjacentRiskRecord.ProtectorFromStrongerIsKnown = true;
      }

      // A protecting spy is recorded only when the strongest threatener is rank 1.
      if (AdjacentThreatener.StrongestPieceRank == 1 && AdjacentProtector.AdjacentSpy) {
        mAdjacentRiskRecord.ProtectorSpy = true;
        if (AdjacentProtector.SpyPerceivedState == PerceivedSet.PerceivedKnown) mAdjacentRiskRecord.ProtectorSpyIsKnown = true;
      }

      return mAdjacentRiskRecord;
    }
  }
}

/*
 * Refreshes the scanner results read by the move search by running a fixed sequence of steps on
 * the shared globals before each move. ResetScannerResults zeroes the per-side counts and
 * per-square values first, so the counting and calculation steps after it start from zero totals.
 */
namespace BeforeMoveScanner
{
using globals;
using static globals.__Global;


public static class __Global
{
	public static void BeforeMoveScanner()
	{
		AssignGuessesToUnknownMovedPieces.__Global.AssignGuessesToUnknownMovedPieces();
		ResetScannerResults();
		SeeIfAIFlagIsBombed.__Global.SeeIfAIFlagIsBombed();
		CountPieces.__Global.CountPieces();
		DiscardGuessesAfterMoveLimit.__Global.DiscardGuessesAfterMoveLimit();
		DiscardInvalidMobileGuesses.__Global.DiscardInvalidMobileGuesses();
		// Runs a second time after the discard steps; because it only touches moved pieces with no
		// perceived state or a perceived rank of 0, this pass re-guesses only pieces the earlier
		// steps left in that condition.
		AssignGuessesToUnknownMovedPieces.__Global.AssignGuessesToUnknownMovedPieces();
		ReassignGuessesToSpeculativeGuessedOpponentPieces.__Global.ReassignGuessesToSpeculativeGuessedOpponentPieces();
		SeeIfRandomGameOpponentFlagAndOrBombsKnown.__Global.SeeIfRandomGameOpponentFlagAndOrBombsKnown();
		SeeIfDesignedGameOpponentFlagKnown.__Global.SeeIfDesignedGameOpponentFlagKnown();
		SeeIfOnlyOneUnknownMobileRank.__Global.SeeIfOnlyOneUnknownMobileRank();
		CalculateUnknownAttacksByRank.__Global.CalculateUnknownAttacksByRank();
		CalculateAverageUnknownMobilePieceRank.__Global.CalculateAverageUnknownMobilePieceRank();
		FindUUWeightedOdds.__Global.FindUUWeightedOdds();
		CalculateUUMobilePieceOdds.__Global.CalculateUUMobilePieceOdds();
		CalculateGuessedPieceMobilePieceOdds.__Global.CalculateGuessedPieceMobilePieceOdds();
		CalculateTotalMobilePieceValues.__Global.CalculateTotalMobilePieceValues();
		// Averages UnknownPieces weighted by MobilePieceValue, both zeroed by the reset, so it
		// must stay after the reset.
		CalculateAverageUnknownPieceValue.__Global.CalculateAverageUnknownPieceValue();
		CalculateDefenderUUFlagValues.__Global.CalculateDefenderUUFlagValues();
		CalculateDefenderUUBombValues.__Global.CalculateDefenderUUBombValues();
		CalculateUUAttackedValue.__Global.CalculateUUAttackedValue();
	}

	/// <summary>
	/// Clears the scanner arrays for both sides; they are indexed Side - 1, so side 1 is index 0.
	/// The Strongest fields reset to 255 rather than 0.
	/// </summary>
	private static void ResetScannerResults()
	{
		for (byte Side = 1; Side <= 2; Side++)
		{
			ScannerResults.TotalMobiles[Side - 1] = 0;
			ScannerResults.TotalUnknownUnmovedPieces[Side - 1] = 0;
			ScannerResults.TotalUnknownUnmovedMobiles[Side - 1] = 0;
			ScannerResults.TotalUnknownMobiles[Side - 1] = 0;
			ScannerResults.StrongestUnknownMobile[Side - 1] = 255;
			ScannerResults.StrongestMobile[Side - 1] = 255;
			ScannerResults.AverageUnknownMobilePieceRank[Side - 1] = 0;
			ScannerResults.AverageUnknownMobilePieceValue[Side - 1] = 0;
			for (byte PieceRank = 1; PieceRank <= 12; PieceRank++)
			{
				ScannerResults.KnownPieces[PieceRank - 1, Side - 1] = 0;
				ScannerResults.MobilesIBeat[PieceRank - 1, Side - 1] = 0;
				ScannerResults.OnboardPieceCount[PieceRank - 1, Side - 1] = 0;
				ScannerResults.PercentUnknownUnmovedIBeat[PieceRank - 1, Side - 1] = 0;
				ScannerResults.UnknownMobilesIBeat[PieceRank - 1, Side - 1] = 0;
				ScannerResults.UnknownPieces[PieceRank - 1, Side - 1] = 0;
				ScannerResults.MobilePieceValue[PieceRank - 1, Side - 1] = 0;
			}
		}

		for (byte Y = 1; Y <= 10; Y++)
		{
			for (byte X = 1; X <= 10; X++)
			{
				for (byte Side = 1; Side <= 2; Side++)
				{
					ScannerResults.DefenderUUBombValue[Y - 1, X - 1, Side - 1] = 0;
					ScannerResults.DefenderUUFlagValue[Y - 1, X - 1, Side - 1] = 0;
				}
			}
		}

		// DefenderUUAttackedValue is cleared only for attacker ranks 1 to 10, indexed by rank,
		// row, column and side.
		for (byte Y = 1; Y <= 10; Y++)
		{
			for (byte X = 1; X <= 10; X++)
			{
				for (byte Side = 1; Side <= 2; Side++)
				{
					for (byte PieceRank = 1; PieceRank <= 10; PieceRank++)
					{
						ScannerResults.DefenderUUAttackedValue[PieceRank - 1, Y - 1, X - 1, Side - 1] = 0;
					}
				}
			}
		}

		for (byte Side = 1; Side <= 2; Side++)
		{
			ScannerResults.TotalMobilePieceValue[Side - 1] = 0;
			ScannerResults.MobilesCountRatio[Side - 1] = 0;
		}
		InprogressMove.OpponentFlagIsKnown = false;
	}
}
}

namespace BeforeMoveScanner
{
using globals;
using static globals.__Global;


public static class __Global
{
	public static void BeforeMoveScanner()
	{
		AssignGuessesToUnknownMovedPieces.__Global.AssignGuessesToUnknownMovedPieces();
		resetScannerResults();
		SeeIfAIFlagIsBombed.__Global.SeeIfAIFlagIsBombed();
		CountPieces.__Global.CountPieces();
		DiscardGuessesAfterMoveLimit.__Global.DiscardGuessesAfterMoveLimit();
		DiscardInvalidMobileGuesses.__Global.DiscardInvalidMobileGuesses();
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
		CalculateAverageUnknownPieceValue.__Global.CalculateAverageUnknownPieceValue();
		CalculateDefenderUUFlagValues.__Global.CalculateDefenderUUFlagValues();
		CalculateDefenderUUBombValues.__Global.CalculateDefenderUUBombValues();
		CalculateUUAttackedValue.__Global.CalculateUUAttackedValue();
	}

	private static void resetScannerResults()
	{
		for (byte Director = 1; Director <= 2; Director++)
		{
			ScannerResults.TotalMobiles[Director - 1] = 0;
			ScannerResults.TotalUnknownUnmovedPieces[Director - 1] = 0;
			ScannerResults.TotalUnknownUnmovedMobiles[Director - 1] = 0;
			ScannerResults.TotalUnknownMobiles[Director - 1] = 0;
			ScannerResults.StrongestUnknownMobile[Director - 1] = 255;
			ScannerResults.StrongestMobile[Director - 1] = 255;
			ScannerResults.AverageUnknownMobilePieceRank[Director - 1] = 0;
			ScannerResults.AverageUnknownMobilePieceValue[Director - 1] = 0;
			for (byte PieceRank = 1; PieceRank <= 12; PieceRank++)
			{
				ScannerResults.KnownPieces[PieceRank - 1, Director - 1] = 0;
				ScannerResults.MobilesIBeat[PieceRank - 1, Director - 1] = 0;
				ScannerResults.OnboardPieceCount[PieceRank - 1, Director - 1] = 0;
				ScannerResults.PercentUnknownUnmovedIBeat[PieceRank - 1, Director - 1] = 0;
				ScannerResults.UnknownMobilesIBeat[PieceRank - 1, Director - 1] = 0;
				ScannerResults.UnknownPieces[PieceRank - 1, Director - 1] = 0;
				ScannerResults.MobilePieceValue[PieceRank - 1, Director - 1] = 0;
			}
		}

		for (byte Y = 1; Y <= 10; Y++)
		{
			for (byte X = 1; X <= 10; X++)
			{
				for (byte Director = 1; Director <= 2; Director++)
				{
					ScannerResults.DefenderUUBombValue[Y - 1, X - 1, Director - 1] = 0;
					ScannerResults.DefenderUUFlagValue[Y - 1, X - 1, Director - 1] = 0;
				}
			}
		}

		for (byte Y = 1; Y <= 10; Y++)
		{
			for (byte X = 1; X <= 10; X++)
			{
				for (byte Director = 1; Director <= 2; Director++)
				{
					for (byte FlagX = 1; FlagX <= 10; FlagX++)
					{
						ScannerResults.DefenderUUAttackedValue[FlagX - 1, Y - 1, X - 1, Director - 1] = 0;
					}
				}
			}
		}

		for (byte Director = 1; Director <= 2; Director++)
		{
			ScannerResults.TotalMobilePieceValue[Director - 1] = 0;
			ScannerResults.MobilesCountRatio[Director - 1] = 0;
		}
		InprogressMove.OpponentFlagIsKnown = false;
	}
}
}

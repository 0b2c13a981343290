namespace CalculateAverageUnknownMobilePieceRank
{
using globals;
using static globals.__Global;

public static class __Global
{
	public static void CalculateAverageUnknownMobilePieceRank()
	{
		byte PieceRank = 0;
		byte N = 0;
		byte SumRankValue = 0;

		for (byte Director = 1; Director <= 2; Director++)
		{
			N = 0;
			SumRankValue = 0;
			for (PieceRank = 1; PieceRank <= 10; PieceRank++)
			{
				N = (byte)(N + ScannerResults.UnknownPieces[PieceRank - 1, Director - 1]);
				SumRankValue = (byte)(SumRankValue
					+ (ScannerResults.UnknownPieces[PieceRank - 1, Director - 1] * PieceRank)
				);
			}
			if (N > 0)
			{
				ScannerResults.AverageUnknownMobilePieceRank[Director - 1] = (byte)(SumRankValue / N);
			}
		}
	}
}
}

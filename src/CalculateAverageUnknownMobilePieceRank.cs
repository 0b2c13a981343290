/*
 * Computes, for each side, the average rank of its unknown pieces of ranks 1 to 10 using integer
 * division; e.g. two of rank 3 and one of rank 9 give 15 / 3 = 5.
 */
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

		for (byte Side = 1; Side <= 2; Side++)
		{
			N = 0;
			SumRankValue = 0;
			for (PieceRank = 1; PieceRank <= 10; PieceRank++)
			{
				N = (byte)(N + ScannerResults.UnknownPieces[PieceRank - 1, Side - 1]);
				SumRankValue = (byte)(SumRankValue
					+ (ScannerResults.UnknownPieces[PieceRank - 1, Side - 1] * PieceRank)
				);
			}
			if (N > 0)
			{
				ScannerResults.AverageUnknownMobilePieceRank[Side - 1] = (byte)(SumRankValue / N);
			}
		}
	}
}
}

/*
 * Computes, for each side, the average MobilePieceValue over its unknown pieces of ranks 1 to 10,
 * weighting each rank by its count; e.g. two of rank 3 at 100 and one of rank 9 at 40 give 240 / 3
 * = 80.
 */
namespace CalculateAverageUnknownPieceValue
{
using globals;
using static globals.__Global;

public static class __Global
{
	public static void CalculateAverageUnknownPieceValue()
	{
		byte PieceRank = 0;
		byte N = 0;
		int SumRankValue = 0;

		for (byte Side = 1; Side <= 2; Side++)
		{
			N = 0;
			SumRankValue = 0;
			for (PieceRank = 1; PieceRank <= 10; PieceRank++)
			{
				N += ScannerResults.UnknownPieces[PieceRank - 1, Side - 1];
				SumRankValue += (ScannerResults.UnknownPieces[PieceRank - 1, Side - 1]
					* ScannerResults.MobilePieceValue[PieceRank - 1, Side - 1]
				);
			}
			if (N > 0)
			{
				ScannerResults.AverageUnknownMobilePieceValue[Side - 1] = SumRankValue / N;
			}
		}
	}
}
}

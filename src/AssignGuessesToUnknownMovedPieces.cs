/*
 * Gives a speculative guess through GuessPiece to every board square whose piece has moved but has
 * no perceived state or a perceived rank of 0.
 */
namespace AssignGuessesToUnknownMovedPieces
{
using globals;
using static globals.__Global;

public static class __Global
{
	public static void AssignGuessesToUnknownMovedPieces()
	{
		byte X = 0;
		byte Y = 0;

		for (Y = 1; Y <= 10; Y++)
		{
			for (X = 1; X <= 10; X++)
			{
				if
				(	InprogressGame.GameSquareInfo[Y, X].MoveCount > 0
				&&	(InprogressGame.GameSquareInfo[Y, X].PerceivedState == PerceivedSet.PerceivedNone
					|| InprogressGame.GameSquareInfo[Y, X].PerceivedRank == 0
					)
				)
				{
					// SquareID 1 is guessed as its own actual rank, SquareID 2 gets a rank from
					// SpeculativeOpponentPieceRank with 255 as second argument, and any other
					// SquareID is left alone.
					switch (InprogressGame.GameSquareInfo[Y, X].SquareID)
					{
					case 1:
						GuessPiece.__Global.GuessPiece(
							InprogressGame.GameSquareInfo[Y, X].ActualRank
						,	InprogressGame.GameSquareInfo[Y, X].ActualRank
						,	X
						,	Y
						,	PerceivedSet.PerceivedSpeculative
						);
						break;

					case 2:
						GuessPiece.__Global.GuessPiece(
							SpeculativeOpponentPieceRank.__Global.SpeculativeOpponentPieceRank()
						,	255
						,	X
						,	Y
						,	PerceivedSet.PerceivedSpeculative
						);
						break;

					default:
						break;
					}
				}
			}
		}
	}
}
}

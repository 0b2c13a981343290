/*
 * Applies the outcome of one attack to GameSquareInfo, choosing a rule by defender rank: ranks 1
 * to 10 are settled by AttackerWins, 11 always falls, and 12 depends on the attacker being rank 8
 * and on the bombs-persist setting; any other rank changes nothing. The local helpers mark the
 * surviving piece's rank as known and then either move the winner onto the loser's square or take
 * pieces off the board.
 */
namespace AttackPiece
{
using globals;
using static globals.__Global;


public static class __Global
{
	public static void AttackPiece(
		byte FromX
	,	byte FromY
	,	byte ToX
	,	byte ToY
	,	byte AttackerPieceRank
	,	byte DefenderPieceRank
	)
	{
		switch (DefenderPieceRank)
		{
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
			calcGamePieceAttacksGamePiece();
			break;

		case 11:
			calcGamePieceAttacksGameFlag();
			break;

		case 12:
			calcGamePieceAttacksGameBomb();
			break;

		default:
			break;
		}

		void attackerWinsDefenderLoses(
			int WinnerX
		,	int WinnerY
		,	int LoserX
		,	int LoserY
		)
		{
			InprogressGame.GameSquareInfo[WinnerY, WinnerX].ActualRank = AttackerPieceRank;
			InprogressGame.GameSquareInfo[WinnerY, WinnerX].PerceivedRank = AttackerPieceRank;
			InprogressGame.GameSquareInfo[WinnerY, WinnerX].PerceivedState = PerceivedSet.PerceivedKnown;
			MoveSquareInfo.__Global.MoveSquareInfo((byte)WinnerX, (byte)WinnerY, (byte)LoserX, (byte)LoserY);
			return;
		}

		void attackerLosesDefenderWins(
			int WinnerX
		,	int WinnerY
		,	int LoserX
		,	int LoserY
		)
		{
			InprogressGame.GameSquareInfo[WinnerY, WinnerX].ActualRank = DefenderPieceRank;
			InprogressGame.GameSquareInfo[WinnerY, WinnerX].PerceivedRank = DefenderPieceRank;
			InprogressGame.GameSquareInfo[WinnerY, WinnerX].PerceivedState = PerceivedSet.PerceivedKnown;
			OffSquare.__Global.OffSquare(LoserX, LoserY);
			return;
		}

		// Ignores its parameters and always clears both the From and To squares.
		void attackerAndDefenderDestroyed(
			int WinnerX
		,	int WinnerY
		,	int LoserX
		,	int LoserY
		)
		{
			OffSquare.__Global.OffSquare(FromX, FromY);
			OffSquare.__Global.OffSquare(ToX, ToY);
			return;
		}

		void calcGamePieceAttacksGamePiece()
		{
			if (AttackerWins.__Global.AttackerWins(AttackerPieceRank, DefenderPieceRank))
			{
				attackerWinsDefenderLoses(
					FromX
				,	FromY
				,	ToX
				,	ToY
				);
			}
			else
			if
			(	AttackerPieceRank == DefenderPieceRank
			&&	GameSettings.EqualRankAttacksWinState == EqualRankAttacksWinSet.EqualRankAttacksWinDisabled
			)
			{
				// Reached only for equal ranks with equal-rank wins disabled, since AttackerWins
				// already returns true for equal ranks when they are enabled; e.g. 5 against 5
				// removes both, 3 against 5 was a win, and 7 against 5 falls to the last branch.
				attackerAndDefenderDestroyed(
					FromX
				,	FromY
				,	ToX
				,	ToY
				);
			}
			else
			{
				// Arguments are swapped so the defender's To square is the winner and the
				// attacker's From square is cleared.
				attackerLosesDefenderWins(
					ToX
				,	ToY
				,	FromX
				,	FromY
				);
			}
		}

		void calcGamePieceAttacksGameFlag()
		{
			attackerWinsDefenderLoses(
				FromX
			,	FromY
			,	ToX
			,	ToY
			);
		}

		void calcGamePieceAttacksGameBomb()
		{
			if (AttackerPieceRank == 8)
			{

				InprogressGame.GameSquareInfo[ToY, ToX].CapturedBomb = true;
				attackerWinsDefenderLoses(
					FromX
				,	FromY
				,	ToX
				,	ToY
				);
			}
			else
			if (GameSettings.BombsPersistState == BombsPersistSet.BombsPersistDisabled)
			{
				InprogressGame.GameSquareInfo[ToY, ToX].CapturedBomb = true;
				attackerAndDefenderDestroyed(
					FromX
				,	FromY
				,	ToX
				,	ToY
				);
			}
			else
			{
				attackerLosesDefenderWins(
					ToX
				,	ToY
				,	FromX
				,	FromY
				);
			}
		}
	}

}
}

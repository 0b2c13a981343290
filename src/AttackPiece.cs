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
// Just to simplify reading and writing.
{
var _AttackerPieceRank = AttackerPieceRank;
var _DefenderPieceRank = DefenderPieceRank;
var _InFromX = FromX;
var _InFromY = FromY;
var _InToX = ToX;
var _InToY = ToY;

		switch (_DefenderPieceRank)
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
			InprogressGame.GameSquareInfo[WinnerY, WinnerX].ActualRank = _AttackerPieceRank;
			InprogressGame.GameSquareInfo[WinnerY, WinnerX].PerceivedRank = _AttackerPieceRank;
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
			InprogressGame.GameSquareInfo[WinnerY, WinnerX].ActualRank = _DefenderPieceRank;
			InprogressGame.GameSquareInfo[WinnerY, WinnerX].PerceivedRank = _DefenderPieceRank;
			InprogressGame.GameSquareInfo[WinnerY, WinnerX].PerceivedState = PerceivedSet.PerceivedKnown;
			OffSquare.__Global.OffSquare(LoserX, LoserY);
			return;
		}

		void attackerAndDefenderDestroyed(
			int WinnerX
		,	int WinnerY
		,	int LoserX
		,	int LoserY
		)
		{
			OffSquare.__Global.OffSquare((byte)_InFromX, (byte)_InFromY);
			OffSquare.__Global.OffSquare((byte)_InToX, (byte)_InToY);
			return;
		}

		void calcGamePieceAttacksGamePiece()
		{
			if (AttackerWins.__Global.AttackerWins(_AttackerPieceRank, _DefenderPieceRank))
			{
				attackerWinsDefenderLoses(
					_InFromX
				,	_InFromY
				,	_InToX
				,	_InToY
				);
			}
			else
			if
			(	_AttackerPieceRank == _DefenderPieceRank
			&&	GameSettings.EqualRankAttacksWinState == EqualRankAttacksWinSet.EqualRankAttacksWinDisabled
			)
			{
				attackerAndDefenderDestroyed(
					_InFromX
				,	_InFromY
				,	_InToX
				,	_InToY
				);
			}
			else
			{
				attackerLosesDefenderWins(
					_InToX
				,	_InToY
				,	_InFromX
				,	_InFromY
				);
			}
		}

		void calcGamePieceAttacksGameFlag()
		{
			attackerWinsDefenderLoses(
				_InFromX
			,	_InFromY
			,	_InToX
			,	_InToY
			);
		}

		void calcGamePieceAttacksGameBomb()
		{
			if (_AttackerPieceRank == 8)
			{

				InprogressGame.GameSquareInfo[_InToY, _InToX].CapturedBomb = true;
				attackerWinsDefenderLoses(
					_InFromX
				,	_InFromY
				,	_InToX
				,	_InToY
				);
			}
			else
			if (GameSettings.BombsPersistState == BombsPersistSet.BombsPersistDisabled)
			{
				InprogressGame.GameSquareInfo[_InToY, _InToX].CapturedBomb = true;
				attackerAndDefenderDestroyed(
					_InFromX
				,	_InFromY
				,	_InToX
				,	_InToY
				);
			}
			else
			{
				attackerLosesDefenderWins(
					_InToX
				,	_InToY
				,	_InFromX
				,	_InFromY
				);
			}
		}

}

	}

}
}

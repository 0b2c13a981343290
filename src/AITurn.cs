/*
 * Chooses and returns the computer's move. AITurn first calls ai, which resets per-move state,
 * zeroes the outgoing coordinates and adjusts the search depth budget from how the previous search
 * went. It then may resign, runs BeforeMoveScanner to refresh the scanner results, adds guesses at
 * expert level, and calls FindBestMove, whose chosen squares it checks and hands back. It also
 * decides whether a draw would be accepted and records how long the move took.
 */
namespace AITurn
{
using globals;
using static globals.__Global;

using System;

public static class __Global
{
	public static void AITurn(
		ref byte FromX
	,	ref byte FromY
	,	ref byte ToX
	,	ref byte ToY
	,	ref byte PieceRank
	)
	{
// Just to simplify reading and writing.
{
// The ref arguments are worked on through locals and copied back in the finally block, so once ai
// has zeroed them, a resignation or an exception still returns zeros for all four coordinates.
byte _FromX = FromX;
byte _FromY = FromY;
byte _ToX = ToX;
byte _ToY = ToY;

try
	{
		ai(
			ref _FromX
		,	ref _FromY
		,	ref _ToX
		,	ref _ToY
		);

		// Resigns when the game is within six moves of move 1000; e.g. CurrentMove 994 gives 1000
		// and resigns, while 993 does not.
		if (InprogressGame.CurrentMove + 6 >= 1000)
		{
			InprogressMove.AIResigns = true;
			return;
		}
		BeforeMoveScanner.__Global.BeforeMoveScanner();
		DebugCode.__Global.WriteDebugBeforeMoveScanner();

		if (GameSettings.SkillLevelState == SkillLevelSet.SkillLevelExpert)
		{
			MakeGuesses.__Global.MakeGuesses();
		}

		InprogressMove.DebugExcludedScoutMoves = 0;
		InprogressMove.DebugExcludedNeutralOpponentMoves = 0;
		InprogressMove.DebugMovesEvaluated = 0;
		InprogressMove.DebugNodesRecursed = 0;
		InprogressMove.DebugNodeRatingsBetter = 0;
		InprogressMove.DebugNodeRatingsWorse = 0;
		InprogressMove.DebugPrunes = 0;
		InprogressMove.DebugRejectedPrunes = 0;
		InprogressMove.MoveBestRating = FindBestMove.__Global.FindBestMove(
			1
		,	-5000
		,	0
		,	0
		,	0
		,	0
		,	(byte) 0
		,	MoveResultSet.MoveResultToVacantSquare
		,	false
		,	(byte) 0
		,	InprogressMove.DummySquare
		);

		// A coordinate of 0 or above 10 is off the 10 by 10 board, so such a result is treated as
		// no usable move and the AI resigns.
		if
		(	InprogressMove.BestMoveFromX == 0
		||	InprogressMove.BestMoveFromX > 10
		||	InprogressMove.BestMoveFromY == 0
		||	InprogressMove.BestMoveFromY > 10
		||	InprogressMove.BestMoveToX == 0
		||	InprogressMove.BestMoveToX > 10
		||	InprogressMove.BestMoveToY == 0
		||	InprogressMove.BestMoveToY > 10
		)
		{
			InprogressMove.AIResigns = true;
		}

		if (InprogressMove.AIResigns)
		{
			return;
		}

		_FromX = InprogressMove.BestMoveFromX;
		_FromY = InprogressMove.BestMoveFromY;
		_ToX = InprogressMove.BestMoveToX;
		_ToY = InprogressMove.BestMoveToY;
		// PieceRank is only assigned here, so on any earlier return it keeps the caller's value.
		PieceRank = InprogressMove.BestMoveFromActualRank;
		// A draw is accepted only from move 100 on, with no strong flag threat, a best rating
		// under 50 and both index-0 ratios below 1.25; e.g. move 120, rating 40, ratios 1.1 and
		// 1.2 accepts, but a count ratio of 1.3 refuses.
		InprogressMove.AIWillAcceptDraw =
			InprogressGame.CurrentMove >= 100
		&&	!InprogressMove.AtLeastOneStrongFlagThreat
		&&	InprogressMove.MoveBestRating < 50
		&&	!(ScannerResults.MobilesValueRatio[0] >= 1.25D
			|| ScannerResults.MobilesCountRatio[0] >= 1.25D
			);

		TimeSpan InprogressMove_MoveElapsedTime = DateTime.Now - InprogressMove.MoveStartTime;

		InprogressMove.MoveElapsedTime = InprogressMove_MoveElapsedTime;
		InprogressGame.LastMoveTimeSeconds = InprogressMove_MoveElapsedTime.TotalSeconds;
		if (InprogressGame.LastMoveTimeSeconds > InprogressGame.LongestMoveTimeSeconds)
		{
			InprogressGame.LongestMoveTimeSeconds = InprogressGame.LastMoveTimeSeconds;
		}
		DebugCode.__Global.WriteDebugEndOfMove();
	}

finally
	{
		FromX = _FromX;
		FromY = _FromY;
		ToX = _ToX;
		ToY = _ToY;
	}
}

	}

	private static void ai(
		ref byte PrevFromX
	,	ref byte PrevFromY
	,	ref byte PrevToX
	,	ref byte PrevToY
	)
	{
		// An unrecognised skill level leaves MaxPly at 0, so the depth can never be raised.
		byte MaxPly = 0;

		InprogressMove.MoveStartTime = DateTime.Now;
		InprogressMove.DummySquare = defaultrecords.__Global.GetDefaultSquareInfoRecord();
		InprogressMove.AIFlagIsIndefensible = false;
		InprogressMove.AIResigns = false;
		InprogressMove.AIWillAcceptDraw = false;
		InprogressMove.AtLeastOneStrongFlagThreat = false;
		InprogressMove.OpponentFlagIsKnown = false;
		InprogressMove.CurrentPly = 0;
		PrevFromX = 0;
		PrevFromY = 0;
		PrevToX = 0;
		PrevToY = 0;

		switch (GameSettings.SkillLevelState)
		{
		case SkillLevelSet.SkillLevelBeginner:
			MaxPly = 3;
			break;

		case SkillLevelSet.SkillLevelIntermediate:
			MaxPly = 4;
			break;

		case SkillLevelSet.SkillLevelExpert:
			MaxPly = 6;
			break;

		default:
			break;
		}

		// A fast, unterminated last search raises the depth by one up to MaxPly unless that depth
		// already has three terminations; a slow or terminated one lowers it, but not below 3. A
		// move taking exactly the limit and not terminated changes nothing.
		if
		(	InprogressGame.LastMoveTimeSeconds < GameSettings.AIMoveTimeLimit
		&&	!InprogressGame.LastSearchWasTerminated
		)
		{
			if
			(	InprogressGame.TimeLimitSearchPlies < MaxPly
			&&	InprogressGame.SearchPliesTerminations[InprogressGame.TimeLimitSearchPlies] < 3
			)
			{
				InprogressGame.TimeLimitSearchPlies++;
			}
		}
		else
		if
		(	(InprogressGame.LastMoveTimeSeconds > GameSettings.AIMoveTimeLimit
			|| InprogressGame.LastSearchWasTerminated
			)
		&&	(InprogressGame.TimeLimitSearchPlies > 3)
		)
		{
			InprogressGame.TimeLimitSearchPlies--;
		}
		InprogressGame.LastSearchWasTerminated = false;
	}
}
}

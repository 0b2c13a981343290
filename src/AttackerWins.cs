/*
 * Reports whether an attacker of rank 1 to 10 beats a defender of rank 1 to 12, returning false
 * for any rank outside those ranges; a lower number beats a higher one.
 */
namespace AttackerWins
{
using globals;
using static globals.__Global;

public static class __Global
{
	public static bool AttackerWins(
		byte AttackerPieceRank
	,	byte DefenderPieceRank
	)
	{
		bool Result = false;

		if (AttackerPieceRank < 1 || AttackerPieceRank > 10)
		{
			return Result;
		}

		if (DefenderPieceRank < 1 || DefenderPieceRank > 12)
		{
			return Result;
		}

		switch (DefenderPieceRank)
		{
		case 1:
			// Rank 1 falls only to 10, or to another 1 when equal-rank wins are enabled; e.g. 10
			// against 1 is true, 2 against 1 is false.
			Result =
				AttackerPieceRank == 10
				|| AttackerPieceRank == 1
					&& GameSettings.EqualRankAttacksWinState == EqualRankAttacksWinSet.EqualRankAttacksWinEnabled;
			break;

		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
			Result =
				AttackerPieceRank < DefenderPieceRank
				|| AttackerPieceRank == DefenderPieceRank
					&& GameSettings.EqualRankAttacksWinState == EqualRankAttacksWinSet.EqualRankAttacksWinEnabled;
			break;

		case 11:
			Result = true;
			break;

		case 12:
			Result = AttackerPieceRank == 8;
			break;

		default:
			break;
		}
		return Result;
	}
}
}

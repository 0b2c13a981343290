/*
 * Works like AttackerWins but also counts an outcome where both pieces are removed as success, so
 * equal ranks count whatever the equal-rank setting.
 */
namespace AttackerWinsOrDraws
{
using globals;
using static globals.__Global;

public static class __Global
{
	public static bool AttackerWinsOrDraws(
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
			switch (AttackerPieceRank)
			{
			case 1:
			case 10:
				Result = true;
				break;

			default:
				Result = false;
				break;

			}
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
			Result = AttackerPieceRank <= DefenderPieceRank;
			break;

		case 11:
			Result = true;
			break;

		case 12:
			// A bomb counts for a rank 8, or for any attacker when bombs do not persist, since
			// AttackPiece then removes both pieces.
			Result =
				AttackerPieceRank == 8
				|| GameSettings.BombsPersistState == BombsPersistSet.BombsPersistDisabled;
			break;

		default:
			break;
		}
		return Result;
	}
}
}

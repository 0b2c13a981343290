/*
 * Sets the bomb value of each square where IsAUU is true, in rows 7 to 10 for index 0 and rows 1
 * to 4 for index 1; rows 5 and 6 keep their reset value of 0.
 */
namespace CalculateDefenderUUBombValues
{
using globals;
using static globals.__Global;

public static class __Global
{
	public static void CalculateDefenderUUBombValues()
	{
		for (byte Y = 7; Y <= 10; Y++)
		{
			for (byte X = 1; X <= 10; X++)
			{
				if (IsAUU.__Global.IsAUU(X, Y))
				{
					if
					(	GameSettings.AISetupState == SetupSet.SetupRandom
					||	GameSettings.BombsPersistState == BombsPersistSet.BombsPersistDisabled
					)
					{
						ScannerResults.DefenderUUBombValue[Y - 1, X - 1, 0] = 100;
					}
					else
					{
						ScannerResults.DefenderUUBombValue[Y - 1, X - 1, 0] = 25;
					}
				}
			}
		}

		for (byte Y = 1; Y <= 4; Y++)
		{
			for (byte X = 1; X <= 10; X++)
			{
				if (IsAUU.__Global.IsAUU(X, Y))
				{
					// For index 1 the first matching case wins: a random opponent setup or
					// non-persisting bombs give 100, a likely flag protector gives 200, an
					// AdjacentOpponentUUCount of 0 gives 25, and anything else gives 175.
					if
					(	GameSettings.OpponentSetupState == SetupSet.SetupRandom
					||	GameSettings.BombsPersistState == BombsPersistSet.BombsPersistDisabled
					)
					{
						ScannerResults.DefenderUUBombValue[Y - 1, X - 1, 1] = 100;
					}
					else
					if (ScannerResults.ShieldingSquare[Y - 1, X - 1].LikelyFlagProtector)
					{
						ScannerResults.DefenderUUBombValue[Y - 1, X - 1, 1] = 200;
					}
					else
					if (AdjacentOpponentUUCount.__Global.AdjacentOpponentUUCount(X, Y) == 0)
					{
						ScannerResults.DefenderUUBombValue[Y - 1, X - 1, 1] = 25;
					}
					else
					{
						ScannerResults.DefenderUUBombValue[Y - 1, X - 1, 1] = 175;
					}
				}
			}
		}
	}
}
}

/*
 * Sets flag values for squares where IsAUU is true: 900 for index 0 in rows 7 to 10, and for index
 * 1 in rows 1 to 4 a value that falls from 900 to 450 as TotalMobiles[1] rises from 0 to 40.
 */
namespace CalculateDefenderUUFlagValues
{
using globals;
using static globals.__Global;

public static class __Global
{
	public static void CalculateDefenderUUFlagValues()
	{
		for (byte Y = 7; Y <= 10; Y++)
		{
			for (byte X = 1; X <= 10; X++)
			{
				if (IsAUU.__Global.IsAUU(X, Y))
				{
					ScannerResults.DefenderUUFlagValue[Y - 1, X - 1, 0] = 900;
				}
			}
		}

		for (byte Y = 1; Y <= 4; Y++)
		{
			for (byte X = 1; X <= 10; X++)
			{
				if (IsAUU.__Global.IsAUU(X, Y))
				{
					// E.g. 20 mobiles gives 450 + 450 * 0.5 = 675; the int cast drops any
					// fraction.
					ScannerResults.DefenderUUFlagValue[Y - 1, X - 1, 1] = (int)(
						450
					+	450 * (1 - ScannerResults.TotalMobiles[1] / 40D)
					);
				}
			}
		}
	}
}
}

using globals;
using System.IO;

namespace GetBufferedSuperSetup
{
    public static class __Global
    {
        public static void GetBufferedSuperSetup(string SetupFilePath, int SetupIndex)
        {
            // Setups are held in a random access file

            using var tmp = File.OpenRead(SetupFilePath);
            var rdr = new BinaryReader(tmp);
            tmp.Seek((SetupIndex - 1) * 40, SeekOrigin.Begin);

            byte n = 1, m = 4;
            for (byte i = n, j = m; j >= i; j--)
            {
                for (byte k = 1, l = 10; k <= l; k++)
                    globals.__Global.GameBoard.BufferedSetup[j - 1, k - 1] = rdr.ReadByte();
            }

            tmp.Dispose();
        }
    }
}

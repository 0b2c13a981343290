/*
 * Reads one stored setup of 40 bytes from a file into the shared buffered board, writing ten bytes
 * per row, rows 4 down to 1.
 */
using globals;
using System.IO;

namespace GetBufferedSuperSetup
{
    public static class __Global
    {
        public static void GetBufferedSuperSetup(string SetupFilePath, int SetupIndex)
        {
            // Setups are held in a random access file

            using var SetupFile = File.OpenRead(SetupFilePath);
            var Reader = new BinaryReader(SetupFile);
            // SetupIndex counts from 1, so index 3 starts reading at byte 80.
            SetupFile.Seek((SetupIndex - 1) * 40, SeekOrigin.Begin);

            // The file's first byte lands in row 4, column 1.
            for (byte Y = 4; Y >= 1; Y--)
            {
                for (byte X = 1; X <= 10; X++)
                    globals.__Global.GameBoard.BufferedSetup[Y - 1, X - 1] = Reader.ReadByte();
            }
        }
    }
}

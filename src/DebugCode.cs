/*
 * Writes plain-text trace output for the move search: a summary of the scanner counts before a
 * move, one line per evaluated move, and the chosen move with its search counters at the end.
 * Every public writer first checks the debug path and returns without writing when it is null or
 * empty. All writers append to the same file, so output from successive calls builds up in call
 * order.
 */
using globals;
using System.IO;
using System.Text;
namespace DebugCode
{
    public static class __Global
    {
        // Note: Plain text appended to ProbeDebug.txt in the folder that DebugSetFilesPath names; nothing without one
        private static bool NoDebugPath()
        {
            return string.IsNullOrEmpty(globals.__Global.DebugFilePath);
        }

        /// <summary>
        /// File.AppendAllText creates the file if it is missing and otherwise adds to its end,
        /// opening and closing it on each call.
        /// </summary>
        private static void Append(string Text)
        {
            File.AppendAllText(Path.Combine(globals.__Global.DebugFilePath, "ProbeDebug.txt"), Text);
        }

        /// <summary>
        /// Builds one space-prefixed value per rank, from 1 to LastRank, out of the given side's
        /// column. For example, values 3, 0, 1 with LastRank 3 give " 3 0 1". The array's first
        /// dimension must hold at least LastRank entries.
        /// </summary>
        private static string Ranks<T>(T[,] Values, int Side, int LastRank)
        {
            StringBuilder Text = new StringBuilder();
            for (int Rank = 1; Rank <= LastRank; Rank++)
            {
                Text.Append(' ').Append(Values[Rank - 1, Side - 1]);
            }
            return Text.ToString();
        }

        public static void WriteDebugBeforeMoveScanner()
        {
            if (NoDebugPath())
            {
                return;
            }

            // The whole report is built in memory and appended once, so one call adds one unbroken
            // block.
            ScannerResultsRecord Scan = globals.__Global.ScannerResults;
            StringBuilder Text = new StringBuilder();
            Text.AppendLine("Move " + globals.__Global.InprogressGame.CurrentMove + ": before-move scan");
            Text.AppendLine("  AI flag bombed " + globals.__Global.InprogressGame.AIFlagIsBombed + ", opponent flag known " + globals.__Global.InprogressMove.OpponentFlagIsKnown);
            for (int Side = 1; Side <= 2; Side++)
            {
                Text.AppendLine("  side " + Side + ": mobiles " + Scan.TotalMobiles[Side - 1] + ", unknown mobiles " + Scan.TotalUnknownMobiles[Side - 1]
                    + ", unknown unmoved pieces " + Scan.TotalUnknownUnmovedPieces[Side - 1] + ", strongest mobile " + Scan.StrongestMobile[Side - 1]
                    + ", strongest unknown mobile " + Scan.StrongestUnknownMobile[Side - 1] + ", average unknown mobile rank " + Scan.AverageUnknownMobilePieceRank[Side - 1]
                    + ", mobile value " + Scan.TotalMobilePieceValue[Side - 1]);
                Text.AppendLine("    on board by rank:" + Ranks(Scan.OnboardPieceCount, Side, 12));
                Text.AppendLine("    unknown by rank:" + Ranks(Scan.UnknownPieces, Side, 12));
                // Piece values are printed for ranks 1 to 10 only, while the two count rows above
                // print ranks 1 to 12.
                Text.AppendLine("    piece values by rank:" + Ranks(Scan.MobilePieceValue, Side, 10));
            }
            Append(Text.ToString());
        }

        public static void WriteDebugMove(int ThisMoveIndex, MoveRecord ThisMove, bool Prune)
        {
            if (NoDebugPath())
            {
                return;
            }

            // Indented two spaces so each move line sits under the preceding scan header. The ",
            // pruned" suffix appears only when Prune is true.
            Append("  move " + ThisMoveIndex + ": " + ThisMove.MCFromX + "," + ThisMove.MCFromY + " -> " + ThisMove.MCToX + "," + ThisMove.MCToY
                + " rank " + ThisMove.MCFromPieceRankToUse + " onto rank " + ThisMove.MCToPerceivedRank + ", net rating " + ThisMove.MRMoveNetRating
                + ", sequence rating " + ThisMove.MRSequenceToHereRating + (Prune ? ", pruned" : "") + System.Environment.NewLine);
        }

        public static void WriteDebugEndOfMove()
        {
            if (NoDebugPath())
            {
                return;
            }

            InprogressMoveRecord Move = globals.__Global.InprogressMove;
            // Reads the best move and all search counters from InprogressMove, so it reports
            // whatever they hold when called.
            Append("  chosen " + Move.BestMoveFromX + "," + Move.BestMoveFromY + " -> " + Move.BestMoveToX + "," + Move.BestMoveToY
                + " rank " + Move.BestMoveFromActualRank + ", rating " + Move.MoveBestRating + System.Environment.NewLine
                + "  moves evaluated " + Move.DebugMovesEvaluated + ", nodes recursed " + Move.DebugNodesRecursed + ", prunes " + Move.DebugPrunes
                + ", rejected prunes " + Move.DebugRejectedPrunes + ", better ratings " + Move.DebugNodeRatingsBetter + ", worse ratings " + Move.DebugNodeRatingsWorse
                + ", excluded scout moves " + Move.DebugExcludedScoutMoves + ", excluded neutral moves " + Move.DebugExcludedNeutralOpponentMoves + System.Environment.NewLine);
        }
    }
}

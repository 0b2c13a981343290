using globals;
using static globals.__Global;

namespace TwoSquaresViolation
{
    public static class __Global
    {
        /// <summary>
        /// Compares a proposed move with entries of InprogressGame.MoveHistory, counted back from
        /// CurrentMove.
        /// </summary>
        public static bool TwoSquaresViolation(byte FromX, byte FromY, byte ToX, byte ToY)
        {
            bool ReturnTwoSquaresViolation = false;

            // Note: It is only a two squares violation if moving back and forth between the same two squares

            if (InprogressGame.CurrentMove < 12)
            {
                // With CurrentMove at 12 or more, the deepest lookup below, CurrentMove - 7, is
                // index 5 or higher and never negative.
                return ReturnTwoSquaresViolation; // Note:  Return false
            }

            switch (GameSettings.TwoSquaresState)
            {
                case TwoSquaresSet.TwoSquaresDisabled:
                    ReturnTwoSquaresViolation = false; //  Not enabled this set up
                    break;

                case TwoSquaresSet.TwoSquaresThreeMoves:
                    // A violation needs entry CurrentMove - 3 to be the exact reverse of this move
                    // and entry CurrentMove - 5 the same move. Example: A to B, then B to A, then
                    // A to B again.
                    ReturnTwoSquaresViolation = ((FromX == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 3].MHToX && FromY == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 3].MHToY) &&
                        (ToX == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 3].MHFromX && ToY == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 3].MHFromY) &&
                        (FromX == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 5].MHFromX && FromY == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 5].MHFromY) &&
                        (ToX == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 5].MHToX && ToY == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 5].MHToY));
                    // Note: Player to square, return to player from square, and the same move once before
                    break;

                case TwoSquaresSet.TwoSquaresFiveMoves:
                    // Adds entry CurrentMove - 7 as another reverse, so the back-and-forth must
                    // repeat once more before it counts.
                    ReturnTwoSquaresViolation = ((FromX == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 3].MHToX && FromY == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 3].MHToY) &&
                        (ToX == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 3].MHFromX && ToY == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 3].MHFromY) &&
                        (FromX == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 5].MHFromX && FromY == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 5].MHFromY) &&
                        (ToX == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 5].MHToX && ToY == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 5].MHToY) &&
                        (FromX == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 7].MHToX && FromY == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 7].MHToY) &&
                        (ToX == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 7].MHFromX && ToY == InprogressGame.MoveHistory[InprogressGame.CurrentMove - 7].MHFromY));
                    // Note: Player to square, return to player from square, the same move once before, and the return once before that
                    break;

                // Any other setting value is treated the same as disabled.
                default:
                    ReturnTwoSquaresViolation = false;
                    break;
            }

            return ReturnTwoSquaresViolation;
        }
    }
}

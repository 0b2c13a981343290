/*
 * Tests whether two consecutive MoveHistory entries form a chase and an evasion, and if so reports
 * where the evader landed and its piece ID.
 */
namespace ChaseEvadePair
{
    using globals;
    using static globals.__Global;

    public static class __Global
    {
        static public bool ChaseEvadePair(int ChaseMove, ref byte EvaderX, ref byte EvaderY, ref byte EvaderPieceID)
        { 
            bool Result = false;
            // Entry ChaseMove - 1 is the chasing move: it must end next to where entry ChaseMove
            // started, and entry ChaseMove must end more than one square from it. The ref outputs
            // are left unchanged when this fails.
            if (Distance.__Global.Distance (InprogressGame.MoveHistory[ChaseMove - 1].MHToY,InprogressGame.MoveHistory[ChaseMove - 1].MHToX,InprogressGame.MoveHistory[ChaseMove].MHFromY,InprogressGame.MoveHistory[ChaseMove].MHFromX) == 1 && Distance.__Global.Distance (InprogressGame.MoveHistory[ChaseMove].MHToY,InprogressGame.MoveHistory[ChaseMove].MHToX,InprogressGame.MoveHistory[ChaseMove - 1].MHToY,InprogressGame.MoveHistory[ChaseMove - 1].MHToX) > 1) {
                Result = true;
                EvaderX = InprogressGame.MoveHistory[ChaseMove].MHToX;
                EvaderY = InprogressGame.MoveHistory[ChaseMove].MHToY;
                EvaderPieceID = InprogressGame.MoveHistory[ChaseMove].MHFromPieceID;
            }
            
            return Result;
        }
    }
}

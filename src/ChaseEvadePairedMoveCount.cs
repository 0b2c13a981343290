/*
 * Walks back through MoveHistory two entries at a time and counts the chase-and-evade pairs made
 * by the given chaser and evader pieces, using the same adjacency test as ChaseEvadePair.
 */
namespace ChaseEvadePairedMoveCount
{
    using globals;
    using static globals.__Global;

    public static class __Global
    {
        private const int FirstMoveNumber = 1;

        static public int ChaseEvadePairedMoveCount (byte MatchChaserPieceID,byte MatchEvaderPieceID,int ThisMove,bool ContinuousOnly)
        { 
            bool AtBeginning = false;
            byte ChaserPieceID = 0;
            byte EvaderPieceID = 0;
            byte ToX = 0;
            byte ToY = 0;
            int Result = 0;
            byte EvaderFromX = 0;
            byte EvaderFromY = 0;
            byte EvaderToX = 0;
            byte EvaderToY = 0;
            // Each step moves back two entries and stops once ThisMove - 2 falls below 1; e.g.
            // ThisMove 10 checks pairs starting at 8, 6, 4 and 2.
            while (!AtBeginning && ThisMove - 2 >= FirstMoveNumber) {
                ThisMove = ThisMove - 2;
                ToX = InprogressGame.MoveHistory[ThisMove - 1].MHToX;
                ToY = InprogressGame.MoveHistory[ThisMove - 1].MHToY;
                ChaserPieceID = InprogressGame.MoveHistory[ThisMove - 1].MHFromPieceID;
                EvaderFromX = InprogressGame.MoveHistory[ThisMove].MHFromX;
                EvaderFromY = InprogressGame.MoveHistory[ThisMove].MHFromY;
                EvaderToX = InprogressGame.MoveHistory[ThisMove].MHToX;
                EvaderToY = InprogressGame.MoveHistory[ThisMove].MHToY;
                EvaderPieceID = InprogressGame.MoveHistory[ThisMove].MHFromPieceID;
                if (Distance.__Global.Distance (ToY,ToX,EvaderFromY,EvaderFromX) == 1 && Distance.__Global.Distance (EvaderToY,EvaderToX,ToY,ToX) > 1 && ChaserPieceID == MatchChaserPieceID && EvaderPieceID == MatchEvaderPieceID) {
                    Result = Result + 1;
                }
                else if (ContinuousOnly) {
                    AtBeginning = true;
                }
                
            }
            
            return Result;
        }
    }
}

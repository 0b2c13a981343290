/*
 * Sets InprogressMove.AIFlagIsIndefensible when any AIFlagThreat entry of the current node is not
 * intercepted and its threatener lies within TimeLimitSearchPlies / 2 of the AI flag by Distance;
 * with 6 plies, for example, a distance of 3 or less counts. It only ever sets the flag true, and
 * with a zero threat count the loop is skipped.
 */
namespace SearchForIndefensibleAIFlagRoutes
{
    using globals;
    using Distance;

    public static class __Global
    {
        public static void SearchForIndefensibleAIFlagRoutes()
        {
            byte threatCount;
            byte iA;
            threatCount = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreatCount;
            iA = 1;
            if (iA <= threatCount)            {
                threatCount += iA;
                do                {
                    if ((globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreat[iA- 1].ThreatIntercepted == false) && (Distance.__Global.Distance(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreat[iA- 1].ThreatenerY, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreat[iA- 1].ThreatenerX, globals.__Global.InprogressGame.AIFlagY, globals.__Global.InprogressGame.AIFlagX) <= (globals.__Global.InprogressGame.TimeLimitSearchPlies / 2)))                    {
                        globals.__Global.InprogressMove.AIFlagIsIndefensible = true;
                    }

                    iA += 1;
                }                while(!(iA == threatCount));
            }
        }

    }

}

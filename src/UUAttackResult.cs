/*
 * Predicts whether a known attacker wins, loses or draws against an unknown unmoved defender. For
 * attacker side 1 it compares the given UUValue with a per-rank threshold table and never looks at
 * the defender's rank. For side 2 it reads the defender's actual rank from Board. When
 * AttackerWins says the attacker beats that rank, some attacker ranks still need extra evidence
 * before a win is returned: flag odds, a vulnerability check or a positive defender-attacked
 * value. Any other side value keeps the default loss.
 */
using globals;
using static globals.__Global;

namespace UUAttackResult
{
    public static class __Global
    {
        public static MoveResultSet UUAttackResult(SquareInfoRecord[,] Board, byte DefenderX, byte DefenderY, byte AttackerPieceRank, byte AttackerSide, int UUValue, AdjacentRiskRecord AttackerFromRiskToLose)
        {
            // Note: Determines the result of an attack by a known attacker on an unknown defender

            byte DefenderSide;

            // The default is a loss. It stands for any side other than 1 or 2, and for every
            // side-2 branch below where no win condition holds.
            MoveResultSet ReturnMoveResult = MoveResultSet.MoveResultLoseAttack;
            DefenderSide = otherside.__Global.OtherSide(AttackerSide);

            switch (AttackerSide)
            {
                case 1:
                    // A win needs UUValue strictly above the threshold for this rank; rank 3, for
                    // example, reads element 2. A value equal to the threshold loses.
                    if (UUValue > MinimumUUValueWinAttack[AttackerPieceRank - 1])
                    {
                        ReturnMoveResult = MoveResultSet.MoveResultWinAttack;
                    }
                    else
                    {
                        ReturnMoveResult = MoveResultSet.MoveResultLoseAttack;
                    }
                    break;

                case 2:
                    // Equal ranks give a draw only while equal-rank wins are disabled. With them
                    // enabled, the equal case goes on to AttackerWins instead.
                    if (AttackerPieceRank == Board[DefenderY, DefenderX].ActualRank && GameSettings.EqualRankAttacksWinState == EqualRankAttacksWinSet.EqualRankAttacksWinDisabled)
                    {
                        ReturnMoveResult = MoveResultSet.MoveResultDrawAttack;
                    }
                    else if (AttackerWins.__Global.AttackerWins(AttackerPieceRank, Board[DefenderY, DefenderX].ActualRank) == true) // Note: Assumes defender
                    {
                        // Ranks 1 to 5 and 10 win only if an extra condition below holds;
                        // otherwise the default loss is kept even though AttackerWins returned
                        // true.
                        switch (AttackerPieceRank)
                        {
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                                // A flag defender (rank 11) whose square has flag odds of at least
                                // 25 is an outright win. The odds table is zero-based, so square
                                // (X, Y) reads [Y-1, X-1].
                                if (Board[DefenderY, DefenderX].ActualRank == 11 && ScannerResults.WeightedOdds[DefenderY - 1, DefenderX - 1].WeightedOddsFlag >= 25)
                                {
                                    // Note: Clear win
                                    ReturnMoveResult = MoveResultSet.MoveResultWinAttack;
                                }
                                else if (VulnerableToAttackOnUnknownUnmovedPiece.__Global.VulnerableToAttackOnUnknownUnmovedPiece(AttackerPieceRank, 2) == false)
                                {
                                    // Reached when the check finds this rank neither weaker than
                                    // side 1's strongest unknown mobile nor, for non-8 ranks,
                                    // facing unknown side 1 pieces of rank 12.
                                    ReturnMoveResult = MoveResultSet.MoveResultWinAttack;
                                }
                                else if (ScannerResults.DefenderUUAttackedValue[AttackerPieceRank - 1, DefenderY - 1, DefenderX - 1, DefenderSide - 1] > 0 && ((ScannerResults.WeightedOdds[DefenderY - 1, DefenderX - 1].WeightedOddsFlag >= 20 || ScannerResults.UnknownPieces[11, 0] == 0)))
                                {
                                    // Otherwise this needs a positive defender-attacked value for
                                    // this rank and square, plus either flag odds of at least 20
                                    // or no unknown rank 12 pieces left in side column 0.
                                    ReturnMoveResult = MoveResultSet.MoveResultWinAttack;
                                }
                                break;

                            case 5:
                                if (Board[DefenderY, DefenderX].ActualRank == 11 && ScannerResults.WeightedOdds[DefenderY - 1, DefenderX - 1].WeightedOddsFlag >= 25)
                                {
                                    // Note: Clear win
                                    ReturnMoveResult = MoveResultSet.MoveResultWinAttack;
                                }
                                else if (VulnerableToAttackOnUnknownUnmovedPiece.__Global.VulnerableToAttackOnUnknownUnmovedPiece(AttackerPieceRank, 2) == false)
                                {
                                    // This is the same vulnerability test that ranks 1 to 4 use.
                                    ReturnMoveResult = MoveResultSet.MoveResultWinAttack;
                                }
                                else if (AttackerFromRiskToLose.RiskStrongerMobileAttacked == true && AttackerWins.__Global.AttackerWins(AttackerPieceRank, Board[DefenderY, DefenderX].ActualRank) == true)
                                {
                                    // Rank 5 also wins when the risk record for its from-square
                                    // has RiskStrongerMobileAttacked set.
                                    ReturnMoveResult = MoveResultSet.MoveResultWinAttack;
                                }
                                else if (ScannerResults.DefenderUUAttackedValue[AttackerPieceRank - 1, DefenderY - 1, DefenderX - 1, DefenderSide - 1] > 0)
                                {
                                    // Unlike ranks 1 to 4, rank 5 needs only a positive
                                    // defender-attacked value, with no flag-odds condition.
                                    ReturnMoveResult = MoveResultSet.MoveResultWinAttack;
                                }
                                break;

                            case 6:
                            case 7:
                            case 9:
                                // Ranks 6, 7 and 9, like rank 8 below, win as soon as AttackerWins
                                // holds.
                                ReturnMoveResult = MoveResultSet.MoveResultWinAttack;
                                break;

                            case 8:
                                ReturnMoveResult = MoveResultSet.MoveResultWinAttack;
                                break;

                            case 10:
                                if (ScannerResults.DefenderUUAttackedValue[AttackerPieceRank - 1, DefenderY - 1, DefenderX - 1, DefenderSide - 1] > 0 && ScannerResults.WeightedOdds[DefenderY - 1, DefenderX - 1].WeightedOddsFlag >= 20)
                                {
                                    // Rank 10 needs both a positive defender-attacked value and
                                    // flag odds of at least 20. Ranks outside 1 to 10 match no
                                    // case and keep the loss.
                                    ReturnMoveResult = MoveResultSet.MoveResultWinAttack;
                                }
                                break;
                        }
                    }
                    else
                    {
                        // When AttackerWins is false, the result is a loss.
                        ReturnMoveResult = MoveResultSet.MoveResultLoseAttack;
                    }
                    break;
            }

            return ReturnMoveResult;
        }
    }
}

/*
 * Updates the perceived ranks of opponent pieces after each move by reasoning from where they
 * stand and which one just moved. MakeGuesses scans the 10×10 board and fills one OpponentPiece
 * record for each opponent piece whose perceived rank is 1–10 or 14. It then runs the neighbour
 * examination and two rules that guess rank 8 next to AI pieces of actual rank 12. The neighbour
 * rules pick a target square and a rank it must beat, then call GuessStrongerPiece. That method
 * filters the square, chooses a stronger rank the opponent still has unaccounted for, and hands
 * the result to GuessPiece. All lasting state lives in the shared globals records; the private
 * structs only carry per-piece values between calls.
 */
using globals;

namespace MakeGuesses
{
    public static class __Global
    {
        /// <summary>
        /// Values of SquareInfoRecord.SquareID that the checks compare against. SquareUnplayable is
        /// tested explicitly only in GuessMinerNextToBomb, where such neighbours are skipped.
        /// </summary>
        private const byte SquareUnplayable = 0;
        private const byte SquareAIPiece = 1;
        private const byte SquareOpponentPiece = 2;
        private const byte SquareEmpty = 3;

        /// <summary>
        /// <para>globals.InprogressGame.MoveHistory (input)</para>
        /// <para>globals.InprogressGame.GameSquareInfo (input)</para>
        /// <para>Purpose: This module guesses the ranks of opponent pieces from their positions and the last move.</para>
        /// </summary>
        public static void MakeGuesses()
        {
            OpponentPiece piece = default(OpponentPiece);
            byte lastMoveX;
            byte lastMoveY;

            // On the first move there is no previous move, and the MoveHistory[CurrentMove - 2]
            // lookup below would index -1.
            if (globals.__Global.InprogressGame.CurrentMove == 1)
            {
                return;
            }

            // MoveHistory is zero-based while CurrentMove counts from 1, so the previous move is
            // at CurrentMove - 2. For example, on move 5 the destination is read from entry 3.
            lastMoveX = globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 2].MHToX;
            lastMoveY = globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 2].MHToY;

            // One OpponentPiece record is reused for every square; each field the checks read is
            // reassigned before use.
            for (piece.Y = 1; piece.Y <= 10; piece.Y++)
            {
                for (piece.X = 1; piece.X <= 10; piece.X++)
                {
                    if (globals.__Global.InprogressGame.GameSquareInfo[piece.Y, piece.X].SquareID != SquareOpponentPiece)
                    {
                        continue;
                    }

                    byte perceivedRank = globals.__Global.InprogressGame.GameSquareInfo[piece.Y, piece.X].PerceivedRank;
                    // Only perceived ranks 1 to 10 and 14 are examined; any other value skips the
                    // square.
                    if (!((perceivedRank >= 1 && perceivedRank <= 10) || perceivedRank == 14))
                    {
                        continue;
                    }

                    piece.OPieceRank = perceivedRank;
                    // JustMoved must be set before IsPieceTrapped is called, because that method
                    // reads it from the same record.
                    piece.OPieceJustMoved = piece.X == lastMoveX && piece.Y == lastMoveY;
                    // Known mobile needs both a fully known state and a rank of 1–10, so a piece
                    // perceived as 14 never counts, even when known.
                    piece.OPieceIsKnownMobile = perceivedRank >= 1 && perceivedRank <= 10
                        && globals.__Global.InprogressGame.GameSquareInfo[piece.Y, piece.X].PerceivedState == PerceivedSet.PerceivedKnown;
                    piece.OPieceIsTrapped = IsPieceTrapped(ref piece, piece.X, piece.Y);
                    // All three passes rely on the four fields set just above, so those
                    // assignments must stay ahead of these calls.
                    ExamineAdjacentSquares(ref piece);
                    GuessMinerNearBombedFlag(ref piece);
                    GuessMinerNextToBomb(ref piece);
                }
            }
        }

        /// <summary>
        /// Tries to record that the opponent piece at (GuessX, GuessY) outranks a piece of
        /// WeakerPieceRank, returning true only when a guess was passed to GuessPiece. Lower rank
        /// numbers are stronger, so candidates are ranks below WeakerPieceRank, or the equal rank
        /// when equal-rank attacks win. Callers that loop over neighbours stop at the first true.
        /// </summary>
        private static bool GuessStrongerPiece(byte GuessX, byte GuessY, byte WeakerPieceRank, PerceivedSet NewPerceivedState)
        {
            GuessState state = default(GuessState);
            state.NewPerceivedState = NewPerceivedState;
            state.CurrentPerceivedRank = globals.__Global.InprogressGame.GameSquareInfo[GuessY, GuessX].PerceivedRank;
            state.CurrentPerceivedState = globals.__Global.InprogressGame.GameSquareInfo[GuessY, GuessX].PerceivedState;

            // A fully known piece is never re-guessed.
            if (state.CurrentPerceivedState == PerceivedSet.PerceivedKnown)
            {
                return false;
            }

            // Squares at distance 1 from the AI flag keep their current guess.
            if (Distance.__Global.Distance(GuessY, GuessX, globals.__Global.InprogressGame.AIFlagY, globals.__Global.InprogressGame.AIFlagX) == 1)
            {
                return false;
            }

            // A square already perceived as rank 10 keeps that guess while the AI still has a
            // rank-1 piece on the board (OnboardPieceCount row 0, column 0), unless the new guess
            // is a protector guess.
            if (state.CurrentPerceivedRank == 10 && globals.__Global.ScannerResults.OnboardPieceCount[0, 0] != 0
                && state.NewPerceivedState != PerceivedSet.PerceivedProtector)
            {
                return false;
            }

            // Likewise, a perceived rank 8 within distance 4 of the AI flag is kept.
            if (state.CurrentPerceivedRank == 8
                && Distance.__Global.Distance(GuessY, GuessX, globals.__Global.InprogressGame.AIFlagY, globals.__Global.InprogressGame.AIFlagX) <= 4)
            {
                return false;
            }

            // For a square perceived as rank 13, every guess except the rank-10 branch below needs
            // WeightedOddsMobile of at least 10; any other current rank passes. WeightedOdds is
            // zero-based, hence the -1 on both coordinates.
            bool oddsAllowMobile = state.CurrentPerceivedRank != 13
                || globals.__Global.ScannerResults.WeightedOdds[GuessY - 1, GuessX - 1].WeightedOddsMobile >= 10;

            byte guessRank = 0;
            // Against rank 1, rank 10 is the only winning attacker (see MobilePieceAttackResult).
            // If the opponent still has an unknown rank-10 piece, that rank is chosen without the
            // odds or acceptability checks.
            if (WeakerPieceRank == 1)
            {
                if (globals.__Global.ScannerResults.UnknownPieces[9, 1] != 0)
                {
                    guessRank = 10;
                }
                else if (globals.__Global.GameSettings.EqualRankAttacksWinState == EqualRankAttacksWinSet.EqualRankAttacksWinEnabled
                    && globals.__Global.ScannerResults.UnknownPieces[0, 1] != 0 && oddsAllowMobile && IsGuessAcceptable(ref state, 1))
                {
                    guessRank = 1;
                }
            }
            else
            {
                // Candidate ranks are scanned from strongest upward and the last one that passes
                // is kept, so the guess is the weakest unknown rank still able to beat the piece.
                // For example, WeakerPieceRank 4 with acceptable unknown pieces at ranks 1 and 3
                // yields 3.
                for (byte trialRank = 1; trialRank < WeakerPieceRank; trialRank++)
                {
                    if (globals.__Global.ScannerResults.UnknownPieces[trialRank - 1, 1] != 0 && oddsAllowMobile
                        && IsGuessAcceptable(ref state, trialRank))
                    {
                        guessRank = trialRank;
                    }
                }
            }

            // Falls back to an equal-rank guess when no stronger rank qualified and equal-rank
            // attacks win.
            if (guessRank == 0
                && globals.__Global.GameSettings.EqualRankAttacksWinState == EqualRankAttacksWinSet.EqualRankAttacksWinEnabled
                && globals.__Global.ScannerResults.UnknownPieces[WeakerPieceRank - 1, 1] != 0
                && oddsAllowMobile
                && IsGuessAcceptable(ref state, WeakerPieceRank))
            {
                guessRank = WeakerPieceRank;
            }

            if (guessRank == 0)
            {
                return false;
            }

            // GuessPiece receives the chosen rank, the rank it must beat, the square and the new
            // perceived state.
            GuessPiece.__Global.GuessPiece(guessRank, WeakerPieceRank, GuessX, GuessY, state.NewPerceivedState);
            return true;
        }

        /// <summary>
        /// Accepts a trial rank only if it does not weaken the current guess. A trial rank above
        /// the current perceived rank is refused, and so is the same rank when the current state
        /// compares greater than the new one. For example, with current rank 5, trial 3 passes and
        /// trial 6 fails.
        /// </summary>
        private static bool IsGuessAcceptable(ref GuessState state, byte TrialGuessRank)
        {
            if (state.CurrentPerceivedRank == TrialGuessRank && state.CurrentPerceivedState > state.NewPerceivedState)
            {
                return false;
            }

            if (state.CurrentPerceivedRank < TrialGuessRank)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when a piece that did not just move has no escape. Each neighbour must be
        /// unplayable, an AI piece it cannot beat, an opponent piece not both moved and perceived
        /// as a route threatener, or an empty square an AI piece could attack. The first neighbour
        /// outside these cases returns false.
        /// </summary>
        private static bool IsPieceTrapped(ref OpponentPiece piece, byte TrappedX, byte TrappedY)
        {
            if (piece.OPieceJustMoved)
            {
                return false;
            }

            for (int direction = 0; direction < 4; direction++)
            {
                byte neighbourX = (byte)(TrappedX + globals.__Global.GameBoard.StandardOrder[direction].DimensionX);
                byte neighbourY = (byte)(TrappedY + globals.__Global.GameBoard.StandardOrder[direction].DimensionY);

                switch (globals.__Global.InprogressGame.GameSquareInfo[neighbourY, neighbourX].SquareID)
                {
                    case SquareAIPiece:
                        // The trapped piece attacks with its perceived rank against the AI piece's
                        // actual rank.
                        if (AttackerWins.__Global.AttackerWins(piece.OPieceRank, globals.__Global.InprogressGame.GameSquareInfo[neighbourY, neighbourX].ActualRank))
                        {
                            return false;
                        }
                        break;
                    case SquareOpponentPiece:
                        if (globals.__Global.InprogressGame.GameSquareInfo[neighbourY, neighbourX].MoveCount != 0
                            && globals.__Global.InprogressGame.GameSquareInfo[neighbourY, neighbourX].PerceivedState == PerceivedSet.PerceivedRouteThreatener)
                        {
                            return false;
                        }
                        break;
                    case SquareEmpty:
                        if (!IsSquareThreatenedByAI(globals.__Global.InprogressGame.GameSquareInfo, neighbourX, neighbourY, piece.OPieceRank))
                        {
                            return false;
                        }
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// True when an AI piece on one of the four StandardOrder neighbours of (PieceX, PieceY)
        /// would win attacking a piece of PieceRank, judged by that AI piece's actual rank.
        /// </summary>
        private static bool IsSquareThreatenedByAI(SquareInfoRecord[,] Board, byte PieceX, byte PieceY, byte PieceRank)
        {
            for (int direction = 0; direction < 4; direction++)
            {
                byte neighbourX = (byte)(PieceX + globals.__Global.GameBoard.StandardOrder[direction].DimensionX);
                byte neighbourY = (byte)(PieceY + globals.__Global.GameBoard.StandardOrder[direction].DimensionY);

                if (Board[neighbourY, neighbourX].SquareID == SquareAIPiece
                    && AttackerWins.__Global.AttackerWins(Board[neighbourY, neighbourX].ActualRank, PieceRank))
                {
                    return true;
                }
            }

            return false;
        }

        private static void ExamineAdjacentSquares(ref OpponentPiece piece)
        {
            for (int direction = 0; direction < 4; direction++)
            {
                ExamineAdjacentSquare(ref piece,
                    (byte)(piece.X + globals.__Global.GameBoard.StandardOrder[direction].DimensionX),
                    (byte)(piece.Y + globals.__Global.GameBoard.StandardOrder[direction].DimensionY));
            }
        }

        /// <summary>
        /// Sends one neighbour of the piece to a guessing rule, chosen by whether the piece is
        /// known mobile or just moved and whether the neighbour holds an AI or opponent piece.
        /// Empty and unplayable neighbours trigger nothing.
        /// </summary>
        private static void ExamineAdjacentSquare(ref OpponentPiece piece, byte AdjacentSquareX, byte AdjacentSquareY)
        {
            AdjacentSquare adjacent = default(AdjacentSquare);
            adjacent.AdjacentSquareX = AdjacentSquareX;
            adjacent.AdjacentSquareY = AdjacentSquareY;

            byte squareID = globals.__Global.InprogressGame.GameSquareInfo[AdjacentSquareY, AdjacentSquareX].SquareID;
            // Rank and state are copied only for occupied squares; otherwise they keep their
            // default values.
            if (squareID == SquareAIPiece || squareID == SquareOpponentPiece)
            {
                adjacent.AdjacentPieceRank = globals.__Global.InprogressGame.GameSquareInfo[AdjacentSquareY, AdjacentSquareX].PerceivedRank;
                adjacent.AdjacentPerceivedState = globals.__Global.InprogressGame.GameSquareInfo[AdjacentSquareY, AdjacentSquareX].PerceivedState;
            }

            // A known mobile piece that just moved takes this branch too, so the just-moved rules
            // apply only to pieces that are not known mobile.
            if (piece.OPieceIsKnownMobile)
            {
                // A piece that just moved is never trapped.
                if (!piece.OPieceIsTrapped)
                {
                    if (squareID == SquareAIPiece)
                    {
                        GuessProtectorsAgainstAIPiece(ref piece, ref adjacent);
                    }
                    else if (squareID == SquareOpponentPiece)
                    {
                        GuessProtectorAgainstAIPieces(ref piece, ref adjacent);
                    }
                }
            }
            else if (piece.OPieceJustMoved)
            {
                if (squareID == SquareAIPiece)
                {
                    GuessThreatIgnorer(ref piece, ref adjacent);
                }
                else if (squareID == SquareOpponentPiece)
                {
                    GuessProtectorOfNeighbour(ref piece, ref adjacent);
                }
            }
        }

        /// <summary>
        /// Runs only if the adjacent AI piece beats the known, untrapped piece and is itself
        /// vulnerable per VulnerableToAttackByUnknownMobilePiece for side 1. An unknown opponent
        /// neighbour of the piece is then guessed to outrank that AI piece, as a protector. The
        /// first successful guess ends the search.
        /// </summary>
        private static void GuessProtectorsAgainstAIPiece(ref OpponentPiece piece, ref AdjacentSquare adjacent)
        {
            if (!AttackerWins.__Global.AttackerWins(adjacent.AdjacentPieceRank, piece.OPieceRank)
                || !VulnerableToAttackByUnknownMobilePiece.__Global.VulnerableToAttackByUnknownMobilePiece(adjacent.AdjacentPieceRank, 1))
            {
                return;
            }

            bool guessed = false;
            for (int direction = 0; !guessed && direction < 4; direction++)
            {
                byte protectorX = (byte)(piece.X + globals.__Global.GameBoard.StandardOrder[direction].DimensionX);
                byte protectorY = (byte)(piece.Y + globals.__Global.GameBoard.StandardOrder[direction].DimensionY);

                if (globals.__Global.InprogressGame.GameSquareInfo[protectorY, protectorX].SquareID == SquareOpponentPiece
                    && globals.__Global.InprogressGame.GameSquareInfo[protectorY, protectorX].PerceivedState != PerceivedSet.PerceivedKnown)
                {
                    guessed = GuessStrongerPiece(protectorX, protectorY, adjacent.AdjacentPieceRank, PerceivedSet.PerceivedProtector);
                }
            }
        }

        /// <summary>
        /// The neighbour here is an opponent piece. For the first known AI piece beside the known
        /// piece that would beat it, the neighbour is guessed stronger than that AI piece, as a
        /// protector. The search stops at the first successful guess.
        /// </summary>
        private static void GuessProtectorAgainstAIPieces(ref OpponentPiece piece, ref AdjacentSquare adjacent)
        {
            bool guessed = false;
            for (int direction = 0; !guessed && direction < 4; direction++)
            {
                byte threatX = (byte)(piece.X + globals.__Global.GameBoard.StandardOrder[direction].DimensionX);
                byte threatY = (byte)(piece.Y + globals.__Global.GameBoard.StandardOrder[direction].DimensionY);

                if (globals.__Global.InprogressGame.GameSquareInfo[threatY, threatX].SquareID == SquareAIPiece
                    && globals.__Global.InprogressGame.GameSquareInfo[threatY, threatX].PerceivedState == PerceivedSet.PerceivedKnown
                    && AttackerWins.__Global.AttackerWins(globals.__Global.InprogressGame.GameSquareInfo[threatY, threatX].PerceivedRank, piece.OPieceRank))
                {
                    guessed = GuessStrongerPiece(adjacent.AdjacentSquareX, adjacent.AdjacentSquareY,
                        globals.__Global.InprogressGame.GameSquareInfo[threatY, threatX].PerceivedRank, PerceivedSet.PerceivedProtector);
                }
            }
        }

        /// <summary>
        /// A piece that just moved next to a known AI piece, vulnerable per
        /// VulnerableToAttackByUnknownMobilePiece for side 1, is guessed to outrank it and marked
        /// as a threat ignorer.
        /// </summary>
        private static void GuessThreatIgnorer(ref OpponentPiece piece, ref AdjacentSquare adjacent)
        {
            if (adjacent.AdjacentPerceivedState == PerceivedSet.PerceivedKnown
                && VulnerableToAttackByUnknownMobilePiece.__Global.VulnerableToAttackByUnknownMobilePiece(adjacent.AdjacentPieceRank, 1))
            {
                GuessStrongerPiece(piece.X, piece.Y, adjacent.AdjacentPieceRank, PerceivedSet.PerceivedThreatIgnorer);
            }
        }

        /// <summary>
        /// A just-moved piece sits next to an opponent neighbour. For the first known AI piece
        /// beside that neighbour that beats it, the moved piece is guessed stronger than that AI
        /// piece, as a protector. The moved piece's own square is among the neighbour's neighbours
        /// but, being an opponent square, never matches.
        /// </summary>
        private static void GuessProtectorOfNeighbour(ref OpponentPiece piece, ref AdjacentSquare adjacent)
        {
            bool guessed = false;
            for (int direction = 0; !guessed && direction < 4; direction++)
            {
                byte threatX = (byte)(adjacent.AdjacentSquareX + globals.__Global.GameBoard.StandardOrder[direction].DimensionX);
                byte threatY = (byte)(adjacent.AdjacentSquareY + globals.__Global.GameBoard.StandardOrder[direction].DimensionY);

                if (globals.__Global.InprogressGame.GameSquareInfo[threatY, threatX].SquareID == SquareAIPiece
                    && globals.__Global.InprogressGame.GameSquareInfo[threatY, threatX].PerceivedState == PerceivedSet.PerceivedKnown
                    && AttackerWins.__Global.AttackerWins(globals.__Global.InprogressGame.GameSquareInfo[threatY, threatX].PerceivedRank, adjacent.AdjacentPieceRank))
                {
                    guessed = GuessStrongerPiece(piece.X, piece.Y,
                        globals.__Global.InprogressGame.GameSquareInfo[threatY, threatX].PerceivedRank, PerceivedSet.PerceivedProtector);
                }
            }
        }

        /// <summary>
        /// Guesses rank 8, as a route threatener, for an unknown piece that just moved to distance
        /// 2 from the bombed AI flag, with an AI piece of actual rank 12 between them in a straight
        /// line.
        /// </summary>
        private static void GuessMinerNearBombedFlag(ref OpponentPiece piece)
        {
            if (!piece.OPieceJustMoved)
            {
                return;
            }

            if (piece.OPieceIsKnownMobile)
            {
                return;
            }

            if (!globals.__Global.InprogressGame.AIFlagIsBombed)
            {
                return;
            }

            if (Distance.__Global.Distance(globals.__Global.InprogressGame.AIFlagY, globals.__Global.InprogressGame.AIFlagX, piece.Y, piece.X) != 2)
            {
                return;
            }

            for (int direction = 0; direction < 4; direction++)
            {
                byte neighbourX = (byte)(piece.X + globals.__Global.GameBoard.StandardOrder[direction].DimensionX);
                byte neighbourY = (byte)(piece.Y + globals.__Global.GameBoard.StandardOrder[direction].DimensionY);

                // Any neighbour perceived below rank 8 with a state other than PerceivedNone stops
                // the guess; this test does not look at SquareID.
                if (globals.__Global.InprogressGame.GameSquareInfo[neighbourY, neighbourX].PerceivedRank < 8
                    && globals.__Global.InprogressGame.GameSquareInfo[neighbourY, neighbourX].PerceivedState != PerceivedSet.PerceivedNone)
                {
                    return;
                }
            }

            for (int direction = 0; direction < 4; direction++)
            {
                byte neighbourX = (byte)(piece.X + globals.__Global.GameBoard.StandardOrder[direction].DimensionX);
                byte neighbourY = (byte)(piece.Y + globals.__Global.GameBoard.StandardOrder[direction].DimensionY);

                // IsBetween fails unless piece and flag share a row or column, so a piece not in
                // line with the flag gets no guess.
                if (IsBetween(piece.X, piece.Y, globals.__Global.InprogressGame.AIFlagX, globals.__Global.InprogressGame.AIFlagY, neighbourX, neighbourY)
                    && globals.__Global.InprogressGame.GameSquareInfo[neighbourY, neighbourX].ActualRank == 12)
                {
                    GuessPiece.__Global.GuessPiece(8, 8, piece.X, piece.Y, PerceivedSet.PerceivedRouteThreatener);
                    return;
                }
            }
        }

        /// <summary>
        /// True when (BetweenX, BetweenY) lies strictly between the two squares on their shared row
        /// or column; squares sharing neither return false. For example, with ends (3,5) and (3,8),
        /// squares (3,6) and (3,7) are between, while (3,5), (3,8) and (4,6) are not. Identical end
        /// squares have nothing between them.
        /// </summary>
        private static bool IsBetween(byte FirstX, byte FirstY, byte SecondX, byte SecondY, byte BetweenX, byte BetweenY)
        {
            byte lowX, highX, lowY, highY;

            if (FirstX != SecondX && FirstY != SecondY)
            {
                return false;
            }

            if (FirstX < SecondX)
            {
                lowX = FirstX;
                highX = SecondX;
            }
            else
            {
                lowX = SecondX;
                highX = FirstX;
            }

            if (FirstY < SecondY)
            {
                lowY = FirstY;
                highY = SecondY;
            }
            else
            {
                lowY = SecondY;
                highY = FirstY;
            }

            // Same column: both ends share X, so only Y needs the strict range test; the row test
            // below then cannot match, since lowX equals highX.
            if (BetweenX == FirstX && BetweenY > lowY && BetweenY < highY)
            {
                return true;
            }

            if (BetweenY == FirstY && BetweenX > lowX && BetweenX < highX)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Guesses rank 8, as a route threatener, for an unknown piece that just moved next to an
        /// AI piece of actual rank 12. That AI piece must not be known to the opponent and must
        /// have WeightedOddsBomb of at least 50.
        /// </summary>
        private static void GuessMinerNextToBomb(ref OpponentPiece piece)
        {
            if (!piece.OPieceJustMoved)
            {
                return;
            }

            if (piece.OPieceIsKnownMobile)
            {
                return;
            }

            for (int direction = 0; direction < 4; direction++)
            {
                byte neighbourX = (byte)(piece.X + globals.__Global.GameBoard.StandardOrder[direction].DimensionX);
                byte neighbourY = (byte)(piece.Y + globals.__Global.GameBoard.StandardOrder[direction].DimensionY);

                // Unplayable neighbours are ignored; any other neighbour perceived below rank 8
                // with a state other than PerceivedNone cancels the guess.
                if (globals.__Global.InprogressGame.GameSquareInfo[neighbourY, neighbourX].SquareID != SquareUnplayable
                    && globals.__Global.InprogressGame.GameSquareInfo[neighbourY, neighbourX].PerceivedRank < 8
                    && globals.__Global.InprogressGame.GameSquareInfo[neighbourY, neighbourX].PerceivedState != PerceivedSet.PerceivedNone)
                {
                    return;
                }
            }

            for (int direction = 0; direction < 4; direction++)
            {
                byte neighbourX = (byte)(piece.X + globals.__Global.GameBoard.StandardOrder[direction].DimensionX);
                byte neighbourY = (byte)(piece.Y + globals.__Global.GameBoard.StandardOrder[direction].DimensionY);

                if (globals.__Global.InprogressGame.GameSquareInfo[neighbourY, neighbourX].SquareID == SquareAIPiece
                    && globals.__Global.InprogressGame.GameSquareInfo[neighbourY, neighbourX].ActualRank == 12
                    && globals.__Global.InprogressGame.GameSquareInfo[neighbourY, neighbourX].PerceivedState != PerceivedSet.PerceivedKnown
                    && globals.__Global.ScannerResults.WeightedOdds[neighbourY - 1, neighbourX - 1].WeightedOddsBomb >= 50)
                {
                    GuessPiece.__Global.GuessPiece(8, 8, piece.X, piece.Y, PerceivedSet.PerceivedRouteThreatener);
                    return;
                }
            }
        }

        /// <summary>
        /// Per-square working record built by MakeGuesses; X and Y double as its loop counters.
        /// </summary>
        private struct OpponentPiece
        {
            public bool OPieceJustMoved;
            public byte OPieceRank;
            public byte X;
            public byte Y;
            public bool OPieceIsTrapped;
            public bool OPieceIsKnownMobile;
        }

        /// <summary>
        /// Snapshot of the target square, taken once in GuessStrongerPiece and passed to
        /// IsGuessAcceptable for each trial rank.
        /// </summary>
        private struct GuessState
        {
            public byte CurrentPerceivedRank;
            public PerceivedSet CurrentPerceivedState;
            public PerceivedSet NewPerceivedState;
        }

        /// <summary>
        /// One neighbour of the piece; its rank and state keep default values for empty or
        /// unplayable squares.
        /// </summary>
        private struct AdjacentSquare
        {
            public byte AdjacentPieceRank;
            public byte AdjacentSquareX;
            public byte AdjacentSquareY;
            public PerceivedSet AdjacentPerceivedState;
        }
    }
}

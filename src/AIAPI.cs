/*
 * A static facade over shared global state. AIInitializeVariables allocates every board, settings,
 * game, move, node and scanner structure in globals.__Global. Every other method then reads or
 * writes those structures, so it must run first, or they hit null references. The setters turn
 * integer or boolean arguments into enum states in GameSettings, and the setup and turn methods
 * pick their worker based on those states. The move submitters update the square grid, record the
 * move with the IDs read beforehand, and then advance CurrentMove.
 */
using globals;

namespace AIAPI
{
  public static class __Global
	{
		/// <summary>
		/// Builds the whole object graph from scratch, so calling it again discards any game in
		/// progress. The loops count from 1 but store at index-1, so each array is filled from slot
		/// 0 to its last slot, and every record slot ends up non-null.
		/// </summary>
		public static void AIInitializeVariables()
		{
			globals.__Global.GameBoard = new GameBoardRecord();
      globals.__Global.GameBoard.DiagonalOrder = new DimensionRecord[4];
      // Byte counters are enough here because no loop bound goes above 40.
      byte I, J, X, Y;
      for (I = 1; I <= 4; I++)
      {
        globals.__Global.GameBoard.DiagonalOrder[I-1] = defaultrecords.__Global.GetDefaultDimensionRecord();
      }
      globals.__Global.GameBoard.StandardOrder = new DimensionRecord[4];
      for (I = 1; I <= 4; I++)
      {
        globals.__Global.GameBoard.StandardOrder[I-1] = defaultrecords.__Global.GetDefaultDimensionRecord();
      }
      globals.__Global.GameBoard.SurroundingBoxOrder = new DimensionRecord[8];
      for (I = 1; I <= 8; I++)
      {
        globals.__Global.GameBoard.SurroundingBoxOrder[I-1] = defaultrecords.__Global.GetDefaultDimensionRecord();
      }
      // PieceSet, MobilesCount and BufferedSetup are plain value arrays, so they start zeroed and
      // need no fill loop.
      globals.__Global.GameBoard.PieceSet = new byte[40,2];
      globals.__Global.GameBoard.MobilesCount = new byte[10];
      globals.__Global.GameBoard.BufferedSetup = new byte[4,10];
			globals.__Global.GameSettings = new GameSettingsRecord();
			globals.__Global.InprogressGame = new InprogressGameRecord();
      // Each of the 1000 MoveHistory slots gets its own default record, and PositionHistory has
      // the same 1000 first dimension, each entry holding a 10x10 byte grid.
      globals.__Global.InprogressGame.MoveHistory = new MoveHistoryRecord[1000];
      for (int MoveIndex = 1; MoveIndex <= 1000; MoveIndex++)
      {
        globals.__Global.InprogressGame.MoveHistory[MoveIndex-1] = defaultrecords.__Global.GetDefaultMoveHistoryRecord();
      }
      globals.__Global.InprogressGame.PositionHistory = new byte[1000,10,10];
      // GameSquareInfo is 12x12 and filled from 0 through 11, but callers index it directly with
      // board coordinates 1..10. Row and column 0 and 11 therefore form a ring outside the
      // playable squares, unlike the 10x10 arrays, which use [Y-1,X-1].
      globals.__Global.InprogressGame.GameSquareInfo = new SquareInfoRecord[12,12];
      for (Y = 0; Y <= 11; Y++)
      {
        for (X = 0; X <= 11; X++)
        {
          globals.__Global.InprogressGame.GameSquareInfo[Y,X] = defaultrecords.__Global.GetDefaultSquareInfoRecord();
        }
      }
      globals.__Global.InprogressGame.SearchPliesTerminations = new byte[6];
			globals.__Global.InprogressMove = new InprogressMoveRecord();
      globals.__Global.InprogressMove.DummySquare = defaultrecords.__Global.GetDefaultSquareInfoRecord();
      // Six node records are created first, and the loops below give each node its own separate
      // arrays rather than shared ones.
      globals.__Global.InprogressNode = new InprogressNodeRecord[6];
      for (I = 1; I <= 6; I++)
      {
        globals.__Global.InprogressNode[I-1] = new InprogressNodeRecord();
      }
      for (I = 1; I <= 6; I++)
      {
        globals.__Global.InprogressNode[I-1].ThisNodeMovedInfo = defaultrecords.__Global.GetDefaultSequenceMoveRecord();
      }
      for (I = 1; I <= 6; I++)
      {
        globals.__Global.InprogressNode[I-1].NodeSquareInfo = new SquareInfoRecord[12,12];
        for (Y = 0; Y <= 11; Y++)
        {
          for (X = 0; X <= 11; X++)
          {
            globals.__Global.InprogressNode[I-1].NodeSquareInfo[Y,X] = defaultrecords.__Global.GetDefaultSquareInfoRecord();
          }
        }
      } 
       for (I = 1; I <= 6; I++)
      {
        // Each node holds 10*10*10*10 = 10,000 ToSquaresRecord entries, indexed [Y,X,Y1,X1] with
        // each coordinate shifted down by one. Across six nodes that is 60,000 records, which
        // makes this the largest allocation in the method.
        globals.__Global.InprogressNode[I-1].SquareToSquares = new ToSquaresRecord[10,10,10,10];
          for (X = 1; X <= 10; X++)
        {
          for (Y = 1; Y <= 10; Y++)
          {
            for (byte X1 = 1; X1 <= 10; X1++)
            {
              for (byte Y1 = 1; Y1 <= 10; Y1++)
              {
                globals.__Global.InprogressNode[I-1].SquareToSquares[Y-1,X-1,Y1-1,X1-1] = defaultrecords.__Global.GetDefaultToSquaresRecord();
              }
            }
          }
        }
      } 
    for (I = 1; I <= 6; I++)
    {
        globals.__Global.InprogressNode[I-1].SquareRoutesInfo = new RoutesInfoRecord[10,10];
        for (X = 1; X <= 10; X++)
      {
        for (Y = 1; Y <= 10; Y++)
        {
          globals.__Global.InprogressNode[I-1].SquareRoutesInfo[Y-1,X-1] = defaultrecords.__Global.GetDefaultRoutesInfoRecord();
        }
      }
    }
    for (I = 1; I <= 6; I++)
    {
      // AIRoutePiece and OpponentRoutePiece each get 40 separately created default records per
      // node.
      globals.__Global.InprogressNode[I-1].AIRoutePiece = new RoutePieceRecord[40];
      globals.__Global.InprogressNode[I-1].OpponentRoutePiece = new RoutePieceRecord[40];
      for (X = 1; X <= 40; X++)
      {
        globals.__Global.InprogressNode[I-1].AIRoutePiece[X-1] = defaultrecords.__Global.GetDefaultRoutePieceRecord();
        globals.__Global.InprogressNode[I-1].OpponentRoutePiece[X-1] = defaultrecords.__Global.GetDefaultRoutePieceRecord();
      }
    }
    for (I = 1; I <= 6; I++)
    {
      globals.__Global.InprogressNode[I-1].RoutePieceCount = new byte[2];
    }
    for (I = 1; I <= 6; I++)
    {
      globals.__Global.InprogressNode[I-1].AIBombThreat = new ThreatRecord[40];
      for (X = 1; X <= 40; X++)
      {
        globals.__Global.InprogressNode[I-1].AIBombThreat[X-1] = defaultrecords.__Global.GetDefaultThreatRecord();
      }
    }
    for (I = 1; I <= 6; I++)
    {
      globals.__Global.InprogressNode[I-1].AIFlagThreat = new ThreatRecord[40];
      for (X = 1; X <= 40; X++)
      {
        globals.__Global.InprogressNode[I-1].AIFlagThreat[X-1] = defaultrecords.__Global.GetDefaultThreatRecord();
      }
    }
    for (I = 1; I <= 6; I++)
    {
      // The third dimension of AdjacentPieces has two entries, filled by J = 1..2 into index J-1.
      globals.__Global.InprogressNode[I-1].AdjacentPieces = new AdjacentPiecesRecord[10,10,2];
      for (X = 1; X <= 10; X++)
      {
        for (Y = 1; Y <= 10; Y++)
        {
          for (J = 1; J <= 2; J++)
          {
            globals.__Global.InprogressNode[I-1].AdjacentPieces[Y-1,X-1,J-1] = defaultrecords.__Global.GetDefaultAdjacentPiecesRecord();
          }
        }
      }
    }
    for (I = 1; I <= 6; I++)
    {
      // AdjacentPiecesFound starts all false, because a new bool array is zeroed.
      globals.__Global.InprogressNode[I-1].AdjacentPiecesFound = new bool[10,10];
    }
    // Many ScannerResults arrays end in a dimension of 2 and are left zeroed. Only the
    // record-typed arrays below get per-slot instances.
    globals.__Global.ScannerResults = new ScannerResultsRecord();
    globals.__Global.ScannerResults.OnboardPieceCount = new byte[12,2];
    globals.__Global.ScannerResults.StrongestMobile = new byte[2];
    globals.__Global.ScannerResults.AverageUnknownMobilePieceRank = new byte[2];
    globals.__Global.ScannerResults.StrongestUnknownMobile = new byte[2];
    globals.__Global.ScannerResults.TotalMobiles = new byte[2];
    globals.__Global.ScannerResults.TotalUnknownMobiles = new byte[2];
    globals.__Global.ScannerResults.TotalUnknownUnmovedMobiles = new byte[2];
    globals.__Global.ScannerResults.TotalUnknownUnmovedPieces = new byte[2];
    globals.__Global.ScannerResults.AverageUnknownMobilePieceValue = new int[2];
    globals.__Global.ScannerResults.DefenderUUBombValue = new int[10,10,2];
    globals.__Global.ScannerResults.DefenderUUFlagValue = new int[10,10,2];
    globals.__Global.ScannerResults.KnownPieces = new byte[12,2];
    globals.__Global.ScannerResults.MobilePieceValue = new int[12,2];
    globals.__Global.ScannerResults.PercentUnknownUnmovedIBeat = new byte[12,2];
    globals.__Global.ScannerResults.UnknownPieces = new byte[12,2];
    // WeightedOdds, ShieldedSquare and ShieldingSquare slots are created with new instead of a
    // default-record factory, so they hold each type's constructor defaults.
    globals.__Global.ScannerResults.WeightedOdds = new WeightedOddsRecord[10,10];
    for (X = 1; X <= 10; X++)
    {
      for (Y = 1; Y <= 10; Y++)
      {
        globals.__Global.ScannerResults.WeightedOdds[Y-1,X-1] = new WeightedOddsRecord();
      }
    }
    globals.__Global.ScannerResults.ShieldedSquare = new ShieldedSquareRecord[10,10];
    for (X = 1; X <= 10; X++)
    {
      for (Y = 1; Y <= 10; Y++)
      {
        globals.__Global.ScannerResults.ShieldedSquare[Y-1,X-1] = new ShieldedSquareRecord();
      }
    }
    globals.__Global.ScannerResults.ShieldingSquare = new ShieldingSquareRecord[10,10];
    for (X = 1; X <= 10; X++)
    {
      for (Y = 1; Y <= 10; Y++)
      {
        globals.__Global.ScannerResults.ShieldingSquare[Y-1,X-1] = new ShieldingSquareRecord();
      }
    }
    
    globals.__Global.ScannerResults.UUMobilePieceOdds = new byte[10,10,10];
    globals.__Global.ScannerResults.TotalMobilePieceValue = new int[2];
    globals.__Global.ScannerResults.MobilesValueRatio = new double[2];
    // DefenderUUAttackedValue holds 10*10*10*2 = 2000 ints, all zero to start.
    globals.__Global.ScannerResults.DefenderUUAttackedValue = new int[10,10,10,2];
    globals.__Global.ScannerResults.UUScore = new UUScoreRecord[10,10];
    for (X = 1; X <= 10; X++)
    {
      for (Y = 1; Y <= 10; Y++)
      {
        globals.__Global.ScannerResults.UUScore[Y-1,X-1] = defaultrecords.__Global.GetDefaultUUScoreRecord();
      }
    }
    // UUScoreScratch has the same shape as UUScore but separate record instances, so writing to
    // one does not change the other.
    globals.__Global.ScannerResults.UUScoreScratch = new UUScoreRecord[10,10];
    for (X = 1; X <= 10; X++)
    {
      for (Y = 1; Y <= 10; Y++)
      {
        globals.__Global.ScannerResults.UUScoreScratch[Y-1,X-1] = defaultrecords.__Global.GetDefaultUUScoreRecord();
      }
    }
	}
	
    /// <summary>
    /// Passes straight through to InitializeNewGame, and does no work of its own.
    /// </summary>
    public static void AIInitializeGame()
    {
      InitializeNewGame.__Global.InitializeNewGame();
    }

    /// <summary>
    /// Copies the ranks of the two starting zones, rows 1-4 and rows 7-10, into OriginalPosition.
    /// Rows 5 and 6 are skipped and left as they were. The source uses 1-based [Y,X] and the target
    /// is 0-based. For example, square X=3, Y=7 goes to OriginalPosition[6,2]. It always returns 0.
    /// </summary>
    public static int AIStartNewGame()
    {
      byte X, Y;
      for (Y = 1; Y <= 4; Y++)
      {
        for (X = 1; X <= 10; X++)
        {
          globals.__Global.InprogressGame.OriginalPosition[Y-1,X-1] = globals.__Global.InprogressGame.GameSquareInfo[Y,X].ActualRank;
        }
      }
      for (Y = 7; Y <= 10; Y++)
      {
        for (X = 1; X <= 10; X++)
        {
          globals.__Global.InprogressGame.OriginalPosition[Y-1,X-1] = globals.__Global.InprogressGame.GameSquareInfo[Y,X].ActualRank;
        }
      }
      return 0;
  }

  public static void AIProcessGameLog(string LogPath, string DebugFilesPath)
  {
    ProcessGameLog.__Global.ProcessGameLog(LogPath, DebugFilesPath);
  }

  /// <summary>
  /// Only 0, 1 and 2 map to a level. Any other value falls through the switch and leaves the
  /// previous SkillLevelState in place.
  /// </summary>
  public static void AISetSkillLevel(int SkillLevel)
  {
      switch(SkillLevel)
      {
         case 0: 
           globals.__Global.GameSettings.SkillLevelState = SkillLevelSet.SkillLevelBeginner;
           break;
         case 1: 
           globals.__Global.GameSettings.SkillLevelState = SkillLevelSet.SkillLevelIntermediate;
           break;
         case 2: 
           globals.__Global.GameSettings.SkillLevelState = SkillLevelSet.SkillLevelExpert;
           break;
      } // switch
  }

  public static void AISetMoveTimeLimit(int MoveTimeLimit)
  {
    // The int is narrowed to byte. In an unchecked context only the low 8 bits are kept, so 300 is
    // stored as 44.
    globals.__Global.GameSettings.AIMoveTimeLimit = (byte)MoveTimeLimit;
  }

  public static void AISetAggressionLevel(int AggressionLevel)
  {
    // Same byte narrowing as the move time limit, with no range check.
    globals.__Global.GameSettings.AggressionLevel = (byte)AggressionLevel;
  }

  /// <summary>
  /// Each boolean setter maps true and false onto the two matching enum states, so every call sets
  /// the state.
  /// </summary>
  public static void AISetScoutRangeAttacks(bool RangeAttacksOn)
  {
    if (RangeAttacksOn == true)
    {
      globals.__Global.GameSettings.ScoutRangeAttacksState = ScoutRangeAttacksSet.ScoutRangeAttacksEnabled;
    }
    else
    {
      globals.__Global.GameSettings.ScoutRangeAttacksState = ScoutRangeAttacksSet.ScoutRangeAttacksDisabled;
    }
  }

  public static void AISetBombsPersist(bool BombsPersistOn)
  {
    if (BombsPersistOn == true)
    {
      globals.__Global.GameSettings.BombsPersistState = BombsPersistSet.BombsPersistEnabled;
    }
    else
    {
      globals.__Global.GameSettings.BombsPersistState = BombsPersistSet.BombsPersistDisabled;
    }
  }

  public static void AISetEqualRankAttacksWin(bool EqualRankAttacksWinOn)
  {
    if (EqualRankAttacksWinOn == true)
    {
      globals.__Global.GameSettings.EqualRankAttacksWinState = EqualRankAttacksWinSet.EqualRankAttacksWinEnabled;
    }
    else
    {
      globals.__Global.GameSettings.EqualRankAttacksWinState = EqualRankAttacksWinSet.EqualRankAttacksWinDisabled;
    }
  }

  /// <summary>
  /// Values other than 0, 1 or 2 leave AISetupState unchanged. The same mapping is used for
  /// OpponentSetupState below.
  /// </summary>
  public static void AISetAISetupType(byte SetupType)
  {
    switch(SetupType)
    {
      case 0: 
        globals.__Global.GameSettings.AISetupState = SetupSet.SetupRandom;
        break;
      case 1: 
        globals.__Global.GameSettings.AISetupState = SetupSet.SetupGenerated;
        break;
      case 2: 
        globals.__Global.GameSettings.AISetupState = SetupSet.SetupSuperSetup;
        break;
    } // switch
  }

  public static void AISetOpponentSetupType(byte SetupType)
  {
    switch(SetupType)
    {
      case 0: 
        globals.__Global.GameSettings.OpponentSetupState = SetupSet.SetupRandom;
        break;
      case 1: 
        globals.__Global.GameSettings.OpponentSetupState = SetupSet.SetupGenerated;
        break;
      case 2: 
        globals.__Global.GameSettings.OpponentSetupState = SetupSet.SetupSuperSetup;
        break;
    } // switch
  }

  /// <summary>
  /// 0, 1 and 2 select disabled, three moves or five moves. Any other byte leaves TwoSquaresState
  /// as it was.
  /// </summary>
  public static void AISetTwoSquaresRule(byte TwoSquaresRule)
  {    
    switch(TwoSquaresRule)
    {
      case 0: 
        globals.__Global.GameSettings.TwoSquaresState = TwoSquaresSet.TwoSquaresDisabled;
        break;
      case 1: 
        globals.__Global.GameSettings.TwoSquaresState = TwoSquaresSet.TwoSquaresThreeMoves;
        break;
      case 2: 
        globals.__Global.GameSettings.TwoSquaresState = TwoSquaresSet.TwoSquaresFiveMoves;
        break;
    } // switch
  }

  public static void AISetMoreSquaresRule(bool MoreSquaresOn)
  {
    if (MoreSquaresOn == true)
    {
      globals.__Global.GameSettings.MoreSquaresState = MoreSquaresSet.MoreSquaresEnabled;
    }
    else
    {
      globals.__Global.GameSettings.MoreSquaresState = MoreSquaresSet.MoreSquaresDisabled;
    }
  }

  /// <summary>
  /// 0, 1 and 2 select disabled, five moves or ten moves. Other values leave ContinuousChaseState
  /// unchanged.
  /// </summary>
  public static void AISetContinuousChaseRule(byte ContinuousChaseSetting)
  {
    switch (ContinuousChaseSetting)
    {
     case 0: 
        globals.__Global.GameSettings.ContinuousChaseState = ContinuousChaseSet.ContinuousChaseDisabled;
        break;
     case 1: 
        globals.__Global.GameSettings.ContinuousChaseState = ContinuousChaseSet.ContinuousChaseFiveMoves;
        break;
     case 2: 
          globals.__Global.GameSettings.ContinuousChaseState = ContinuousChaseSet.ContinuousChaseTenMoves;
      break;
     
     } // switch
   }

  public static void AISetPositionRepetitionRule(bool PositionRepetitionOn)
  {
    if (PositionRepetitionOn == true)
    {
      globals.__Global.GameSettings.PositionRepetitionState = PositionRepetitionSet.PositionRepetitionEnabled;
    }
    else
    {
      globals.__Global.GameSettings.PositionRepetitionState = PositionRepetitionSet.PositionRepetitionDisabled;
    }
  }

  /// <summary>
  /// Dispatches on the AISetupState stored by AISetAISetupType, so that setter's last accepted
  /// value decides which setup builder runs.
  /// </summary>
  public static void AICreateAISetup()
  {
    switch (globals.__Global.GameSettings.AISetupState)
    {
      case SetupSet.SetupRandom: 
        GetAIRandomSetup.__Global.GetAIRandomSetup();
        break;
      case SetupSet.SetupGenerated: 
        GetAIGeneratedSetup.__Global.GetAIGeneratedSetup();
        break;
      case SetupSet.SetupSuperSetup: 
        GetAISuperSetup.__Global.GetAISuperSetup();
        break;
    } // switch
  }
    
    /// <summary>
    /// Reads the stored ActualRank at board coordinates, using the grid's 1-based [Y,X] indexing.
    /// </summary>
    public static byte AIGetAISetupPiece(byte X, byte Y)
    {
      byte PieceRank = globals.__Global.InprogressGame.GameSquareInfo[Y,X].ActualRank;
            return PieceRank;
    }

    
  /// <summary>
  /// AITurn fills the move coordinates and rank through ref. The resign and draw flags are read
  /// from InprogressMove only after AITurn returns.
  /// </summary>
  public static void AIGetAIMove(ref byte FromX, ref byte FromY, ref byte ToX, ref byte ToY, ref byte PieceRank, ref bool Resigns, ref bool WillAcceptDraw)
  {
    AITurn.__Global.AITurn(ref FromX, ref FromY, ref ToX, ref ToY, ref PieceRank);
    Resigns = globals.__Global.InprogressMove.AIResigns;
    WillAcceptDraw = globals.__Global.InprogressMove.AIWillAcceptDraw;
  }

    /// <summary>
    /// The attacker's rank and ID and the defender's ID are read before the board is updated, so
    /// RecordCurrentMove receives values taken from the squares as they were before the move.
    /// </summary>
    public static void AISubmitAIMoveResult(byte FromX, byte FromY, byte ToX, byte ToY, byte DefenderPieceRank)
    {
      byte AttackerPieceId;
      byte AttackerPieceRank = globals.__Global.InprogressGame.GameSquareInfo[FromY,FromX].ActualRank;
      AttackerPieceId = globals.__Global.InprogressGame.GameSquareInfo[FromY,FromX].PieceID;
      byte DefenderPieceId = globals.__Global.InprogressGame.GameSquareInfo[ToY,ToX].PieceID;
      // The caller's DefenderPieceRank decides the path. 0 means a plain move, and any other value
      // goes to AttackPiece as the defender's rank, instead of the rank stored on the target
      // square.
      if (DefenderPieceRank == 0)
        {
        MoveSquareInfo.__Global.MoveSquareInfo(FromX, FromY, ToX, ToY);
      }
      else
      {
        AttackPiece.__Global.AttackPiece(FromX, FromY, ToX, ToY, AttackerPieceRank, DefenderPieceRank);
      } 
      // RecordCurrentMove runs before CurrentMove is incremented, so it sees the index of the move
      // being recorded.
      RecordCurrentMove.__Global.RecordCurrentMove(FromX, FromY, AttackerPieceId, ToX, ToY, DefenderPieceId);
      globals.__Global.InprogressGame.CurrentMove = globals.__Global.InprogressGame.CurrentMove + 1;
    }

    /// <summary>
    /// Mirrors AISubmitAIMoveResult with the roles swapped. The attacker's rank comes from the
    /// caller, and the defender's rank comes from the stored ActualRank on the target square.
    /// </summary>
    public static void AISubmitOpponentMove(byte FromX, byte FromY, byte ToX, byte ToY, byte OpponentPieceRank)
    {
      byte DefenderPieceRank, DefenderPieceId;
      byte AttackerPieceId = globals.__Global.InprogressGame.GameSquareInfo[FromY,FromX].PieceID;
      DefenderPieceRank = globals.__Global.InprogressGame.GameSquareInfo[ToY,ToX].ActualRank;
      DefenderPieceId = globals.__Global.InprogressGame.GameSquareInfo[ToY,ToX].PieceID;
      // A move here is told apart from an attack by the target's SquareID being 3, not by a rank.
      if (globals.__Global.InprogressGame.GameSquareInfo[ToY,ToX].SquareID == 3)
      {
        MoveSquareInfo.__Global.MoveSquareInfo(FromX, FromY, ToX, ToY);
      }
      else
      {
        AttackPiece.__Global.AttackPiece(FromX, FromY, ToX, ToY, OpponentPieceRank, DefenderPieceRank);
      } 
      // The IDs passed here were read before the board update, so they describe the pre-move
      // squares.
      RecordCurrentMove.__Global.RecordCurrentMove(FromX, FromY, AttackerPieceId, ToX, ToY, DefenderPieceId);
      globals.__Global.InprogressGame.CurrentMove = globals.__Global.InprogressGame.CurrentMove + 1;
    }
    
    public static void AISaveGame(string FilePath)
    {
      SaveGame.__Global.SaveGame(FilePath);
    }

    public static void AIResumeGame(string FilePath)
    {
      ResumeGame.__Global.ResumeGame(FilePath);
    }

    public static void AISaveGameLog(string FilePath)
    {
      SaveGameLog.__Global.SaveGameLog(FilePath);
    }

    /// <summary>
    /// Overwrites only ActualRank. The square's PieceID and SquareID are not changed.
    /// </summary>
    public static void AISetPieceRank(byte X, byte Y, byte PieceRank)
    {
      globals.__Global.InprogressGame.GameSquareInfo[Y,X].ActualRank = PieceRank;
    }

    /// <summary>
    /// Returns SquareID exactly as stored. The value 3 is the one AISubmitOpponentMove treats as a
    /// plain-move target.
    /// </summary>
    public static byte AIGetPieceSide(byte X, byte Y)
    {
      byte SquareId = globals.__Global.InprogressGame.GameSquareInfo[Y,X].SquareID;
            return SquareId;
    }
    
    public static byte AIGetPieceRank(byte X, byte Y)
    {
      byte PieceRank = globals.__Global.InprogressGame.GameSquareInfo[Y,X].ActualRank;
            return PieceRank;
    }
    
  /// <summary>
  /// The values are copied as given, with no range checks.
  /// </summary>
  public static void AISetGeneratedSetupParameters(byte OddsBluffShieldShieldedSetup, byte OddsBluffShieldOpenSetup, byte OddsProtectMedium, byte OddsProtectStrong, byte OddsShieldedFlag, byte MaxSetupDeductions)
  {
    globals.__Global.GameSettings.OddsBluffShieldShieldedSetup = OddsBluffShieldShieldedSetup;
    globals.__Global.GameSettings.OddsBluffShieldOpenSetup = OddsBluffShieldOpenSetup;
    globals.__Global.GameSettings.OddsShieldedFlag = OddsShieldedFlag;
    globals.__Global.GameSettings.MaxSetupDeductions = MaxSetupDeductions;
  }

  public static void AIBufferGeneratedSetup()
  {
    GetBufferedGeneratedSetup.__Global.GetBufferedGeneratedSetup();
  }

  /// <summary>
  /// The path and index go to GetBufferedSuperSetup unchanged.
  /// </summary>
  public static void AIBufferSuperSetup(string SetupFilePath, int SetupIndex)
  {
    GetBufferedSuperSetup.__Global.GetBufferedSuperSetup(SetupFilePath, SetupIndex);
  }

  public static void AIBufferRandomSetup()
  {
    GetBufferedRandomSetup.__Global.GetBufferedRandomSetup();
  }

  /// <summary>
  /// Copies three values from InprogressGame through ref. Nothing is computed here.
  /// </summary>
  public static void AIGetMoveTimeData(ref double MoveTimeSeconds, ref double GameLongestMoveTimeSeconds, ref bool MoveSearchWasTerminated)
  {
    MoveTimeSeconds = globals.__Global.InprogressGame.LastMoveTimeSeconds;
    GameLongestMoveTimeSeconds = globals.__Global.InprogressGame.LongestMoveTimeSeconds;
    MoveSearchWasTerminated = globals.__Global.InprogressGame.LastSearchWasTerminated;
  }

  /// <summary>
  /// Stores the path in a global for other code to read later, without checking it.
  /// </summary>
  public static void AIDebugSetFilesPath(string FilePath)
  {
    globals.__Global.DebugFilePath = FilePath;
  }

  public static void AIDebugSetSuperSetupPath(string FilePath)
  {
    globals.__Global.DebugSuperSetupsPath = FilePath;
  }

  /// <summary>
  /// Stores the index in a global, as the path setter above does.
  /// </summary>
  public static void AIDebugSetSuperSetupIndex(byte SetupIndex)
  {
    globals.__Global.DebugSuperSetupsIndex = SetupIndex;
  }
  }
}

// An example host: a console game against the AI through ClassProbeNewAIAPI.
// Usage: PROBE_API_PASSWORD=... dotnet run --project examples/ProbeHost [SkillLevel 0-2] [MoveTimeLimitSeconds]
using System;
using ProbeNewAI;

var ai = new ClassProbeNewAIAPI();
ai.InitializeVariables();
// An unset variable becomes an empty string, and a result of 0 means the game was refused.
if (ai.InitializeGame(Environment.GetEnvironmentVariable("PROBE_API_PASSWORD") ?? "") == 0)
{
    Console.WriteLine("The API refused the password in PROBE_API_PASSWORD: no game was set up.");
    return 1;
}

// int.Parse throws on text that is not a number, so a bad argument ends the program here.
if (args.Length > 0) ai.SetSkillLevel(int.Parse(args[0]));
if (args.Length > 1) ai.SetMoveTimeLimit(int.Parse(args[1]));
// The loop below asks the AI for a move before reading one from the player.
ai.SetFirstMover(true);
// The player's pieces come from a random setup that is buffered and then copied into rows 1 to 4,
// square by square, before StartNewGame.
ai.CreateAISetup();
ai.BufferRandomSetup();
for (byte y = 1; y <= 4; y++)
    for (byte x = 1; x <= 10; x++)
        ai.SetPieceRank(x, y, ai.ReturnBufferedSetupPiece(x, y));
ai.StartNewGame();

// Scans all 100 squares for a piece of the given side with rank 11, the rank the win messages
// treat as the flag.
bool FlagStands(byte side)
{
    for (byte y = 1; y <= 10; y++)
        for (byte x = 1; x <= 10; x++)
            if (ai.GetPieceSide(x, y) == side && ai.GetPieceRank(x, y) == 11) return true;
    return false;
}

void PrintBoard()
{
    Console.WriteLine("    1  2  3  4  5  6  7  8  9 10");
    for (byte y = 10; y >= 1; y--)
    {
        Console.Write($"{y,2} ");
        for (byte x = 1; x <= 10; x++)
        {
            byte side = ai.GetPieceSide(x, y);
            // The AI's pieces (side 1) show as ## so their ranks stay hidden, the player's pieces
            // (side 2) show their rank, and side 0 shows as ~.
            Console.Write(side == 0 ? "  ~" : side == 1 ? " ##" : side == 2 ? $"{ai.GetPieceRank(x, y),3}" : "  .");
        }
        Console.WriteLine();
    }
}

// A move of one of the player's own movable pieces: one square, or a scout along a free line
bool IsPlayerMove(int fx, int fy, int tx, int ty)
{
    bool onBoard(int x, int y) => x >= 1 && x <= 10 && y >= 1 && y <= 10;
    // The board check comes first, so the byte casts below never get a value outside 1 to 10.
    if (!onBoard(fx, fy) || !onBoard(tx, ty) || ai.GetPieceSide((byte)fx, (byte)fy) != 2) return false;
    byte rank = ai.GetPieceRank((byte)fx, (byte)fy);
    byte target = ai.GetPieceSide((byte)tx, (byte)ty);
    int distance = Math.Abs(tx - fx) + Math.Abs(ty - fy);
    // Ranks outside 1 to 10 cannot move, and targets of side 0 or the player's own side are
    // refused, as are diagonal moves.
    if (rank < 1 || rank > 10 || target == 0 || target == 2 || (fx != tx && fy != ty)) return false;
    if (distance == 1) return true;
    // Only rank 9 may move more than one square.
    if (rank != 9) return false;
    // Each square between the two ends must be side 3. For example, from (2,3) to (2,6), squares
    // (2,4) and (2,5) are checked.
    for (int step = 1; step < distance; step++)
        if (ai.GetPieceSide((byte)(fx + step * Math.Sign(tx - fx)), (byte)(fy + step * Math.Sign(ty - fy))) != 3) return false;
    return true;
}

while (true)
{
    PrintBoard();
    byte fromX = 0, fromY = 0, toX = 0, toY = 0, pieceRank = 0;
    bool resigns = false, acceptsDraw = false;
    ai.GetAIMove(ref fromX, ref fromY, ref toX, ref toY, ref pieceRank, ref resigns, ref acceptsDraw);
    if (resigns)
    {
        Console.WriteLine("The AI resigns: you win.");
        return 0;
    }
    // The defender's rank is sent only when the AI's target holds a player piece; otherwise it is
    // 0.
    byte defender = ai.GetPieceSide(toX, toY) == 2 ? ai.GetPieceRank(toX, toY) : (byte)0;
    ai.SubmitAIMoveResult(fromX, fromY, toX, toY, defender);
    Console.WriteLine($"AI: {fromX} {fromY} -> {toX} {toY}");
    if (!FlagStands(2))
    {
        PrintBoard();
        Console.WriteLine("The AI took your flag: the AI wins.");
        return 0;
    }
    PrintBoard();

    while (true)
    {
        Console.Write("Your move (FromX FromY ToX ToY, or draw): ");
        string line = Console.ReadLine();
        if (line == null)
        {
            Console.WriteLine("Input ended: the game stops.");
            return 0;
        }
        if (line.Trim() == "draw")
        {
            // A draw offer passes zero coordinates, and a reply of 2 means the AI accepted.
            if (ai.SubmitOpponentMove(0, 0, 0, 0, 0, true) == 2)
            {
                Console.WriteLine("The AI accepts the draw.");
                return 0;
            }
            Console.WriteLine("The AI refuses the draw.");
            continue;
        }
        string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int[] move = new int[4];
        if (parts.Length != 4 || !int.TryParse(parts[0], out move[0]) || !int.TryParse(parts[1], out move[1])
            || !int.TryParse(parts[2], out move[2]) || !int.TryParse(parts[3], out move[3]) || !IsPlayerMove(move[0], move[1], move[2], move[3]))
        {
            Console.WriteLine("That is not a move of one of your own movable pieces to a square on the board.");
            continue;
        }
        // The rank is read from the from-square before the move is submitted, while the piece is
        // still there.
        ai.SubmitOpponentMove((byte)move[0], (byte)move[1], (byte)move[2], (byte)move[3], ai.GetPieceRank((byte)move[0], (byte)move[1]), false);
        break;
    }
    if (!FlagStands(1))
    {
        PrintBoard();
        Console.WriteLine("You took the AI's flag: you win.");
        return 0;
    }
}

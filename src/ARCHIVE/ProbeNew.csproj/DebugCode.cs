using globals;
namespace DebugCode
{
    public static class __Global
    {
        public static void WriteDebugBeforeMoveScanner()
        {
        }

        public static void WriteDebugMove(int ThisMoveIndex, MoveRecord ThisMove, bool Prune)
        {
        }

        public static void WriteDebugEndOfMove()
        {
        }
    }
}

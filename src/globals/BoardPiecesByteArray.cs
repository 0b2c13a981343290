namespace globals
{
    // Note: Brackets 10 by 10 by 12

    internal static class BoardPiecesByteArray
    {
        /// <summary>
        /// Board indices come first, then the 12-slot dimension. Null until allocated.
        /// </summary>
        public static byte[,,] Value;
    }
}

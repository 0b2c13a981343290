namespace globals
{
    // Note: Brackets 10 by 10 by 4

    internal static class MovesBoardByteArray
    {
        /// <summary>
        /// Ten by ten by four cells, 400 bytes once allocated.
        /// </summary>
        public static byte[,,] Value;
    }
}

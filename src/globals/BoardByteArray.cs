namespace globals
{
    // Note: Brackets 10 by 10

    internal static class BoardByteArray
    {
        /// <summary>
        /// Byte cells wrap past 255 in unchecked arithmetic, so stored values must stay small.
        /// </summary>
        public static byte[,] Value;
    }
}

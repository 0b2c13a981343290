namespace globals
{
    // Note: Brackets 10 by 10

    internal static class BoardBooleanArray
    {
        /// <summary>
        /// Null until allocated, and the type does not enforce the 10 by 10 shape.
        /// </summary>
        public static bool[,] Value;
    }
}

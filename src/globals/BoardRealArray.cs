namespace globals
{
    // Note: Brackets 10 by 10

    internal static class BoardRealArray
    {
        /// <summary>
        /// Cells hold 0.0 after allocation and the field is null before it.
        /// </summary>
        public static double[,] Value;
    }
}

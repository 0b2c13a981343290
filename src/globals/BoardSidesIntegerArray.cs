namespace globals
{
    // Note: Brackets 10       by 10      by 5

    internal static class BoardSidesIntegerArray
    {
        /// <summary>
        /// The last dimension of 5 matches the other side-sized arrays.
        /// </summary>
        public static int[,,] Value;
    }
}

namespace globals
{
    // Note: Brackets 2       by 40   ------ SetupParameters

    internal static class SetupBooleanArray
    {
        /// <summary>
        /// Two rows of 40 setup parameters, 80 flags in all.
        /// </summary>
        public static bool[,] Value;
    }
}

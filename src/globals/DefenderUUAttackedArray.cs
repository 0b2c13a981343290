namespace globals
{
    // Note: Brackets 11         by 10        by 10        by 2

    internal static class DefenderUUAttackedArray
    {
        /// <summary>
        /// Indexed in the order the note lists the four dimensions. Starts null.
        /// </summary>
        public static int[,,,] Value;
    }
}

namespace globals
{
    // Note: Brackets 2       
    // by 40   ------ SetupParameters (number of parameters)

    internal static class SetupSideByteArray
    {
        /// <summary>
        /// Same 2 by 40 shape as SetupByteArray, but a separate array.
        /// </summary>
        public static byte[,] Value;
    }
}

namespace globals
{
    // Note: Brackets 10 by 10 by 10 by 10

    internal static class DistanceByteArray
    {
        /// <summary>
        /// Ten to the fourth power gives 10000 bytes once allocated. Null before that.
        /// </summary>
        public static byte[,,,] Value;
    }
}

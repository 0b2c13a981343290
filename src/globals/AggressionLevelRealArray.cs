namespace globals
{
    // Note: There could be one or zero array records

    internal static class AggressionLevelRealArray
    {
        /// <summary>
        /// Callers must check Length before reading element 0.
        /// </summary>
        public static double[] Value;
    }
}

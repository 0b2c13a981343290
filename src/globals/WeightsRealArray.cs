namespace globals
{
    // Note: Brackets 12           by 10        by 10

    internal static class WeightsRealArray
    {
        /// <summary>
        /// The 12-entry index comes first here, while WeightsAllPiecesRealArray puts board indices
        /// first.
        /// </summary>
        public static double[,,] Value;
    }
}

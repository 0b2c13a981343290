namespace globals
{
    // Note: Brackets 11 , where 11 == MaximumPlies + 1

    internal static class SearchPliesByteArray
    {
        /// <summary>
        /// The extra slot lets the top index equal MaximumPlies itself.
        /// </summary>
        public static byte[] Value;
    }
}

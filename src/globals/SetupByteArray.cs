namespace globals
{
    // Note: Brackets 2       by 40   ------ SetupParameters

    internal static class SetupByteArray
    {
        /// <summary>
        /// Byte form of the 2 by 40 setup layout. Values cap at 255.
        /// </summary>
        public static byte[,] Value;
    }
}

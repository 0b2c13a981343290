/*
 * AIWriteBoard takes a from square and a to square and does nothing.
 */
namespace ConsoleCode
{
    public static class __Global
    {
        static public void AIWriteBoard (byte FromX,byte FromY,byte ToX,byte ToY)
        {
        }
    }
}

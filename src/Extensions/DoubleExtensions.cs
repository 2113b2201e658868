/*
 * Treats two doubles as close when they differ by at most 5, inclusive.
 */
namespace PhotoMash.Extensions
{
    public static class DoubleExtensions
    {
        public static bool IsCloseTo(this double x, double y)
        {
            if (x + 5.0 >= y && x - 5.0 <= y)
                return true;
            return false;
        }
    }
}

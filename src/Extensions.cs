/*
 * Returns an int with one bit set or cleared; for example, 5.SetBitValue(1, true) gives 7.
 */
namespace WorkIndicator;

public static class Extensions
{
    public static int SetBitValue(this int i, int bit, bool value)
    {
        if (value)
            i |= 1 << bit;
        else
            i &= ~(1 << bit);

        return i;
    }
}

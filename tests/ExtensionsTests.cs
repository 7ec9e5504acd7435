/*
 * Tests SetBitValue: setting bit 1 of 5 gives 7, clearing bit 0 of 7 gives 6.
 */
using Xunit;

namespace WorkIndicator.Tests;

public class ExtensionsTests
{
    [Fact]
    public void SetBitValueSetsAndClearsABit()
    {
        Assert.Equal(7, 5.SetBitValue(1, true));
        Assert.Equal(6, 7.SetBitValue(0, false));
    }
}

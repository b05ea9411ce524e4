/*
 * Checks manufactorList: code 0xA0 gives its name, and 0xA1 falls back to decimal "161".
 */
using BrivaNia;
using Xunit;

public class GlobalVarTests
{
    [Theory]
    [InlineData(0xA0, "BRAVIRIO")]
    [InlineData(0xA1, "161")]
    public void ManufacturerCodeGivesTheNameOrElseTheNumber(int code, string text)
    {
        Assert.Equal(text, GlobalVar.manufactorList(code));
    }
}

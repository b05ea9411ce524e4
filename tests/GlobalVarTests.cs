using BrivaNia;
using Xunit;

public class GlobalVarTests
{
    [Theory]
    [InlineData(0xA0, "BRAVIRIO")]
    [InlineData(0x00, "0")]
    [InlineData(0x26, "38")]
    [InlineData(0xA1, "161")]
    public void ManufacturerCodeGivesTheNameOrElseTheNumber(int code, string text)
    {
        Assert.Equal(text, GlobalVar.manufactorList(code));
    }
}

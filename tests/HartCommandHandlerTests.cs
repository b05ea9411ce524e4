/*
 * Checks that Hart_Command_Handler offsets move up two bytes for command numbers above 255,
 * reading the echoed request both raw and through the handler.
 */
using System.Text;
using BrivaNia;
using Xunit;

public class HartCommandHandlerTests
{
    [Theory]
    [InlineData(255u, 0u)]
    [InlineData(256u, 2u)]
    public void CommandsAbove255MoveEveryOffsetUpTwoBytes(uint command, uint shift)
    {
        Device.Open();
        Hart_Command_Handler.setCommandNumber(command);
        Hart_Command_Handler.setInteger(0, 2, 0xBEEF);
        Hart_Command_Handler.setFloat(2, 12.5f);
        Hart_Command_Handler.setString(6, 6, "TAG12345");
        // What sendCommand sends, without its message boxes; the device echoes the request.
        if (shift == 2)
            MyDll.SetInteger(0, 2, command);
        // 12 data bytes are 2 integer, 4 float and 6 string, plus the shift.
        Assert.Equal(0u, Device.Send(shift == 2 ? 31 : command, 12 + shift));

        var text = new StringBuilder(256);
        MyDll.GetString(6 + shift, 6, text);
        Assert.Equal(0xBEEFu, MyDll.GetInteger(shift, 2));
        Assert.Equal(12.5f, MyDll.GetFloat(2 + shift));
        Assert.Equal("TAG12345", text.ToString());
        Assert.Equal(0xBEEFu, Hart_Command_Handler.getInteger(0, 2));
        Assert.Equal(12.5f, Hart_Command_Handler.getFloat(2));
        Assert.Equal("TAG12345", Hart_Command_Handler.getString(6, 6));
    }
}

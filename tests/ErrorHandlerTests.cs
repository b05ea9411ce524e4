/*
 * Checks ErrorHandler's warning classification over all byte values and its reading of the
 * device's response code.
 */
using System.Linq;
using BrivaNia;
using Xunit;

public class ErrorHandlerTests
{
    [Fact]
    public void IsWarningOnlyFor8And14And24To27And30And31And96To127()
    {
        // Range(96, 32) yields 96 to 127.
        var warnings = new uint[] { 8, 14, 24, 25, 26, 27, 30, 31 }.Concat(Enumerable.Range(96, 32).Select(v => (uint)v));
        Assert.Equal(warnings, Enumerable.Range(0, 256).Select(v => (uint)v).Where(ErrorHandler.isWarning));
    }

    [Fact]
    public void GetResponseCodeGivesTheDevicesResponseCode()
    {
        Device.Open();
        Assert.Equal(15u, Device.Send(40, 2));      // command 40 needs 4 data bytes
        // The same failed exchange gives 15 from GetErrorCode and 5 from getResponseCode.
        Assert.Equal(5u, ErrorHandler.getResponseCode());
    }
}

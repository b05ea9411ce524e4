using BrivaNia;
using Xunit;

// The tests share the state inside HartDll.dll (the modem and the device), so they run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Talks to the HartDll stand-in (modem on COM1, one device) the way the program does.</summary>
static class Device
{
    static uint handle;

    /// <summary>Opens the modem and detects the device at polling address 0.</summary>
    public static void Open()
    {
        MyDll.InitHartEx(1, 1);
        handle = MyDll.DetectInstrument();
        Assert.NotEqual(0u, handle);
    }

    /// <summary>Sends a command with count request bytes, waits for the answer, returns GetErrorCode.</summary>
    public static uint Send(uint command, uint count)
    {
        MyDll.SendLongCommand(command, handle, count);
        MyDll.WaitForResponse();
        return MyDll.GetErrorCode();
    }

    /// <summary>Command 40: puts the loop current at mA.</summary>
    public static void FixCurrent(float mA)
    {
        MyDll.SetFloat(0, mA);
        Assert.Equal(0u, Send(40, 4));
    }
}

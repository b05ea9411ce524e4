/*
 * Checks that readFromFile takes master and port from data.txt and keeps both when the file has
 * too few values.
 */
using System;
using System.IO;
using BrivaNia;
using Xunit;

public class StartUpWindowTests
{
    [Fact]
    public void ReadFromFileTakesMasterAndPortFromDataTxtAndKeepsThemWhenItIsUnreadable()
    {
        // On Linux, ApplicationData follows XDG_CONFIG_HOME, so data.txt goes to a new temp
        // folder.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory().FullName);
        // Its constructor names the start window (a WPF type), which Linux cannot load.
        var startWindow = (startUpWindow)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(startUpWindow));
        File.WriteAllText(Path.Combine(GlobalVar.sw02Folder, "data.txt"), "0 3\r\n");
        startWindow.readFromFile();
        Assert.Equal(0u, GlobalVar.master);
        Assert.Equal(3u, GlobalVar.comport);

        // With one value, values[1] throws and the catch keeps master 0 and port 3.
        File.WriteAllText(Path.Combine(GlobalVar.sw02Folder, "data.txt"), "1");
        startWindow.readFromFile();
        Assert.Equal(0u, GlobalVar.master);
        Assert.Equal(3u, GlobalVar.comport);
    }
}

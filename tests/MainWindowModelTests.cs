/*
 * Checks that each update path adds one point of loop current and percent of range from the
 * device's last answer: command 2 in continuous mode, a burst message in burst mode.
 */
using System.Linq;
using BrivaNia;
using BrivaNia.ViewModel;
using OxyPlot.Series;
using Xunit;

public class MainWindowModelTests
{
    [Fact]
    public void UpdateModel2PlotsTheCommand2Answer()
    {
        Device.Open();
        // At a fixed 12 mA, the device's percent of range reads 50.
        Device.FixCurrent(12f);
        Assert.Equal(0u, Device.Send(2, 0));
        var model = new MainWindowModel();
        model.LoadData2();
        model.UpdateModel2();
        AssertOnePoint(model, 12, 50);
    }

    [Fact]
    public void UpdateModelPlotsTheBurstAnswer()
    {
        Device.Open();
        Device.FixCurrent(12f);
        // Command 108 with byte 2 picks the burst command, and burst processing is turned on
        // before command 109 with 1 enables burst mode.
        MyDll.SetInteger(0, 1, 2);
        Assert.Equal(0u, Device.Send(108, 1));      // burst command 2
        MyDll.ProcessBurstMessages(1);
        MyDll.SetInteger(0, 1, 1);
        Assert.Equal(0u, Device.Send(109, 1));      // burst mode on
        var model = new MainWindowModel();
        model.LoadData();
        model.UpdateModel();
        AssertOnePoint(model, 12, 50);
    }

    static void AssertOnePoint(MainWindowModel model, double mA, double percent)
    {
        var series = model.PlotModel.Series.Cast<LineSeries>().ToList();   // current, then percent
        Assert.Equal(mA, Assert.Single(series[0].Points).Y);
        Assert.Equal(percent, Assert.Single(series[1].Points).Y);
    }
}

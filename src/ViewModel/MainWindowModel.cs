using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace BrivaNia.ViewModel
{
    /// <summary>
    /// DataContext of the device window: the plot of loop current (mA) and percent of range over
    /// time, fed from burst messages or from command 2 answers.
    /// </summary>
    public class MainWindowModel : INotifyPropertyChanged
    {
        private PlotModel plotModel;
        private LineSeries currentSeries;
        private LineSeries percentSeries;
        private readonly Stopwatch time = new Stopwatch();

        public event PropertyChangedEventHandler PropertyChanged;

        public PlotModel PlotModel
        {
            get { return plotModel; }
            set { plotModel = value; OnPropertyChanged(); }
        }

        /// <summary>Starts a fresh plot for burst mode.</summary>
        public void LoadData()
        {
            newPlot("Burst mode");
        }

        /// <summary>Starts a fresh plot for continuous mode.</summary>
        public void LoadData2()
        {
            newPlot("Continuous update");
        }

        /// <summary>Adds a point from the last burst message.</summary>
        public void UpdateModel()
        {
            addPoint(MyDll.GetBurstFloat(0), MyDll.GetBurstFloat(4));
        }

        /// <summary>Adds a point from the last command 2 answer.</summary>
        public void UpdateModel2()
        {
            addPoint(MyDll.GetFloat(0), MyDll.GetFloat(4));
        }

        private void newPlot(string title)
        {
            PlotModel model = new PlotModel { Title = title, LegendTitle = "Legend", LegendOrientation = LegendOrientation.Horizontal, LegendPlacement = LegendPlacement.Outside, LegendPosition = LegendPosition.BottomCenter };
            model.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom, Title = "Time (s)" });
            model.Axes.Add(new LinearAxis { Position = AxisPosition.Left, Title = "mA / %" });
            currentSeries = new LineSeries { Title = "Loop current (mA)" };
            percentSeries = new LineSeries { Title = "Percent of range (%)" };
            model.Series.Add(currentSeries);
            model.Series.Add(percentSeries);
            time.Restart();
            PlotModel = model;
        }

        private void addPoint(float current, float percent)
        {
            double seconds = time.Elapsed.TotalSeconds;
            currentSeries.Points.Add(new DataPoint(seconds, current));
            percentSeries.Points.Add(new DataPoint(seconds, percent));
            plotModel.InvalidatePlot(true);
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

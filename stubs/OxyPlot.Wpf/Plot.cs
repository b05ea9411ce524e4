// Stand-in for OxyPlot.Wpf's Plot control, which no package registry here serves. A plot renderer
// is not rebuilt: this control holds the bound PlotModel and brings its data up to date on
// RefreshPlot, but draws nothing. On Windows, reference the real OxyPlot.Wpf to see the plot.
using System.Windows;
using System.Windows.Controls;

namespace OxyPlot.Wpf
{
    public class Plot : Control
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register("Model", typeof(PlotModel), typeof(Plot));

        public PlotModel Model
        {
            get { return (PlotModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        public void RefreshPlot(bool updateData)
        {
            if (Model != null)
                ((IPlotModel)Model).Update(updateData);
        }
    }
}

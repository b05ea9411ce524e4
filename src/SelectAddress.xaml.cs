/*
 * A dialog that sets how far the start window's scan goes: each button calls select_Addressing
 * with the last short address to poll, then closes.
 */
using System.Windows;

namespace BrivaNia
{
    /// <summary>
    /// Interaction logic for SelectAddress.xaml
    /// </summary>
    public partial class SelectAddress : Window
    {
        private startUpWindow startWindow;

        public SelectAddress(startUpWindow startWindow)
        {
            this.startWindow = startWindow;
            InitializeComponent();
        }

        private void scan15_Click(object sender, RoutedEventArgs e)
        {
            // Polls addresses 1 to 15; select_Addressing starts at 1, so address 0 is not probed.
            startWindow.select_Addressing(15);
            Close();
        }

        private void scan63_Click(object sender, RoutedEventArgs e)
        {
            startWindow.select_Addressing(63);
            Close();
        }
    }
}

/*
 * A dialog that stores the master mode in GlobalVar.master and closes; startUpWindowInit later
 * passes that value to InitHartEx.
 */
using System.Windows;

namespace BrivaNia
{
    /// <summary>
    /// Interaction logic for Set_master_button.xaml
    /// </summary>
    public partial class Set_master_button : Window
    {
        public Set_master_button(startUpWindow startWindow)
        {
            InitializeComponent();
        }

        private void primary_Click(object sender, RoutedEventArgs e)
        {
            // 1 means primary master, the same as GlobalVar's default.
            GlobalVar.masterChange(1);
            Close();
        }

        private void secondary_Click(object sender, RoutedEventArgs e)
        {
            GlobalVar.masterChange(0);
            Close();
        }
    }
}

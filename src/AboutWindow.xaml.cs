/*
 * Shows the about dialog with the product version read from the running assembly's file, and
 * closes it from the close button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using System.Diagnostics;

namespace BrivaNia
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            Assembly assem = Assembly.GetExecutingAssembly();
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(assem.Location);
            // Read after InitializeComponent so the versionNumber control already exists.
            versionNumber.Text = info.ProductVersion;
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}

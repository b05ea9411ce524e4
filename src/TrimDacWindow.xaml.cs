/*
 * Guides the user through a two-step trim of the device's loop current output over HART. On
 * opening, the window puts the device into fixed current at the first level. Each Trim click sends
 * the typed reference reading using the current step's command. Next moves both step fields to the
 * second level, and any close sends level 0.
 */
using System;
using System.Windows;

namespace BrivaNia
{
    /// <summary>
    /// Interaction logic for TrimDacWindow.xaml
    /// </summary>
    public partial class TrimDacWindow : Window
    {
        /// <summary>
        /// The device puts out a fixed 4.0 mA and the user's reference reading trims its zero
        /// (command 45) until they agree; then the same at 20.0 mA, trimming the gain (command 46).
        /// </summary>
        private float level = 4.0f;
        private uint trimCommand = 45;

        public TrimDacWindow()
        {
            InitializeComponent();
            // Fixed current must be active before the user takes a reference reading, so it is set
            // as soon as the controls exist.
            setFixedCurrent();
        }

        private void setFixedCurrent()
        {
            trimStepLabel.Content = "The instrument should now put out " + level + " mA.";
            Hart_Command_Handler.setCommandNumber(40);
            Hart_Command_Handler.setFloat(0, level);
            Hart_Command_Handler.sendCommand(4, "Unable to set fixed current mode: ", true);
        }

        private void trimButton_Click(object sender, RoutedEventArgs e)
        {
            float measured;
            try
            {
                // Parsing uses the current culture; unparsable text shows a message and sends
                // nothing.
                measured = Convert.ToSingle(measuredCurrent.Text);
            }
            catch
            {
                MessageBox.Show("Not a number", "Invalid input");
                return;
            }
            Hart_Command_Handler.setCommandNumber(trimCommand);
            Hart_Command_Handler.setFloat(0, measured);
            Hart_Command_Handler.sendCommand(4, "Unable to trim DAC: ", true);
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            // On the second step Next acts as Finish, and closing the window runs OnClosed to
            // leave fixed current mode.
            if (trimCommand == 46)
            {
                Close();
                return;
            }
            level = 20.0f;
            trimCommand = 46;
            nextButton.Content = "Finish";
            // Clearing the field keeps the 4.0 mA reading from being sent again as the 20.0 mA
            // trim.
            measuredCurrent.Text = "";
            setFixedCurrent();
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            // A level of 0 leaves fixed current mode.
            Hart_Command_Handler.setCommandNumber(40);
            Hart_Command_Handler.setFloat(0, 0);
            Hart_Command_Handler.sendCommand(4, "Unable to return from fixed current mode: ", true);
            base.OnClosed(e);
        }
    }
}

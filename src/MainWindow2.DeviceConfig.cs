using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Text;
using System.Windows.Media;

namespace BrivaNia
{
    /// <summary>
    /// Interaction logic for MainWindow2.xaml
    /// </summary>
    public partial class MainWindow2 : Window
    {
        /// <summary>
        /// Button element, writes a value to the LRV
        /// </summary>
        private void WriteLowerRange_Click_1(object sender, RoutedEventArgs e)
        {
            // Code to invoke when the Write LRV button is clicked, communicates with the instrument using the kernel functions

            Cursor = Cursors.Wait;
            // Convert.ToSingle uses the current culture's decimal separator, and text that does
            // not parse throws to the catch below.
            try
            {
                // Flaot values can be cast from the interface
                float newLRV = Convert.ToSingle(LowerRangeValueText.Text);

                // The selected unit is the Index in the box, which is set from code at instrument setup;
                // the unit code sent is looked up from it
                if (SelectedUnit.SelectedIndex >= 0)
                {
                    //Send the selected unit and URV
                    MyDll.SetInteger(0, 1, selectedUnitCode());
                    // Command 35 carries the unit and both range values in one 9-byte request:
                    // unit byte at 0, URV float at 1 to 4, LRV float at 5 to 8. The stored URV is
                    // sent again unchanged, so only the lower value moves.
                    MyDll.SetFloat(1, URV);

                    // Write LRV to the respective cell
                    MyDll.SetFloat(5, newLRV);

                    // Send the signal through the serial bus
                    MyDll.SendLongCommand(35, cardNumber, 9);

                    // Error handling functions should always be applied after instrument communication
                    if (!handleError("Lower Range: Unable to write new value: "))
                    {
                        // Error handling functions are designed to return a boolean, so we need to handle it
                        LowerRangeValueText.Text = "" + LRV; // Reset text on fail
                        // Early returns skip the cursor reset at the end, so each one restores the
                        // cursor itself.
                        Cursor = Cursors.Arrow;
                        return;
                    }

                    // Wait for the instrument to respond after a command has been sent
                    MyDll.WaitForResponse();

                    // Call the error handling on fail, or receive fail during application
                    if (!handleError(""))
                    {
                        LowerRangeValueText.Text = "" + LRV; // Reset text on fail
                        Cursor = Cursors.Arrow;
                        return;
                    }

                    // Read back the URV and LRV from the respective cells
                    URV = MyDll.GetFloat(1);
                    // Read back so the stored values are the ones the device accepted.
                    LRV = MyDll.GetFloat(5);
                }
                // No need to handle a fail case here: The respective cell will remain unchanged
                // Also: By design, the instrument will not accept any value through the interface outside it's span
                // If we try, the catcher will handle the error
            }
            catch // Catcher - use of catch without variable is just syntax, in this case we technically don't need them, but it's good form
            {
                // Any exception in the try block ends here with this message, including one thrown
                // by the kernel calls.
                MessageBox.Show("Lower Range: Only numbers");
            }
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Checks the error code of the last instrument communication and shows a message on failure
        /// </summary>
        public bool handleError(string error)
        {
            // Buffer for the instrument error text
            StringBuilder str = new StringBuilder("", 256);
            uint instrumentError;

            // Starts at 0, so if reading the code throws, the switch below treats the exchange as
            // a success once the message box is closed.
            uint err = 0;
            try
            {
                err = MyDll.GetErrorCode();
            }
            catch
            {
                MessageBox.Show("Convert fail");
            }

            switch (err)
            {
                // 0 is success and callers carry on.
                case 0: // HART_OK
                return true;

                case 15: // UNIVERSAL_INSTRUMENT_CMD_ERROR
                // Get the error code
                instrumentError = MyDll.GetInstrumentError(str);

                // Warning codes are added to the text but never shown. warningflag is set and true
                // is returned, so the caller goes on as if the command had succeeded.
                if (isWarning(instrumentError)) {
                    error += str;
                    warningflag = true;
                    return true;
                }
                error += str;

                MessageBox.Show(error, "Error");
                return false;

                // Any other code is shown by number after the caller's prefix.
                default: // Unknown error
                MessageBox.Show(error + " Errorcode: " + err);
                return false;
            }
        }

        public bool isWarning(uint errorValue)
        {

            // The two upper ranges join into 96 to 127, so 95 and 128 are not warnings. Every
            // other nonzero code counts as a real error.
            if (errorValue == 8 || errorValue == 14 || errorValue == 30 || errorValue == 31 ||
                 (errorValue >= 24 && errorValue <= 27) ||
                (errorValue >= 96 && errorValue <= 111) ||
                (errorValue >= 112 && errorValue <= 127))
            {
                return true;
            }
            return false;
        }

        public void setReRangeAndApplication()
        {
            
            // Clearing this flag drops any pending transfer function, damping or application edit,
            // and dampingValueApply then does nothing.
            UpperDeviceConfigChange = false;

        }

        /// <summary>
        /// Read and gathers information about the sensorlimits for a standard HART device
        /// </summary>
        public void getSensorLimit()
        {
            //Maximalt (innom grenser) får eit inputsignal

            StringBuilder str = new StringBuilder("", 256);
            // Command 14 response: unit code at byte 3, upper limit float at 4 to 7, lower limit
            // at 8 to 11, minimum span at 12 to 15.
            MyDll.SendLongCommand(14, cardNumber, 0); // CMD 14, readcard
            if (!handleError("Unable to send command. Sensor limits. ")) return;

            MyDll.WaitForResponse();
            if (!handleError("Unable to fetch variables. Sensor limits. ")) return;
            MyDll.GetUnitString(3, str);

            UpperSensorLimit.Text = MyDll.GetFloat(4) + " ";
            LowerSensorLimit.Text = MyDll.GetFloat(8) + " ";

            UpperSensorLimitLabel.Content = str;
            LowerSensorLimitLabel.Content = str;

            UpperSeonsorLimitText.Text = MyDll.GetFloat(4) + "";
            LowerSensonLimitText.Text = MyDll.GetFloat(8) + "";
            MinimumSpanText.Text = MyDll.GetFloat(12) + "";

            // Set after the texts, so fields filled from a device read are not left highlighted.
            UpperSeonsorLimitText.Background = Brushes.White;
            LowerSensonLimitText.Background = Brushes.White;
            MinimumSpanText.Background = Brushes.White;

            DeviceVarIndex.SelectedIndex = 0;
        }

        /// <summary>
        /// Read and gathers information about the sensorlimits for a HART7 device
        /// </summary>
        public void getSensorLimit_H7()
        {
            StringBuilder str = new StringBuilder("", 256);
            MyDll.SendLongCommand(14, cardNumber, 0); // CMD 14, readcard
            if (!handleError("Unable to send command. Sensor limits. ")) return;

            MyDll.WaitForResponse();
            if (!handleError("Unable to fetch variables. Sensor limits. ")) return;
            //Maximalt (innom grenser) får eit inputsignal
            primaryVarSensorLimitUnit = MyDll.GetInteger(3, 1);

            // Gets the unit text
            string unitText = this.getUnitTextFromSW02UnitList(this.primaryVariableClassH7, primaryVarSensorLimitUnit);

            // If there are no sensor limit unit strings on the device
            if (unitText == null)
            {
                // A null from the unit list means the unit byte at offset 3 has no entry there, so
                // the unit text from the device response is used instead.
                MyDll.GetUnitString(3, str);
                // Sets the unit of the transducers picture
                UpperSensorLimitLabel.Content = str;
                LowerSensorLimitLabel.Content = str;
                // No address for URV/LRV dedicated unit

            }
            else
            {
                UpperSensorLimitLabel.Content = unitText;
                LowerSensorLimitLabel.Content = unitText;

            }

            // Values may or may not have a decimal point here, shouldn't matter to the user weather this is a hexidecimal or not
            UpperSensorLimit.Text = MyDll.GetFloat(4) + " ";
            LowerSensorLimit.Text = MyDll.GetFloat(8) + " ";

            UpperSeonsorLimitText.Text = MyDll.GetFloat(4) + "";
            LowerSensonLimitText.Text = MyDll.GetFloat(8) + "";
            MinimumSpanText.Text = MyDll.GetFloat(12) + "";

            UpperSeonsorLimitText.Background = Brushes.White;
            LowerSensonLimitText.Background = Brushes.White;
            MinimumSpanText.Background = Brushes.White;

            DeviceVarIndex.SelectedIndex = 0;
        }

        /// <summary>
        /// Update Button element
        /// </summary>
        private void UpdateButton_Click(object sender, RoutedEventArgs e)
        {
            // Update the front page, such as if the instrument was changed

            Cursor = Cursors.Wait;
            updateFrontPage();
            Cursor = Cursors.Arrow;
        }

        public void updateFrontPage()
        {
            // Get information 
            // Seperation of logic is good practice

            /// 2 horisontal sections
            /// left
            getInfo();
            /// right
            if (universalCmdRevision == 5)
            {
                // Only revision 5 takes this path. Every other revision, including 6 and 7, uses
                // the H7 reads below.
                getVariablesAndCurrent();
                getUpperAndLower();
            }
            else
            {
                getVariablesClasses();
                getVariablesAndCurrent_H7();
                getUpperAndLower_H7();
            }
            ///bottom
            getPercentOfRange();
        }

        //
        // Test Loop
        //
        private void Test_Loop_Button_Click(object sender, RoutedEventArgs e)
        {
            testLoop();
        }

        /// <summary>
        /// Instance of the test loop command, sends command to the instrument to maintain a stable but testable output
        /// </summary>
        private void testLoop()
        {
            // Fixed current is refused unless the polling address is 0.
            if (pollingAddress != 0)
            {
                MessageBox.Show("Unable to set fix current mode while in multidrop mode(polling address unlike 0)");
                return;
            }
            float testCurrent;

            // UI buttons, stored in var
            if (LoopButton1.IsChecked == true)
            {
                testCurrent = 4.0f;
            }
            else if (LoopButton2.IsChecked == true)
            {
                testCurrent = 20.0f;
            }
            else if (LoopButton3.IsChecked == true)
            {
                try
                {
                    // Convert.ToSingle parses with the current culture, so the decimal separator
                    // follows the Windows regional settings. A string that does not parse throws
                    // and lands in the catch below.
                    testCurrent = Convert.ToSingle(LoopInput3.Text);
                    // Bounds are inclusive: 4 and 20 pass, while 3.99 and 20.01 are refused.
                    if (testCurrent > 20.0f || testCurrent < 4.0f)
                    {
                        MessageBox.Show("Test current must be between 4 and 20mA.", "Invalid number");
                        return;
                    }
                }
                catch
                {
                    MessageBox.Show("Not a number", "Invalid input");
                    return;
                }
            }
            else
            {
                MessageBox.Show("Please choose one option", "Warning");
                return;
            }

            Hart_Command_Handler.setCommandNumber(40);
            Hart_Command_Handler.setFloat(0, testCurrent);
            // A failed send ends here, without the dialog or the exit command.
            if (Hart_Command_Handler.sendCommand(4, "Unable to set fixed current mode: ", true) == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            // This modal box holds the device at the fixed current until OK is pressed. Only then
            // is the exit command sent.
            MessageBox.Show("Instrument should now keep a steady current of " + testCurrent + "mA. Press OK to end", "Loop Test");

            // A level of 0 is sent to leave fixed current mode.
            Hart_Command_Handler.setFloat(0, 0);
            Hart_Command_Handler.sendCommand(4, "Unable to return from fixed current mode: ", true);
        }

        //
        // Trim DAC
        //
        private void TrimDACButton_Click(object sender, RoutedEventArgs e)
        {
            if (pollingAddress != 0)
            {
                MessageBox.Show("Can't trim DAC while in multidrop mode(polling address unlike 0)");
                return;
            }

            TrimDacWindow trimDacWindow = new TrimDacWindow();
            // Show is modeless, so this handler returns at once and the main window stays usable
            // during the trim.
            trimDacWindow.Show();
        }

        /// <summary>
        /// Sets the window information of the dac trimmer window
        /// </summary>
        public void setTrimInfo()
        {
            TrimDacTextbox.Text = "Please connect a reference ampermeter in series with the loop. "
                + "\nWhen calibrating, the instrument will put out a fixed "
                + "\nDC-current on the loop."
                + "\nSW02 asks for the measured reference current."
                + "\nThe instrument is supposed to correct it's DAC value accordingly."
                + "\nThe process is continued until the measured value corresponds with the instrument's intended output.";
            TrimDacTextbox.Focusable = false;
            TrimDacMaxRange.Text = "20.0 mA";
            TrimDacMaxRange.Focusable = false;
            TrimDacMinRange.Text = "4.0 mA";
            TrimDacMinRange.Focusable = false;
        }

        /// <summary>
        /// Gets unique information about the device, when refreshing the front page.
        /// </summary>
        public void getDeviceInfo()
        {

		    MyDll.SendLongCommand(0, cardNumber, 0); // CMD 0, readcard
		    MyDll.WaitForResponse();
		    // Checked directly instead of through handleError, so a failed read shows no dialog
		    // and the fields fall back to "???".
		    if(MyDll.GetErrorCode() == 0) {
			    // Above revision 6, manufacturer ID and device type are 2-byte values at offsets
			    // 17 and 1, printed as 4 hex digits. Older revisions use single bytes at offsets 1
			    // and 2, printed as 2 digits.
			    if(MyDll.GetInteger(4, 1) > 6) {
                    DeviceInfoManufacturdID.Text = MyDll.GetInteger(17, 2).ToString("X4");
                    DeviceInfoMfrsdevicetype.Text = MyDll.GetInteger(1, 2).ToString("X4");
                    manufactorID = MyDll.GetInteger(17, 2);
                    MfrDeviceType = MyDll.GetInteger(1, 2);
                } else {
				    DeviceInfoManufacturdID.Text = MyDll.GetInteger(1, 1).ToString("X2");
				    DeviceInfoMfrsdevicetype.Text = MyDll.GetInteger(2, 1).ToString("X2");
                    manufactorID = MyDll.GetInteger(1, 1);
                    MfrDeviceType = MyDll.GetInteger(2, 1);
                }
                maxNumberOfDeviceVariables = MyDll.GetInteger(13, 1);
                deviceID = MyDll.GetInteger(9, 3);
			    // The device ID is 3 bytes at offset 9. X6 pads it to six hex digits, so 0x00A1B2
			    // shows as 00A1B2.
			    DeviceInfoDeviceIdCode.Text = MyDll.GetInteger(9, 3).ToString("X6");
			    DeviceInfoUniversalcmdrevision.Text = "" + MyDll.GetInteger(4, 1);
                universalCmdRevision = MyDll.GetInteger(4, 1);
			    GlobalVar.HARTuniversalCmdRevision =universalCmdRevision;
			    DeviceInfoTransmitterspec.Text = "" + MyDll.GetInteger(5, 1) ;
                softwareRevision = MyDll.GetInteger(6, 1);
			    DeviceInfoSoftwareRevision.Text = "" + MyDll.GetInteger(6, 1);
			    // Byte 7 packs the hardware revision in bits 3 and up and the physical signal code
			    // in bits 0 to 2. For 42 (binary 101010): 42 & 4088 = 40, and 40 / 8 = 5; 42 & 7 =
			    // 2, which is shown as RS-485.
			    DeviceInfoHardwareRevision.Text = "" + ((MyDll.GetInteger(7, 1) & 4088) / 8);
			    PhysicalSignal.Text = physicalSignalList(MyDll.GetInteger(7, 1) & 7);
			    DeviceInfoNumerOfRequest.Text = "" + MyDll.GetInteger(3, 1);
				numberofrequestpreamlesChanged = false;

                // HART7 compatibilty - doesn't require a fatal error, we can still show the value
                if (MyDll.GetInteger(4, 1) > 5)
                {
                    // Response preambles are read only above revision 5. At revision 5 the field
                    // is hidden, and DeviceInfoApply checks the same revision before writing it.
                    DeviceInfoNumberOfResponse.Text = MyDll.GetInteger(12, 1) + "";
                    // Assigning Text raises TextChanged, and that handler turns the field yellow
                    // and sets the changed flag. The white background and the flag reset must
                    // therefore come after the assignment.
                    DeviceInfoNumberOfResponse.Background = Brushes.White;
				    numberofresponsepreamlesChanged = false;
                }
                else
                {
                    DeviceInfoNumberOfResponse.Focusable = false;
                    DeviceInfoNumberOfResponse.Visibility = Visibility.Hidden;
                    NumberOfResponsLabel.Content = "";
                    DeviceInfoNumberOfResponse.Text = "Not available";
                    // The hidden branch assigns Text too, so the transparent background and the
                    // cleared flag have to follow it.
                    DeviceInfoNumberOfResponse.Background = Brushes.Transparent;
                    numberofresponsepreamlesChanged = false;
                }
		    }

		    else {
			    DeviceInfoManufacturdID.Text = "???";
			    DeviceInfoMfrsdevicetype.Text = "???";
			    DeviceInfoDeviceIdCode.Text = "???";
			    DeviceInfoUniversalcmdrevision.Text = "???";
			    DeviceInfoTransmitterspec.Text = "???";
			    DeviceInfoSoftwareRevision.Text = "???";
			    DeviceInfoHardwareRevision.Text = "???";
			    DeviceInfoNumerOfRequest.Text = "???";
				numberofresponsepreamlesChanged = false;
				numberofrequestpreamlesChanged = false;
		    }

            deviceType();
		    if(cardType == CardType.T910_CTRL || cardType == CardType.T910 || cardType == CardType.T910_WC)
                DeviceInfoTransducerSerial.Text = deviceID + "";
		    MyDll.SendLongCommand(14, cardNumber, 0); // CMD 14, readcard
		    MyDll.WaitForResponse();
		    if(MyDll.GetErrorCode() == 0) {
			    if(cardType == CardType.T910_CTRL || cardType == CardType.T910 || cardType == CardType.T910_WC)
				    DeviceInfoTransducerSerial.Text = deviceID+"";
			    else {
				    // Bytes 0 to 2 of the same command 14 response that holds the sensor limits at
				    // offsets 3 to 15.
				    DeviceInfoTransducerSerial.Text = "" + MyDll.GetInteger(0,3);
			    }
		    }
		    else {
			    DeviceInfoTransducerSerial.Text = "???";
		    }
		    DeviceInfoPollingAddress.Text = "" + MyDll.GetPollingAddress(cardNumber);
		    DeviceInfoPollingAddress.Background = Brushes.White;
		    // Cleared after the text is set, because the TextChanged handler sets it to true.
		    pollingChanged = false;
		    // testLoop and TrimDACButton_Click check this cached value before allowing fixed
		    // current or a DAC trim.
		    pollingAddress = MyDll.GetPollingAddress(cardNumber);

        }

        /// <summary>
        /// Converts the physical signal list to a string
        /// </summary>
        public string physicalSignalList(uint id)
        {
                switch(id)
                {
                        case 0: return "Bell 202 Current";
                        case 1: return "Bell 202 Voltage";
                        case 2: return "RS-485";
                        case 3: return "RS-232";
                        case 4: return "Wireless";
                case 6: return "Special";
                // The id comes from a 3-bit mask, so only 5 and 7 reach this default.
                default: return "Invalid Code";
                }
        }
        
        /// <summary>
        /// Gathers info about the instrument device and the HART application.
        /// </summary>
        public void applicationInfo()
        {
        }


        /// <summary>
        /// This class contains an instance of the application cofing function "applyDeviceApplicationConfig()"
        /// as well as fetching descriptors for the device application fetching from the instruement
        /// 
        /// Applies the new configuration (Device configuration)
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Empty object, no params required</param>
        private void DeviceConfig_Apply(object sender, RoutedEventArgs e)
        {
            //Checks if the user has changed the values before sending commands to the unit
            Cursor = Cursors.Wait;
            deviceCongifDesriptorApply();
            dampingValueApply();
            DeviceConfigTransferFunction.BorderBrush = Brushes.Gray;

            // H7 : Long tag
            if (cardType == CardType.T910_CTRL || cardType == CardType.T910 || cardType == CardType.T910_WC)
            {
                writeLongTag();
            }

            updateStatus();
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// This function is integrated into the main process (3-stage)
        /// </summary>
        private void deviceCongifDesriptorApply()
        {

            if (DeviceConfigChange)
            {
                //Send interface variables to the instrument via the kernel
                //Tag
                StringBuilder str2 = new StringBuilder(DeviceConfigTag.Text, 256);
                // Command 18 request layout: tag in bytes 0 to 5, descriptor in 6 to 17, then day,
                // month and year in 18 to 20, which gives the 21 bytes sent below.
                MyDll.SetString(0, 6, str2);

                //Descriptor
                StringBuilder str3 = new StringBuilder(DeviceConfigDescriptor.Text, 256);
                MyDll.SetString(6, 12, str3);

                //Date: interprert the days, months and years vs the instrument data reference

                try
                {
                    // Get the interface values, Year transformed to instrument base, since the sofware base is different than
                    MyDll.SetInteger(18, 1, Convert.ToUInt32(DeviceConfigDay.Text));
                    MyDll.SetInteger(19, 1, Convert.ToUInt32(DeviceConfigMonth.Text));
                    // The year byte holds the year minus 1900, so 2024 is sent as 124.
                    MyDll.SetInteger(20, 1, Convert.ToUInt32(DeviceConfigYear.Text) - 1900);

                    // Write and send func.
                    MyDll.SendLongCommand(18, cardNumber, 21);
                    // Any early return leaves DeviceConfigChange true and the fields yellow, so
                    // the next Apply sends all three commands again.
                    if (!handleError("Unable to send command. Device Descriptor Config. ")) return;

                    // Wait and send func.
                    MyDll.WaitForResponse();
                    if (!handleError("Unable to fetch variables. Device Descriptor Config.  ")) return;
                }
                catch
                {
                    MessageBox.Show("Invalid Input");
                    return;
                }

                //Message
                StringBuilder str = new StringBuilder(DeviceConfigMessage.Text, 256);
                // The message is 24 bytes from offset 0 and is sent with command 17 once command
                // 18 has completed.
                MyDll.SetString(0, 24, str);
                MyDll.SendLongCommand(17, cardNumber, 24);
                if (!handleError("Unable to send command. Device Descriptor Config. ")) return;
                MyDll.WaitForResponse();
                if (!handleError("Unable to fetch variables. Device Descriptor Config.  ")) return;

                //Final assembly number
                try
                {
                    // Verifies if the number is within it's range, 24 bits instead of 32
                    if (Convert.ToInt32(DeviceConfigFinalAssembly.Text) <= 16777215)
                    {
                        // Reached only for values up to 16777215 (2^24 − 1), the largest value
                        // that fits the 3 bytes sent with command 19. A negative entry passes the
                        // check but throws here in Convert.ToUInt32 and reaches the catch. Entries
                        // beyond Int32 range already throw in the check.
                        MyDll.SetInteger(0, 3, Convert.ToUInt32(DeviceConfigFinalAssembly.Text));
                        MyDll.SendLongCommand(19, cardNumber, 3);
                        if (!handleError("Unable to send command. Device Descriptor Config. ")) return;
                        MyDll.WaitForResponse();
                        if (!handleError("Unable to fetch variables. Device Descriptor Config.  "))
                        {
                            Cursor = Cursors.Arrow;
                            return;
                        }
                    }
                    else // Key loop logic fail
                    {
                        MessageBox.Show("Assembly Number Too High");
                        return;
                    }
                }

                catch
                //Warn user
                {
                    MessageBox.Show("Invalid Input: Assembly Number");
                    return;
                }
                //Reset the system key-loop logic
                DeviceConfigChange = false;
                // Reached only after commands 18, 17 and 19 have all succeeded, so the flag and
                // the highlights are cleared together.
                DeviceConfigTag.Background = Brushes.White;
                DeviceConfigDescriptor.Background = Brushes.White;
                DeviceConfigDay.Background = Brushes.White;
                DeviceConfigMonth.Background = Brushes.White;
                DeviceConfigYear.Background = Brushes.White;
                DeviceConfigMessage.Background = Brushes.White;
                DeviceConfigFinalAssembly.Background = Brushes.White;

                //Update the interface field on success
                getDeviceConfigInfo();
            }
        }

        /// <summary>
        /// This function is integrated into the main process (3-stage)
        /// </summary>
        private void dampingValueApply()
        {

            // Only the transfer function, damping and application controls set this flag, and only
            // while readValues is false, so values filled in from the device do not trigger a
            // write.
            if (UpperDeviceConfigChange)
            {
                // -1 means no item is selected.
                if (DeviceConfigTransferFunction.SelectedIndex == -1) // Device configuration
                {
                    MessageBox.Show("Please select Transfer Function");
                    return;
                }

                // The selected index is sent as the transfer function code, so the combo box items
                // must stay in the device's code order.
                MyDll.SetInteger(0, 1, Convert.ToUInt32(DeviceConfigTransferFunction.SelectedIndex)); // Device configuration
                MyDll.SendLongCommand(47, cardNumber, 1);
                if (!handleError("Unable to send command: Transfer function. "))
                {
                    Cursor = Cursors.Arrow;
                    // Re-reading from the device puts the box back to the value the device holds.
                    getTransferFunction();
                    return;
                }

                MyDll.WaitForResponse();
                if (!handleError("Unable to fetch variables: Transfer funcion. "))
                {
                    Cursor = Cursors.Arrow;
                    getTransferFunction();
                    return;
                }

                try
                {
                    MyDll.SetFloat(0, Convert.ToSingle(DeviceConfigDampingValue.Text));
                    MyDll.SendLongCommand(34, cardNumber, 4);
                    if (!handleError("Unable to write Damping value: "))
                    {
                        getTransferFunction();
                        return;
                    }

                    MyDll.WaitForResponse();
                    if (!handleError("Unable to write Damping value: "))
                    {
                        getTransferFunction();
                        return;
                    }
                }
                catch
                {
                    // The catch falls through, so the flag below is still cleared after the
                    // transfer function has been written.
                    MessageBox.Show("Invalid Damping Value");
                }
                // Reached after a successful write or after an unparseable damping value. The
                // early returns above keep the flag set.
                UpperDeviceConfigChange = false;
            }
        }


        /// <summary>
        /// Checks if the UPPER RANGE interface text is cheanged by the key-hook and changes the color of it if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void UpperRangeValueText_TextChanged(object sender, TextChangedEventArgs e)
        {
            upperRangeChanged = true;
            // The flag is set even when the text is emptied. An empty field only changes the
            // colour back to white.
            if (!UpperRangeValueText.Text.Equals(""))
            {
                UpperRangeValueText.Background = Brushes.Yellow;
            }
            else
            {
                UpperRangeValueText.Background = Brushes.White;
            }
        }

        /// <summary>
        /// Checks if the LOWER RANGE interface text is cheanged by the key-hook and changes the color of it if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void LowerRangeValueText_TextChanged(object sender, TextChangedEventArgs e)
        {
            lowerRangeChanged = true;
            if (!LowerRangeValueText.Text.Equals(""))
            {
                LowerRangeValueText.Background = Brushes.Yellow;
            }
            else
            {
                LowerRangeValueText.Background = Brushes.White;
            }
        }

        //H7
        /// <summary>
        /// Checks if the TAG interface text is cheanged by the key-hook and changes the color of it if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void DeviceConfigTag_TextChanged(object sender, TextChangedEventArgs e)
        {
            DeviceConfigChange = true;
            // Both branches set yellow, so an emptied field stays highlighted as changed.
            if (!DeviceConfigTag.Text.Equals(""))
            {
                DeviceConfigTag.Background = Brushes.Yellow;
            }
            else
            {
                DeviceConfigTag.Background = Brushes.Yellow;
            }
        }

        /// <summary>
        /// Checks if the Year|DATE interface text is cheanged by the key-hook and changes the color of it if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void DeviceConfigYear_TextChanged(object sender, TextChangedEventArgs e)
        {
            DeviceConfigChange = true;
            if (!DeviceConfigYear.Text.Equals(""))
            {
                DeviceConfigYear.Background = Brushes.Yellow;
            }
            else
            {
                DeviceConfigYear.Background = Brushes.Yellow;
            }
        }

        /// <summary>
        /// Checks if the Month|DATE interface text is cheanged by the key-hook and changes the color of it if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void DeviceConfigMonth_TextChanged(object sender, TextChangedEventArgs e)
        {
            DeviceConfigChange = true;
            if (!DeviceConfigMonth.Text.Equals(""))
            {
                DeviceConfigMonth.Background = Brushes.Yellow;
            }
            else
            {
                DeviceConfigMonth.Background = Brushes.Yellow;
            }
        }

        /// <summary>
        /// Checks if the Day|DATE interface text is cheanged by the key-hook and changes the color of it if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void DeviceConfigDay_TextChanged(object sender, TextChangedEventArgs e)
        {
            DeviceConfigChange = true;
            if (!DeviceConfigDay.Text.Equals(""))
            {
                DeviceConfigDay.Background = Brushes.Yellow;
            }
            else
            {
                DeviceConfigDay.Background = Brushes.Yellow;
            }
        }

        /// <summary>
        /// Checks if the Descriptor interface text is cheanged by the key-hook and changes the color of it if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void DeviceConfigDescriptor_TextChanged(object sender, TextChangedEventArgs e)
        {
            DeviceConfigChange = true;
            if (!DeviceConfigDescriptor.Text.Equals(""))
            {
                DeviceConfigDescriptor.Background = Brushes.Yellow;
            }
            else
            {
                DeviceConfigDescriptor.Background = Brushes.Yellow;
            }
        }

        /// <summary>
        /// Checks if the Long Message interface text is cheanged by the key-hook and changes the color of it if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void DeviceConfigMessage_TextChanged(object sender, TextChangedEventArgs e)
        {
            DeviceConfigChange = true;
            if (!DeviceConfigMessage.Text.Equals(""))
            {
                DeviceConfigMessage.Background = Brushes.Yellow;
            }
            else
            {
                DeviceConfigMessage.Background = Brushes.Yellow;
            }
        }

        /// <summary>
        /// Checks if the Assembly Number interface text is cheanged by the key-hook and changes the color of it if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void DeviceConfigFinalAssembly_TextChanged(object sender, TextChangedEventArgs e)
        {
            DeviceConfigChange = true;
            if (!DeviceConfigFinalAssembly.Text.Equals(""))
            {
                DeviceConfigFinalAssembly.Background = Brushes.Yellow;
            }
            else
            {
                DeviceConfigFinalAssembly.Background = Brushes.Yellow;
            }
        }

        /// <summary>
        /// Checks if the Transfer Function box is changed and changes the border if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void DeviceConfigTransferFunction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // readValues is true while fields are filled from the device, so only user edits mark
            // this section as changed.
            if (!readValues)
            {
                UpperDeviceConfigChange = true;
                DeviceConfigTransferFunction.BorderBrush = Brushes.Yellow;
            }
        }

        /// <summary>
        /// Checks if the Damping Value interface text is cheanged by the key-hook and changes the color of it if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void DeviceConfigDampingValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
            {
                UpperDeviceConfigChange = true;
                DeviceConfigDampingValue.Background = Brushes.Yellow;
            }
        }

        /// <summary>
        /// Checks if the Application Box interface list selection is changed by the key-hook and changes the color of it if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void ApplicationComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues) // Device config
            {
                UpperDeviceConfigChange = true;
            }
        }

        /// <summary>
        /// Instance of the Apply Button, beginning the instance with the phrase "private void DeviceInfoApply(object sender, RoutedEventArgs e)"
        /// and ending it with private void DeviceConfigMessage_TextChanged(object sender, TextChangedEventArgs e) {...}
        /// These instances are of the applying function, and the field checking function.
        /// 
        /// Applies new device information
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Empty object, no params required</param>
        private void DeviceInfoApply(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            // The polling address is written on every Apply, whether or not pollingChanged is set.
            setPollingValue();
            // This matches the revision check in getDeviceInfo that hides the field on revision 5
            // devices.
            if (universalCmdRevision > 5) {
                setNumberOfResponsePreambles();
            }
            updateStatus();
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Data pre-handling before applying the polling address information, returns an error message when an operations unable to perform
        /// </summary>
        private void setPollingValue() {
            try {
                MyDll.SetInteger(0, 1, Convert.ToUInt32(DeviceInfoPollingAddress.Text));
                MyDll.SendLongCommand(6, cardNumber, 1);
                if (!handleError("Unable to write new value: ")) return;
                MyDll.WaitForResponse();
                if (!handleError("")) return;
                DeviceInfoPollingAddress.Text = "" + MyDll.GetInteger(0, 1);
                // The address read back from the response goes to the kernel and is cached below,
                // so later commands and the multidrop checks use the new value.
                MyDll.SetPollingAddress(cardNumber, MyDll.GetInteger(0, 1));

                DeviceInfoPollingAddress.Background = Brushes.White;
                pollingChanged = false;
                pollingAddress = MyDll.GetInteger(0, 1);
            }
            catch {
                MessageBox.Show("Invalid polling input");
            }
        }

        /// <summary>
        /// Data pre-handling before applying the number of response preambles information, returns an error message when an operations unable to perform
        /// </summary>
        private void setNumberOfResponsePreambles() {
            try {
                MyDll.SetInteger(0, 1, Convert.ToUInt32(DeviceInfoNumberOfResponse.Text));
                MyDll.SendLongCommand(59, cardNumber, 1);
                if (!handleError("Unable to write new value: ")) return;
                MyDll.WaitForResponse();
                if (!handleError("")) return;
                DeviceInfoNumberOfResponse.Text = "" + MyDll.GetInteger(0, 1);
                DeviceInfoNumberOfResponse.Background = Brushes.White;
            }
            catch {
                MessageBox.Show("Invalid input: Number of response preambles");
            }
        }

        /// <summary>
        /// Checks if the POLLING ADDRESS interface text is cheanged by the key-hook and changes the color of it if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void DeviceInfoPollingAddress_TextChanged(object sender, TextChangedEventArgs e) {
            pollingChanged = true;
            DeviceInfoPollingAddress.Background = Brushes.Yellow;
        }

        /// <summary>
        /// Checks if the # OF RESPONSE preambles interface text is cheanged by the key-hook and changes the color of it if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void DeviceInfoNumberOfResponse_TextChanged(object sender, TextChangedEventArgs e) {
            numberofresponsepreamlesChanged = true;
            DeviceInfoNumberOfResponse.Background = Brushes.Yellow;
        }

        //
        // Modbus Config
        //

        /// <summary>
        /// This instance returns the Modbus configuration information for the connected instrument
        /// </summary>
        public void getModbusConfigInfo()
        {

            // 200: Read Modbus Device Address
            MyDll.SendLongCommand(200, cardNumber, 1);
            // A failed step returns before the next command, so the later fields keep their
            // previous text.
            if (!handleError("")) return;
            MyDll.WaitForResponse();
            if (!handleError("")) return; // Display error if command aborted
            ModbusAddres.Text = "" + MyDll.GetInteger(0, 1); // Display the data
            ModbusAddres.Background = Brushes.White; // Reset colors

            // 211: Modbus Device Response Timeout
            MyDll.SendLongCommand(211, cardNumber, 1);
            if (!handleError("")) return;
            MyDll.WaitForResponse();
            if (!handleError("")) return; // Display error if command aborted
            ModbusDeviceResponse.Text = "" + MyDll.GetInteger(0, 2); // Display the data
            ModbusDeviceResponse.Background = Brushes.White; // Reset colors

        }

        /// <summary>
        /// Applies new Modbus configuration information
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Empty object, no params required</param>
        private void ModbusApply_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            t210Class.modbusApply();
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Checks if the Modbus Device Resoponse Timeout interface text is cheanged by the key-hook and changes the color of it if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void ModbusDeviceResponse_TextChanged(object sender, TextChangedEventArgs e)
        {
            ModbusDeviceResponse.Background = Brushes.Yellow;
        }

        /// <summary>
        /// Checks if the Modbus Device Address interface text is cheanged by the key-hook and changes the color of it if it is
        /// </summary>
        /// <param name="sender">Client application</param>
        /// <param name="e">Object type to be sent in the event</param>
        private void ModbusAddres_TextChanged(object sender, TextChangedEventArgs e)
        {
            ModbusAddres.Background = Brushes.Yellow;
        }

        /// <summary>
        /// Sets the status message from the instruments
        /// </summary>
        public void setStatus()
        {
            // Get the device status
            MyDll.SendLongCommand(144, cardNumber, 0);
            if (!handleError("")) return;
            MyDll.WaitForResponse();
            if (!handleError("")) return; // Fail
            // The status is a 2-byte value at offset 0.
            uint status = MyDll.GetInteger(0, 2);
            // 65535 is all ones in the 2-byte field and is shown as blank.
            if (status == 65535) // Instrument not supporting part of response, ignore
            {
                StatusRegister.Text = "";
            }
            else
            {
                StatusRegister.Text = "" + status;
            }
            StatusRegister.Background = Brushes.White;
            // Aquire the end-user SW2 status information
            MyDll.SendLongCommand(215, cardNumber, 0);
            if (!handleError("")) return;
            MyDll.WaitForResponse();
            if (!handleError("")) return; // Fail
            uint SWResponse = MyDll.GetInteger(0, 1);
            // 3 selects the first status button and 4 the second. Any other value also selects the
            // first.
            if (SWResponse == 3)
            {
                StatusButton1.IsChecked = true;
            }
            else if (SWResponse == 4)
            {
                StatusButton2.IsChecked = true;
            }
            else // Unknown status, default to pass
            {
                StatusButton1.IsChecked = true;
            }
        }
    }
}

/*
 * Handles the window's editing marks, its two live-update modes, the additional status mask
 * editor, the buttons that forward to t810Class, and device reset. Edits are marked yellow unless
 * readValues or readMaskValues is set, and a read or write of the status mask clears the mark
 * again. Burst and continuous update share the burstUpdate and continousUpdate flags, stopwatch,
 * lastUpdateMilliSeconds, viewModel and one CompositionTarget.Rendering handler that works at most
 * once per 600 ms and picks its branch from those flags. Starting a mode subscribes the handler
 * and disables the configuration tabs. Stopping it unsubscribes the handler and re-enables tabs by
 * card type. A reset begins in resetDevice and is finished by onResetWindowClose, which restarts
 * what resetDevice stopped.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using BrivaNia.ViewModel;
using OxyPlot;

namespace BrivaNia
{
    public partial class MainWindow2 : Window
    {



        /// <summary>
        /// Text fields are marked with a yellow background and lists and buttons with a yellow
        /// border, and no mark is made while readValues is set.
        /// </summary>
        private void MinimumSpanText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
                MinimumSpanText.Background = Brushes.Yellow;
        }


        /// <summary>
        /// All four variable-code lists set the same transmitterVariableCodesChanged flag, so it
        /// records that some code changed but not which one.
        /// </summary>
        private void PrimaryVariableCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
            {
                DynamicVariablePrimaryVariableCode.BorderBrush = Brushes.Yellow;
                transmitterVariableCodesChanged = true;
            }

        }

        private void SecondaryVariableCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
            {
                DynamicVariablesSecondaryVariableCode.BorderBrush = Brushes.Yellow;
                transmitterVariableCodesChanged = true;
            }
        }

        private void ThirdVariableCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
            {
                DynamicVariablesThirdVariableCode.BorderBrush = Brushes.Yellow;
                transmitterVariableCodesChanged = true;
            }
        }

        private void ForthVariabelCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
            {
                DynamicVariablesFourthVariableCode.BorderBrush = Brushes.Yellow;
                transmitterVariableCodesChanged = true;
            }

        }


        /// <summary>
        /// The CRC order buttons form a pair: the checked one turns yellow and the other goes back
        /// to gray, so at most one of them is highlighted.
        /// </summary>
        private void CrcLowHigh_Checked(object sender, RoutedEventArgs e)
        {
            if (!readValues)
            {
                CrcLowHigh.BorderBrush = Brushes.Yellow;
                CrcHighLow.BorderBrush = Brushes.Gray;

            }
        }

        private void CrcHighLow_Checked(object sender, RoutedEventArgs e)
        {
            if (!readValues)
            {
                CrcLowHigh.BorderBrush = Brushes.Gray;
                CrcHighLow.BorderBrush = Brushes.Yellow;

            }
        }

        /// <summary>
        /// The Modbus serial settings only get a yellow border here and set no change flag.
        /// </summary>
        private void modbusBaudrat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
                modbusBaudrat.BorderBrush = Brushes.Yellow;


        }

        private void modbusInterface_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
                modbusInterface.BorderBrush = Brushes.Yellow;

        }

        private void modbusParity_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
                modbusParity.BorderBrush = Brushes.Yellow;
        }

        private void modbusDataBits_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
                modbusDataBits.BorderBrush = Brushes.Yellow;
        }

        private void modbusStopBits_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
                modbusStopBits.BorderBrush = Brushes.Yellow;
        }


        private void ModbusUpperRangeRegister_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Also held off while fillingRangeRegisters is set, which covers filling these two register
            // fields.
            if (!readValues && !fillingRangeRegisters)
                ModbusUpperRangeRegister.Background = Brushes.Yellow;
        }

        private void ModbusLowerRangeRegister_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readValues && !fillingRangeRegisters)
                ModbusLowerRangeRegister.Background = Brushes.Yellow;
        }

        /// <summary>
        /// Toggles burst mode. A start needs two successful device writes, command 108 and then
        /// command 109. A stop writes burst mode off and restores the tabs.
        /// </summary>
        private void BurstUpdate_Click(object sender, RoutedEventArgs e)
        {

            if (!burstUpdate)
            {
                // continousUpdate is cleared before either command is sent, so it stays cleared
                // even when the device rejects the start.
                continousUpdate = false;
                // Command 108 carries one data byte, since SendLongCommand gets length 1. That
                // byte is set to 2 at offset 0.
                MyDll.SetInteger(0, 1, 2);
                MyDll.SendLongCommand(108, cardNumber, 1);          //Command 108 - Write BurstCommandNumber
                MyDll.WaitForResponse();
                // If command 108 fails, only the instrument error is shown. Burst processing is
                // never turned on and burstUpdate stays false.
                if (MyDll.GetErrorCode() == 0) // No Error
                {
                    // Burst processing is turned on before the burst-mode write and turned off
                    // again in the else branch if that write fails. After a failed start it is
                    // therefore left off.
                    MyDll.ProcessBurstMessages(1);                  //Activates burst message processing
                    // The same one-byte buffer is reused: offset 0 now holds 1 for command 109,
                    // the burst-mode write.
                    MyDll.SetInteger(0, 1, 1);                  //Burst Mode - On
                    MyDll.SendLongCommand(109, cardNumber, 1);          //Command 109 - Write Burst Mode
                    MyDll.WaitForResponse();
                    if (MyDll.GetErrorCode() == 0)              //No error
                    {
                        burstUpdate = true;
                        deviceType();
                        // The configuration tabs and the other update button stay disabled while
                        // burst mode runs. The stop branch re-enables them according to cardType
                        // and pvUnitClassIndex.
                        UpdateButton.IsEnabled = false;
                        VariablesAndStatus.IsEnabled = false;
                        RangeTab.IsEnabled = false;
                        LoopSettingsAndWireLessSetup.IsEnabled = false;
                        BurstConfigurationTab.IsEnabled = false;
                        DeviceConfig.IsEnabled = false;
                        DeviceInfo.IsEnabled = false;
                        KortTab.IsEnabled = false;
                        ContinuousUpdateButton.IsEnabled = false;

                        // The button's caption follows the mode, so the next click runs the stop
                        // branch because burstUpdate is now true.
                        BurstUpdateButton.Content = "Stop BurstUpdate";


                        // Each start builds a new view model. LoadData here pairs with UpdateModel
                        // in the burst branch of CompositionTargetRendering, while continuous mode
                        // uses LoadData2 and UpdateModel2.
                        viewModel = new MainWindowModel();
                        DataContext = viewModel;
                        viewModel.LoadData();


                        stopwatch.Start();
                        // A handler on CompositionTarget.Rendering runs once per rendered frame on
                        // the UI thread. The 600 ms check inside it limits how often the device
                        // values are actually refreshed.
                        CompositionTarget.Rendering += CompositionTargetRendering;
                    }
                    else
                    {
                        StringBuilder stringBuilder = new StringBuilder();
                        MyDll.GetInstrumentError(stringBuilder);
                        // Adding "" turns the StringBuilder filled by GetInstrumentError into the
                        // message text.
                        MessageBox.Show(stringBuilder + "");

                        MyDll.ProcessBurstMessages(0);

                    }


                }

                else
                {

                    StringBuilder stringBuilder = new StringBuilder();
                    MyDll.GetInstrumentError(stringBuilder);
                    MessageBox.Show(stringBuilder + "");

                }

            }


            else
            {
                burstUpdate = false;
                // The stop branch checks no error code. burstUpdate is cleared and the UI is
                // restored whatever the device answers to the burst-mode-off write.
                MyDll.SetInteger(0, 1, 0);                              //Burst Mode
                MyDll.SendLongCommand(109, cardNumber, 1);              //Command 109 - Write Burst Mode - Off
                MyDll.WaitForResponse();
                MyDll.ProcessBurstMessages(0);

                // Stop without Reset keeps ElapsedMilliseconds growing across sessions, so
                // lastUpdateMilliSeconds stays comparable when a mode is started again. The
                // handler is removed here and added again at the next start.
                stopwatch.Stop();
                CompositionTarget.Rendering -= CompositionTargetRendering;
                BurstUpdateButton.Content = "Burst Mode";
                // Loop settings come back only for card types 1, 2, 4, 5 and 6, and burst
                // configuration only when pvUnitClassIndex is 1.
                if (cardType == CardType.T910_CTRL || cardType == CardType.T210_CTRL || cardType == CardType.T210_WC || cardType == CardType.T910 || cardType == CardType.T910_WC) { LoopSettingsAndWireLessSetup.IsEnabled = true; }
                UpdateButton.IsEnabled = true;
                VariablesAndStatus.IsEnabled = true;
                RangeTab.IsEnabled = true;
                DeviceConfig.IsEnabled = true;
                if (pvUnitClassIndex == 1)
                {
                    BurstConfigurationTab.IsEnabled = true;
                }
                DeviceInfo.IsEnabled = true;
                KortTab.IsEnabled = true;
                ContinuousUpdateButton.IsEnabled = true;
                deviceType();
            }
        }


        /// <summary>
        /// Runs for every frame while a live mode is on. It does the real work only after more than
        /// 600 ms of stopwatch time have passed since the last update.
        /// </summary>
        void CompositionTargetRendering(object sender, EventArgs e)
        {

            // Example: if the last update finished at 1000 ms, frames up to 1600 ms are skipped
            // and the first frame at 1601 ms or later updates again.
            if (stopwatch.ElapsedMilliseconds > lastUpdateMilliSeconds + 600)
            {
                if (burstUpdate)
                {
                    // Burst mode sends no command. It reads the last burst message through
                    // GetBurstFloat at offsets 0 and 4 and refreshes the view model with
                    // UpdateModel.
                    viewModel.UpdateModel();

                    AnalogOutput.Text = MyDll.GetBurstFloat(0) + "";
                    PercentOfRange.Text = MyDll.GetBurstFloat(4) + "";
                }

                else if (continousUpdate)
                {
                    // Continuous mode sends command 2 with no data bytes on every update and waits
                    // for the reply in this handler.
                    MyDll.SendLongCommand(2, cardNumber, 0);  //Command 2 - Read Loop current and percent Range
                    MyDll.WaitForResponse();
                    if (MyDll.GetErrorCode() == 0) // No Error
                    {
                        // The reply is read at offset 4 for percent of range and offset 0 for the
                        // loop current. The " %" label is set again on every successful read.
                        PercentOfRange.Text = MyDll.GetFloat(4) + "";
                        PercentOfRangeLabel.Content = " %";
                        AnalogOutput.Text = MyDll.GetFloat(0) + "";

                        viewModel.UpdateModel2();
                        // universalCmdRevision 5 uses getVariablesAndCurrent. Any other revision
                        // reads the variable classes first and then uses the _H7 reader.
                        if (universalCmdRevision == 5) { getVariablesAndCurrent(); }
                        else
                        {
                            getVariablesClasses();
                            getVariablesAndCurrent_H7();
                        }
                    }
                    else
                    {
                        // On a failed command 2 both fields show "???" and the view model and
                        // variables are not updated for this tick.
                        PercentOfRange.Text = "???";
                        AnalogOutput.Text = "???";
                    }
                }





                // The plot refresh and the new timestamp run on every tick past 600 ms, even after
                // a failed read or with neither flag set. The timestamp is taken after the work,
                // so the gap is measured from the end of the last update.
                plot1.RefreshPlot(true);
                lastUpdateMilliSeconds = stopwatch.ElapsedMilliseconds;
            }



        }

        /// <summary>
        /// Toggles continuous update. A start sends no device command: polling is done by
        /// CompositionTargetRendering through command 2 each tick.
        /// </summary>
        private void ContinuousUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (!continousUpdate)
            {
                // Clearing burstUpdate makes the rendering handler take the continuous branch. The
                // burst button is disabled below, so burst mode cannot be started while this runs.
                burstUpdate = false;

                viewModel = new MainWindowModel();
                DataContext = viewModel;
                viewModel.LoadData2();
                stopwatch.Start();
                continousUpdate = true;
                // The handler is added after continousUpdate is set to true, so its first run
                // already takes the continuous branch.
                CompositionTarget.Rendering += CompositionTargetRendering;

                UpdateButton.IsEnabled = false;
                VariablesAndStatus.IsEnabled = false;
                RangeTab.IsEnabled = false;
                LoopSettingsAndWireLessSetup.IsEnabled = false;
                BurstConfigurationTab.IsEnabled = false;
                DeviceConfig.IsEnabled = false;
                DeviceInfo.IsEnabled = false;
                KortTab.IsEnabled = false;
                BurstUpdateButton.IsEnabled = false;
                // Unlike the burst start, this start also disables KortT810.
                KortT810.IsEnabled = false;
                ContinuousUpdateButton.Content = "Stop ContinuousUpdate";

            }
            else
            {
                continousUpdate = false;

                stopwatch.Stop();
                CompositionTarget.Rendering -= CompositionTargetRendering;
                // The caption goes back so that the next click runs the start branch again.
                ContinuousUpdateButton.Content = "ContinuousUpdate";
                UpdateButton.IsEnabled = true;
                VariablesAndStatus.IsEnabled = true;
                RangeTab.IsEnabled = true;
                // On this stop, the burst configuration tab comes back for the T910 card types.
                // The burst stop instead ties it to pvUnitClassIndex.
                if (cardType == CardType.T910_CTRL || cardType == CardType.T910 || cardType == CardType.T910_WC) { BurstConfigurationTab.IsEnabled = true; }
                if (cardType == CardType.T910_CTRL || cardType == CardType.T210_CTRL || cardType == CardType.T210_WC || cardType == CardType.T910 || cardType == CardType.T910_WC) { LoopSettingsAndWireLessSetup.IsEnabled = true; }
                DeviceConfig.IsEnabled = true;
                DeviceInfo.IsEnabled = true;
                // T910 card types get KortT810 back. Otherwise the T210 types get KortTab, and
                // only the card types tested on the next line get the burst button again.
                if (cardType == CardType.T910_CTRL || cardType == CardType.T910 || cardType == CardType.T910_WC)
                {
                    KortT810.IsEnabled = true;
                }
                else
                {
                    if (cardType == CardType.T210 || cardType == CardType.T210_CTRL || cardType == CardType.T210_WC) { KortTab.IsEnabled = true; }
                    if (cardType == CardType.T210 || cardType == 50) { BurstUpdateButton.IsEnabled = true; }
                }
            }

        }

        private void MoreStatusAvailableReset_Click(object sender, RoutedEventArgs e)
        {

        }


        /// <summary>
        /// readMaskValues is set around the read so that filling the mask boxes does not mark them
        /// yellow. updateStatus runs before the flag is cleared again.
        /// </summary>
        private void ReadAdditionalStatusMask_Click(object sender, RoutedEventArgs e)

        {
            this.Cursor = Cursors.Wait;
            readMaskValues = true;
            ReadAdditionalStatusMask();
            updateStatus();

            readMaskValues = false;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Reads the additional status mask with command 141 and shows each reply byte as hex in
        /// the box at the same position. Boxes beyond the reply length are emptied.
        /// </summary>
        public void ReadAdditionalStatusMask()

        { //Handles Confg Status Mask
            // The order of this array is the byte order of the mask: box i shows byte i of the
            // reply. The same order is used by both write methods.
            TextBox[] TextBoxUsed = { VariablesAndStatusMask0, VariablesAndStatusMask1,
                                      VariablesAndStatusMask2, VariablesAndStatusMask3,
                                      VariablesAndStatusMask4, VariablesAndStatusMask5,
                                      ExtendedStatusMask, StandardizedStatusMask,
                                      AnalogOutputsSaturatedMask0, AnalogOutputsSaturatedMask1,
                                      AnalogOutputsSaturatedMask2, AnalogOutputFixedMask0,
                                      AnalogOutputFixedMask1, AnalogOutputFixedMask2};

            // Command 141 is sent with no data bytes. handleError is checked after the send and
            // after the wait, and a false result leaves every box unchanged.
            MyDll.SendLongCommand(141, cardNumber, 0);
            if (!handleError("Reading Status Mask. "))
                return;
            MyDll.WaitForResponse();
            if (!handleError("Reading Status Mask. "))
                return;
            // MessageLength is the byte count of the reply and decides how many boxes are filled.
            uint MessageLength = MyDll.GetMessageLength();


            for (int i = 0; i < MessageLength; i++)
                TextBoxUsed[i].Text = MyDll.GetInteger(Convert.ToUInt32(i), 1).ToString("X");

            // Example: a 9-byte reply fills boxes 0 to 8, and this loop empties boxes 9 to 13.
            for (int i = 0; i < 14 - MessageLength; i++)
                TextBoxUsed[MessageLength + i].Text = "";

            for (int i = 0; i < 14; i++)
            {
                // Every background is set to white last. This also removes any yellow that the
                // TextChanged handlers set during the fill if readMaskValues was not set by the
                // caller.
                TextBoxUsed[i].Background = Brushes.White;
            }
        }


        private void WriteAdditionalStatusMask_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;


            // The button writes through the nine-byte variant, so boxes 9 to 13 are not sent by
            // this click.
            WriteAdditinalStatusMask_9bytes();
            updateStatus();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Builds the command 140 request from the 14 mask boxes, sends it and shows the bytes read
        /// back. The request is cut after the last non-empty box.
        /// </summary>
        public void WriteAdditinalStatusMask_14bytes()
        { //Handles Confg Status Mask
            TextBox[] TextBoxUsed = { VariablesAndStatusMask0, VariablesAndStatusMask1,
                                      VariablesAndStatusMask2, VariablesAndStatusMask3,
                                      VariablesAndStatusMask4, VariablesAndStatusMask5,
                                      ExtendedStatusMask, StandardizedStatusMask,
                                      AnalogOutputsSaturatedMask0, AnalogOutputsSaturatedMask1,
                                      AnalogOutputsSaturatedMask2, AnalogOutputFixedMask0,
                                      AnalogOutputFixedMask1, AnalogOutputFixedMask2};



            // SetMaskStarted turns true at the highest non-empty box, and MessageLength is fixed
            // at that box's index plus one.
            bool SetMaskStarted = false;
            uint MessageLength = 0;
            try
            {

                // The scan runs from the last box down so that trailing empty boxes are left out.
                // Example: "1F" in box 0, box 1 empty and "3" in box 2 gives MessageLength 3 and
                // bytes 1F, 00, 03.
                for (int i = 13; i >= 0; i--)
                {
                    if (TextBoxUsed[i].Text != "")
                    {
                        if (!SetMaskStarted) MessageLength = Convert.ToUInt32(i + 1);
                        SetMaskStarted = true;
                        // Text is parsed as hex without a "0x" prefix. A value above 0xFF, such as
                        // "100" (256), is rejected with a message.
                        if (uint.Parse(TextBoxUsed[i].Text, System.Globalization.NumberStyles.HexNumber) > 0xFF || uint.Parse(TextBoxUsed[i].Text, System.Globalization.NumberStyles.HexNumber) < 0)
                        {
                            MessageBox.Show("The value in each field must be between 0 and 0xFF");
                            return;
                        }
                        MyDll.SetInteger(Convert.ToUInt32(i), 1, uint.Parse(TextBoxUsed[i].Text, System.Globalization.NumberStyles.HexNumber));
                    }

                    else if (SetMaskStarted) MyDll.SetInteger(Convert.ToUInt32(i), 1, 0);


                }
            }
            catch
            {

                // Text that cannot be parsed as hex, or is too large for a uint, ends up here with
                // the same message. Bytes already placed with SetInteger stay in the buffer, but
                // no command is sent.
                MessageBox.Show("The value in each field must be between 0 and 0xFF");
                return;
            }

            if (MessageLength == 0)
            {
                // With every box empty, no command is sent and the boxes are left as they are.
                MessageBox.Show("Please fill out at least 1 textbox to write");
                return;
            }
            else
            {
                // Command 140 is sent with MessageLength data bytes. handleError is checked after
                // the send and after the wait, and returning early leaves the boxes as typed.
                MyDll.SendLongCommand(140, cardNumber, MessageLength);
                if (!handleError("Read Aditional Status Mask. "))
                    return;

                MyDll.WaitForResponse();
                if (!handleError("Read Aditional Status Mask. "))
                    return;
            }



            // All 14 boxes are refilled from the reply and turned white. readMaskValues is not set
            // here, so each refill marks a box yellow before the next line clears the mark.
            for (uint i = 0; i < 14; i++)
            {
                TextBoxUsed[i].Text = MyDll.GetInteger(i, 1).ToString("X");
                TextBoxUsed[i].Background = Brushes.White;
            }



        }

        /// <summary>
        /// Works like the 14-byte write but only covers boxes 0 to 8, so MessageLength is at most 9
        /// and only those nine boxes are read back.
        /// </summary>
        public void WriteAdditinalStatusMask_9bytes()
        { //Handles Confg Status Mask
            TextBox[] TextBoxUsed = { VariablesAndStatusMask0, VariablesAndStatusMask1,
                                      VariablesAndStatusMask2, VariablesAndStatusMask3,
                                      VariablesAndStatusMask4, VariablesAndStatusMask5,
                                      ExtendedStatusMask, StandardizedStatusMask,
                                      AnalogOutputsSaturatedMask0, AnalogOutputsSaturatedMask1,
                                      AnalogOutputsSaturatedMask2, AnalogOutputFixedMask0,
                                      AnalogOutputFixedMask1, AnalogOutputFixedMask2};



            bool SetMaskStarted = false;
            uint MessageLength = 0;
            try
            {

                // Example: values only in boxes 2 and 6 give MessageLength 7. Bytes 0, 1 and 3 to
                // 5 are sent as 0.
                for (int i = 8; i >= 0; i--)
                {
                    if (TextBoxUsed[i].Text != "")
                    {
                        if (!SetMaskStarted) MessageLength = Convert.ToUInt32(i + 1);
                        SetMaskStarted = true;
                        if (uint.Parse(TextBoxUsed[i].Text, System.Globalization.NumberStyles.HexNumber) > 0xFF || uint.Parse(TextBoxUsed[i].Text, System.Globalization.NumberStyles.HexNumber) < 0)
                        {
                            MessageBox.Show("The value in each field must be between 0 and 0xFF");
                            return;
                        }
                        MyDll.SetInteger(Convert.ToUInt32(i), 1, uint.Parse(TextBoxUsed[i].Text, System.Globalization.NumberStyles.HexNumber));
                    }

                    else if (SetMaskStarted) MyDll.SetInteger(Convert.ToUInt32(i), 1, 0);


                }
            }
            catch
            {

                MessageBox.Show("The value in each field must be between 0 and 0xFF");
                return;
            }

            // With boxes 0 to 8 all empty, nothing is sent, even if boxes 9 to 13 hold values.
            if (MessageLength == 0)
            {
                MessageBox.Show("Please fill out at least 1 textbox to write");
                return;
            }
            else
            {
                MyDll.SendLongCommand(140, cardNumber, MessageLength);
                if (!handleError("Read Aditional Status Mask. "))
                    return;

                MyDll.WaitForResponse();
                if (!handleError("Read Aditional Status Mask. "))
                    return;
            }



            // The read-back covers boxes 0 to 8 only, whatever the length of the reply.
            for (uint i = 0; i < 9; i++)
            {
                TextBoxUsed[i].Text = MyDll.GetInteger(i, 1).ToString("X");
                TextBoxUsed[i].Background = Brushes.White;
            }



        }


        /// <summary>
        /// The mask boxes are gated by readMaskValues rather than readValues, so only the mask read
        /// suppresses their yellow mark.
        /// </summary>
        private void VariablesAndStatusMask0_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readMaskValues)
                VariablesAndStatusMask0.Background = Brushes.Yellow;
        }

        private void VariablesAndStatusMask1_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readMaskValues)
                VariablesAndStatusMask1.Background = Brushes.Yellow;
        }

        private void VariablesAndStatusMask2_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readMaskValues)
                VariablesAndStatusMask2.Background = Brushes.Yellow;
        }

        private void VariablesAndStatusMask3_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readMaskValues)
                VariablesAndStatusMask3.Background = Brushes.Yellow;
        }

        private void VariablesAndStatusMask4_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readMaskValues)
                VariablesAndStatusMask4.Background = Brushes.Yellow;
        }

        private void VariablesAndStatusMask5_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readMaskValues)
                VariablesAndStatusMask5.Background = Brushes.Yellow;
        }

        private void ExtendedStatusMask_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readMaskValues)
                ExtendedStatusMask.Background = Brushes.Yellow;
        }

        private void StandardizedStatusMask_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readMaskValues)
                StandardizedStatusMask.Background = Brushes.Yellow;
        }

        private void AnalogOutputsSaturatedMask0_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readMaskValues)
                AnalogOutputsSaturatedMask0.Background = Brushes.Yellow;
        }

        private void AnalogOutputsSaturatedMask1_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readMaskValues)
                AnalogOutputsSaturatedMask1.Background = Brushes.Yellow;
        }

        private void AnalogOutputsSaturatedMask2_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readMaskValues)
                AnalogOutputsSaturatedMask2.Background = Brushes.Yellow;
        }

        private void AnalogOutputFixedMask0_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readMaskValues)
                AnalogOutputFixedMask0.Background = Brushes.Yellow;
        }

        private void AnalogOutputFixedMask1_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            if (!readMaskValues)
                AnalogOutputFixedMask1.Background = Brushes.Yellow;
        }

        private void AnalogOutputFixedMask2_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            if (!readMaskValues)
                AnalogOutputFixedMask2.Background = Brushes.Yellow;
        }

        /// <summary>
        /// Hides the whole status mask editor. Hidden keeps the controls' layout space in WPF, and
        /// the read and write buttons are disabled as well as hidden.
        /// </summary>
        private void dissableStatusMask()
        {
            VariablesAndStatusMask0.Visibility = Visibility.Hidden;
            VariablesAndStatusMask1.Visibility = Visibility.Hidden;
            VariablesAndStatusMask2.Visibility = Visibility.Hidden;
            VariablesAndStatusMask3.Visibility = Visibility.Hidden;
            VariablesAndStatusMask4.Visibility = Visibility.Hidden;
            VariablesAndStatusMask5.Visibility = Visibility.Hidden;
            ExtendedStatusMask.Visibility = Visibility.Hidden;
            StandardizedStatusMask.Visibility = Visibility.Hidden;
            AnalogOutputsSaturatedMask0.Visibility = Visibility.Hidden;
            AnalogOutputsSaturatedMask1.Visibility = Visibility.Hidden;
            AnalogOutputsSaturatedMask2.Visibility = Visibility.Hidden;
            AnalogOutputFixedMask0.Visibility = Visibility.Hidden;
            AnalogOutputFixedMask1.Visibility = Visibility.Hidden;
            AnalogOutputFixedMask2.Visibility = Visibility.Hidden;
            ReadAdditionalStatusMaskButton.IsEnabled = false;
            WriteAdditionalStatusMaskButton.IsEnabled = false;
            ReadAdditionalStatusMaskButton.Visibility = Visibility.Hidden;
            WriteAdditionalStatusMaskButton.Visibility = Visibility.Hidden;
            AdditionalStatusMaskHexLabel.Visibility = Visibility.Hidden;
            AdditionalStatusMaskLabel.Visibility = Visibility.Hidden;

            // There is one label for each of the 14 mask boxes, numbered from 0 to 13 in the array
            // order.
            MaskStatus0Label.Visibility = Visibility.Hidden;
            MaskStatus1Label.Visibility = Visibility.Hidden;
            MaskStatus2Label.Visibility = Visibility.Hidden;
            MaskStatus3Label.Visibility = Visibility.Hidden;
            MaskStatus4Label.Visibility = Visibility.Hidden;
            MaskStatus5Label.Visibility = Visibility.Hidden;
            MaskStatus6Label.Visibility = Visibility.Hidden;
            MaskStatus7Label.Visibility = Visibility.Hidden;
            MaskStatus8Label.Visibility = Visibility.Hidden;
            MaskStatus9Label.Visibility = Visibility.Hidden;
            MaskStatus10Label.Visibility = Visibility.Hidden;
            MaskStatus11Label.Visibility = Visibility.Hidden;
            MaskStatus12Label.Visibility = Visibility.Hidden;
            MaskStatus13Label.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The T810 handlers below show a wait cursor while they call into t810Class and then
        /// restore the arrow cursor.
        /// </summary>
        private void t810ModbusConfigRefresh_click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            t810Class.readModbusConfig();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// The Modbus settings are written in this order: UART setup, CRC order, instrument
        /// address, startup delay, response timeout and post-response delay. updateStatus runs once
        /// at the end.
        /// </summary>
        private void t810ModbusConfigApply_click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            t810Class.writeModbusUartSetup();
            t810Class.writeCrcOrder();
            t810Class.writeModbusIntstumentAddress();
            t810Class.writeModbusStartupDelay();
            t810Class.writeResponseTimeout();
            t810Class.writePostResponseDelay();
            updateStatus();
            this.Cursor = Cursors.Arrow;

        }

        private void t810ModbusIndex_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            t810Class.readModbusDeviceVariableSetup();
            this.Cursor = Cursors.Arrow;

        }

        /// <summary>
        /// Fills the classification for the chosen device-variable code and marks the list yellow
        /// on every selection change. There is no readValues check here.
        /// </summary>
        private void t810HartDevVarCodeList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            t810Class.fillDeviceVariableCodeClassification();
            t810ConfigHartDevVarCodeList.BorderBrush = Brushes.Yellow;
        }

        /// <summary>
        /// The setup is read back right after the write, so the fields show the values the device
        /// holds.
        /// </summary>
        private void WriteModbusDeviceVariableSetup_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            t810Class.writeModbusDeviceVariableSetup();
            t810Class.readModbusDeviceVariableSetup();
            updateStatus();
            this.Cursor = Cursors.Arrow;

        }

        private void t810DeviceVariablesRefresh_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            t810Class.readModbusDeviceVariableSetup();
            this.Cursor = Cursors.Arrow;
        }

        private void t810WriteModbusUpdatePeriod_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            t810Class.WriteUpdatePeriod();
            this.Cursor = Cursors.Arrow;
        }

        private void t810WriteModbusdVariableState_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            t810Class.WriteVariableState();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// While statusEditing is set, a selection change does not read the status variable setup,
        /// so the fields being edited are not overwritten.
        /// </summary>
        private void t810StatusVariableSetup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            if (!statusEditing)
            {
                t810Class.ReadStatusVariableSetup();
            }
            this.Cursor = Cursors.Arrow;
        }

        private void t810StatusVariablesUpdate_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            t810Class.ReadStatusVariableSetup();
            this.Cursor = Cursors.Arrow;
        }

        private void t810StatusVariablesConfigRegisterAndFunctionWrite_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            t810Class.WriteModbusStatusVariableSetup();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// After writing the update period, the status variable setup is read again so that the
        /// fields show the device's values.
        /// </summary>
        private void t810StatusVariablesConfigUpdatePeriodWrite_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            t810Class.writeModbusStatusUpdatePeriod();
            t810Class.ReadStatusVariableSetup();
            this.Cursor = Cursors.Arrow;
        }

        private void t810StatusModbusVariableStatusConfig_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            t810Class.writeModbusVariableStatus();
            this.Cursor = Cursors.Arrow;
        }

        private void DynamicVariablesDynamicVariableAssignment_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            t810Class.readDynamicVariableAssignment();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// After writing the assignment, the variables, the PV range unit and the upper and lower
        /// range values are read again to match the new assignment.
        /// </summary>
        private void DynamicVariablesDynamicVariableAssignmentWrite_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            t810Class.WriteDynamicVariableAssignment();
            getVariablesAndCurrent();
            fillInUnitForPVRange();
            getUpperAndLower();
            this.Cursor = Cursors.Arrow;
        }

        private void TransducerControllRefresh_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            t810Class.readTransducerControllMode();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// updateStatus runs after the write, which the refresh button beside it does not do.
        /// </summary>
        private void TransducerControllWrite_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            t810Class.writeTransducerControllMode();
            updateStatus();
            this.Cursor = Cursors.Arrow;
        }





        /// <summary>
        /// Stops status monitoring, sends command 42 and opens a ResetWindow that carries out the
        /// reset. onResetWindowClose finishes the sequence.
        /// </summary>
        public void resetDevice()
        {

            // Monitoring is stopped before the command is sent. In its default branch,
            // onResetWindowClose starts it again.
            t810Class.stopMinotorStatus();
            Hart_Command_Handler.setCommandNumber(42);
            int result = Hart_Command_Handler.sendCommand((ushort)Hart_Command_Handler.MessageType.READ,
                "Resetting Device. ", true);
            // COMMAND_CODE_NOK means sendCommand has already reported the error, so the reset
            // window is not opened.
            if (result == MacroType.COMMAND_CODE_NOK)
                return;
            // Window.Show returns at once, so resetDevice runs on a window that is already visible
            // and this method returns while that window is still open.
            ResetWindow window = new ResetWindow(this);
            window.Show();
            window.resetDevice();


        }

        /// <summary>
        /// Finishes a reset. Which branch runs depends on the transducerReset and onFactoryReset
        /// flags, checked in that order, and updateStatus runs after any of them.
        /// </summary>
        public void onResetWindowClose()
        {
            // Access level control is run again for every card type except T910_WC.
            if (cardType != CardType.T910_WC)
                Hart_Command_Handler.AccessLevelControl();
            // A transducer reset only reads the transducer mode again and clears its own flag.
            // onFactoryReset is not cleared in this method.
            if (transducerReset)
            {
                t810Class.readTransducerControllMode();
                transducerReset = false;
            }
            else if (onFactoryReset)
            {
                // A factory reset shows oldWindow and closes this window instead of returning to
                // monitoring.
                oldWindow.Show();
                Close();
            }
            else
            {
                // The default branch restarts the monitoring stopped in resetDevice and turns the
                // monitor light back to on.
                t810Class.monitorStatus();
                monitorJoinStatusOnLight.Fill = Brushes.LawnGreen;
                monitorJoinStatusOffLight.Fill = Brushes.LightGray;
            }

            // updateStatus runs on every branch, including after Close in the factory-reset
            // branch.
            updateStatus();
        }











    }






}

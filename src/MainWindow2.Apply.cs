/*
 * Handles the Apply buttons and change tracking for the status, device-variable and PV range
 * settings of MainWindow2, and talks to the card through MyDll. The three apply methods share one
 * pattern. Command 141 with 0 enters configuration mode, the writes follow, and command 141 with 1
 * leaves it again, with handleError checked after every send and every WaitForResponse of those
 * mode commands. Most edit handlers record a pending change in a flag such as statusChange or
 * classUnitDeviceVariable0Changed and paint the control yellow. They do this only while readValues
 * is false, so filling the form from the card does not count as a user edit. After writing, the
 * apply methods clear those flags, reset the colours and read the card again to refresh the form.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using OxyPlot;

namespace BrivaNia
{
    /// <summary>
    /// Interaction logic for MainWindow2.xaml
    /// </summary>
    public partial class MainWindow2 : Window
    {
        /// <summary>
        /// Writes the status settings only when statusChange is set; a click with nothing pending
        /// returns at once and does not enter configuration mode.
        /// </summary>
        private void StatusApply_Click(object sender, RoutedEventArgs e)
        {
            if (!statusChange)
                return;
            // Every exit path below sets the cursor back to Arrow, so any new early return has to
            // do the same.
            Cursor = System.Windows.Input.Cursors.Wait;
            //first enter commnad mode
            MyDll.SetInteger(0, 1, 0);
            MyDll.SendLongCommand(141, cardNumber, 1);
            // A failure before configuration mode is confirmed returns without sending the leave
            // command, unlike the failures further down.
            if (!handleError("Command Mode Command"))
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            MyDll.WaitForResponse();
            if (!handleError(""))
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            //write the check boxes
            uint Checkvalue = 0x00;
            // StatusButton1 gives 0x03, StatusButton2 gives 0x04 and neither checked keeps 0x00;
            // StatusButton1 is tested first, so it wins if both report checked.
            if (StatusButton1.IsChecked == true)
                Checkvalue = 0x03;
            else if (StatusButton2.IsChecked == true)
                Checkvalue = 0x04;
            MyDll.SetInteger(0, 1, Checkvalue);
            MyDll.SendLongCommand(213, cardNumber, 1);
            if (!handleError(""))
            {
                // Configuration mode was entered above, so from here on each failure leaves it again
                // before returning.
                leaveConfigurationModeAfterFailure();
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            MyDll.WaitForResponse();
            if (!handleError(""))
            {
                leaveConfigurationModeAfterFailure();
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            uint writeValue;
            // An empty box is sent as 0xffff, and the read-back below turns 0xffff into an empty
            // box again, so empty text and 0xffff mean the same in both directions.
            if (StatusRegister.Text == "")
                writeValue = 0xffff;
            else{
                try
                {
                    // Convert.ToUInt32 throws FormatException for text like "abc" and
                    // OverflowException for "-1"; both land in the catch, which leaves
                    // configuration mode before returning. For example "250" becomes 250.
                    writeValue = Convert.ToUInt32(StatusRegister.Text);
                }
                catch
                {
                    System.Windows.MessageBox.Show("Invalid input");
                    leaveConfigurationModeAfterFailure();
                    Cursor = System.Windows.Input.Cursors.Arrow;
                    return;
                }
                }
            MyDll.SetInteger(0, 2, writeValue);
            MyDll.SendLongCommand(135, cardNumber, 2);
            if (!handleError(""))
            {
                leaveConfigurationModeAfterFailure();
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            MyDll.WaitForResponse();
            if (!handleError(""))
            {
                leaveConfigurationModeAfterFailure();
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            // The value the card returns replaces what was typed, so a reply of 250 shows "250"
            // and a reply of 0xffff clears the box.
            writeValue = MyDll.GetInteger(0, 2);
            if (writeValue == 0xffff)
                StatusRegister.Text = "";
            else
                StatusRegister.Text = "" + writeValue;
            // Setting StatusRegister.Text above fires StatusRegister_TextChanged, which turns the
            // box yellow and sets statusChange. This reset and the statusChange = false at the end
            // undo that, so both must stay after the text update.
            StatusRegister.Background = Brushes.White;
            StatusButton1.BorderBrush = Brushes.Gray;
            StatusButton2.BorderBrush = Brushes.Gray;
            // Leaves configuration mode; if this fails the method returns with statusChange still
            // true, so the next click writes the status again.
            MyDll.SetInteger(0, 1, 1);
            MyDll.SendLongCommand(141, cardNumber, 1);
            if (!handleError(""))
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            MyDll.WaitForResponse();
            if (!handleError(""))
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            updateStatus();
            Cursor = System.Windows.Input.Cursors.Arrow;
            statusChange = false;
        }

        /// <summary>
        /// Command 141 with 1, sent when a write inside the configuration-mode session has failed;
        /// the error of the write itself has already been shown.
        /// </summary>
        private void leaveConfigurationModeAfterFailure()
        {
            // Nothing here is checked with handleError, so a failure while leaving adds no second
            // message to the one already shown.
            MyDll.SetInteger(0, 1, 1);
            MyDll.SendLongCommand(141, cardNumber, 1);
            MyDll.WaitForResponse();
        }

        /// <summary>
        /// Runs on every text change, including changes made by code, and does not look at
        /// readValues. Code that sets the text therefore has to reset the background and
        /// statusChange afterwards, as StatusApply_Click does.
        /// </summary>
        private void StatusRegister_TextChanged(object sender, TextChangedEventArgs e)
        {
            StatusRegister.Background = Brushes.Yellow;
            statusChange = true;
        }

        private void StatusButton1_Checked(object sender, RoutedEventArgs e)
        {
            // While readValues is true the check comes from filling the form and is not treated as
            // an edit; otherwise this button is highlighted and the other goes back to gray.
            if (readValues == false)
            {
                statusChange = true;
                StatusButton1.BorderBrush = Brushes.Yellow;
                StatusButton2.BorderBrush = Brushes.Gray;
            }
        }

        private void StatusButton2_Checked(object sender, RoutedEventArgs e)
        {
            // Same as StatusButton1_Checked with the highlight on this button instead.
            if (readValues == false)
            {
                statusChange = true;
                StatusButton1.BorderBrush = Brushes.Gray;
                StatusButton2.BorderBrush = Brushes.Yellow;
            }
        }

        public void getUnitClass()
        {
            // Sends command 140 to the card selected by cardNumber and waits for the reply. On an
            // error at either step handleError is called and the method returns with the cursor
            // set to Arrow.
            MyDll.SendLongCommand(140, cardNumber, 0);
            if (!handleError(""))
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            MyDll.WaitForResponse();
            if (!handleError(""))
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            MyDll.GetInteger(3, 1);
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void fillInUnitForPVRange()
        {
            // Looks up the unit class of primaryVariableType, stores it in pvUnitClassIndex and
            // lists every unit of that class in SelectedUnit, selecting the one whose unitID
            // equals primaryVariableType. Example: if primaryVariableType is 7 and unitToClass
            // maps 7 to class 2, SelectedUnit gets the names from unitList[2] and the entry with
            // unitID 7 is selected. If no entry matches, the loop selects nothing.
            pvUnitClassIndex = listOfUnits.unitToClass[primaryVariableType];
            SelectedUnit.Items.Clear();
            for (int index = 0; index < listOfUnits.unitList[Convert.ToInt32(pvUnitClassIndex)].types.Count; index++)
            {
                SelectedUnit.Items.Add(listOfUnits.unitList[Convert.ToInt32(pvUnitClassIndex)].types[index].unitType);
                if (listOfUnits.unitList[Convert.ToInt32(pvUnitClassIndex)].types[index].unitID == primaryVariableType)
                {
                    SelectedUnit.SelectedIndex = index;
                }
            }
        }

        private void Variable0UnitClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Rebuilds the unit list for the chosen class. Unsupported units are still added, with
            // a ":  Not Supported" suffix, so each list position equals that unit's index in types
            // and a selection can be mapped back by index.
            Variable0VariableList.Items.Clear();
            for (int index = 0; index < listOfUnits.unitList[Variable0UnitClass.SelectedIndex].types.Count; index++)
            {
                if (checkIfDeviceVariableSupported(listOfUnits.unitList[Variable0UnitClass.SelectedIndex].types[index].unitID))
                {
                    Variable0VariableList.Items.Add(listOfUnits.unitList[Variable0UnitClass.SelectedIndex].types[index].unitType);
                }
                else
                {
                    Variable0VariableList.Items.Add(listOfUnits.unitList[Variable0UnitClass.SelectedIndex].types[index].unitType + ":  Not Supported");
                }
            }
            // The first entry is always selected, even when it is one marked as not supported.
            Variable0VariableList.SelectedIndex = 0;
            // Only a user change marks classUnitDeviceVariable0Changed, which
            // Apply_DeviceVariables then writes.
            if (readValues == false)
            {
                classUnitDeviceVariable0Changed = true;
                Variable0UnitClass.BorderBrush = Brushes.Yellow;
            }
        }

        private void Variable1UnitClass_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            // Same as Variable0UnitClass_SelectionChanged for device variable 1, feeding
            // classUnitDeviceVariable1Changed.
            Variable1VariableList.Items.Clear();
            for (int index = 0; index < listOfUnits.unitList[Variable1UnitClass.SelectedIndex].types.Count; index++)
            {
                if (checkIfDeviceVariableSupported(listOfUnits.unitList[Variable1UnitClass.SelectedIndex].types[index].unitID))
                {
                    Variable1VariableList.Items.Add(listOfUnits.unitList[Variable1UnitClass.SelectedIndex].types[index].unitType);
                }
                else
                {
                    Variable1VariableList.Items.Add(listOfUnits.unitList[Variable1UnitClass.SelectedIndex].types[index].unitType + ":  Not Supported");
                }
            }
            Variable1VariableList.SelectedIndex = 0;
            if (readValues == false)
            {
                classUnitDeviceVariable1Changed = true;
                Variable1UnitClass.BorderBrush = Brushes.Yellow;
            }
        }

        private void Variable2UnitClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same as Variable0UnitClass_SelectionChanged for device variable 2, feeding
            // classUnitDeviceVariable2Changed.
            Variable2VariableList.Items.Clear();
            for (int index = 0; index < listOfUnits.unitList[Variable2UnitClass.SelectedIndex].types.Count; index++)
            {
                if (checkIfDeviceVariableSupported(listOfUnits.unitList[Variable2UnitClass.SelectedIndex].types[index].unitID))
                {
                    Variable2VariableList.Items.Add(listOfUnits.unitList[Variable2UnitClass.SelectedIndex].types[index].unitType);
                }
                else
                {
                    Variable2VariableList.Items.Add(listOfUnits.unitList[Variable2UnitClass.SelectedIndex].types[index].unitType + ":  Not Supported");
                }
            }
            Variable2VariableList.SelectedIndex = 0;
            if (readValues == false)
            {
                classUnitDeviceVariable2Changed = true;
                Variable2UnitClass.BorderBrush = Brushes.Yellow;
            }
        }

        private void Variable3UnitClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same as Variable0UnitClass_SelectionChanged for device variable 3, feeding
            // classUnitDeviceVariable3Changed.
            Variable3VariableList.Items.Clear();
            for (int index = 0; index < listOfUnits.unitList[Variable3UnitClass.SelectedIndex].types.Count; index++)
            {
                if (checkIfDeviceVariableSupported(listOfUnits.unitList[Variable3UnitClass.SelectedIndex].types[index].unitID))
                {
                    Variable3VariableList.Items.Add(listOfUnits.unitList[Variable3UnitClass.SelectedIndex].types[index].unitType);
                }
                else
                {
                    Variable3VariableList.Items.Add(listOfUnits.unitList[Variable3UnitClass.SelectedIndex].types[index].unitType + ":  Not Supported");
                }
            }
            Variable3VariableList.SelectedIndex = 0;
            if (readValues == false)
            {
                classUnitDeviceVariable3Changed = true;
                Variable3UnitClass.BorderBrush = Brushes.Yellow;
            }
        }

        public bool checkIfDeviceVariableSupported_T210(uint input)
        {

            // The code array is rebuilt on each call and searched linearly by Enumerable.Contains.
            // For example 145 is not in it, so 145 gives false here but true in
            // checkIfDeviceVariableSupported_T310H7.
            uint[] unitsSupported = new uint[] {32, 33, 35
											,1,2,3,4,5,6,7,8,9,10,11,12,13,14
											,237,238,239									//engeering units
											,15,16,17,18,19,22,23,24,25,26,27,28
											,29,30,31,130,131,132,133,134,135,136
											,137,138,235
											,20,21,114,115,116,120				//current unit add 120
											,40,41,42,43,46,110,111,112,113,124,170									//obsovle units
											,236
											,60,61,62,63,64,65,125				//temperature units
											,70,71,72,73,74,75,76,77,78,79,80,81
											,82,83,84,85,86,87,88
											,91,92,93,94,95,96,97,98
											,38
											,57
											,59
											,161
											,36
											,58
											,139
											,169
											,44,45
											,47,48,49,250,251,252,253};
            if (unitsSupported.Contains(input))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool checkIfDeviceVariableSupported_T310H7(uint input)
        {
            // Accepts every code the T210 set accepts, plus further codes such as 121 to 123, 145
            // and 171 to 190.
            uint[] unitsSupported = new uint[] {32, 33, 35
				,1,2,3,4,5,6,7,8,9,10,11,12,13,14,145
				,170,171,172,173,174,175,176,177,178,179,180,181				//pa units
				,237,238,239									//engeering units
				, 15,16,17,18,19,22,23,24,25,26,27,28
							,29,30,31,121,122,123,130,131,132,133,134,135,136,137,138	//volumetric units
                            , 170,171,172,173,174,175,176,177,178,179,180,181,182,183,184,185,186,187,188,189,190
                            ,235
                            ,  20,21,114,115,116,120				//current unit add 120
                            , 40,41,42,43,46,110,111,112,113,124,170									//obsovle units
                            , 236
                            , 60,61,62,63,64,65,125				//temperature units
                            , 70,71,72,73,74,75,76,77,78,79,80,81
							,82,83,84,85,86,87,88,90
                            , 91, 92, 93, 94, 95, 96, 97, 98,99,146,147,170, 171, 172				//price units
							,38   //time currency   
                            ,57//hertz
                            ,59 //least significant bit
                            ,150// ft/min
                            ,160,161
                            ,36,58
                            ,57,101,105,106//mdegree cps cpm pixels per inch
                            ,108,109//gallons/each km/each
                           ,139//ml/sec
                           ,169,170//old price unites
                            ,44,45//deg F mass percent
                            ,47,48,49//ns/m,ns/cm,g/l
                            ,250,251,252,253,56,66,67,170,171,172
                            ,57,156//hertz
                            ,170};
            if (unitsSupported.Contains(input))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool checkIfDeviceVariableSupported(uint input)
        {
            // The wider T310H7 set is used only for a T210_CTRL card whose
            // GlobalVar.HARTuniversalCmdRevision is not 5. Every other card type, and a T210_CTRL
            // at revision 5, uses the T210 set. Example: unit 145 on a T210_CTRL at revision 7 is
            // supported, at revision 5 it is not.
            if ((cardType == CardType.T210_CTRL) && (GlobalVar.HARTuniversalCmdRevision != 5))
            {
                return checkIfDeviceVariableSupported_T310H7(input);
            }
            else
            {
                return checkIfDeviceVariableSupported_T210(input);
            }

        }

        private void Apply_DeviceVariables(object sender, RoutedEventArgs e)
        {
            // Writes every pending device-variable change inside one configuration-mode session,
            // then re-reads and refills the pages. Unlike StatusApply_Click it has no early exit
            // when no flag is set; it still enters and leaves configuration mode and refills the
            // form.
            Cursor = System.Windows.Input.Cursors.Wait;
            //first enter commnad mode
            MyDll.SetInteger(0, 1, 0);
            MyDll.SendLongCommand(141, cardNumber, 1);
            if (!handleError("Entering Configuartion mode: "))
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            MyDll.WaitForResponse();
            if (!handleError("Entering Configuartion mode: "))
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            // Each block writes one changed variable through t210Class, whitens its boxes and
            // clears its flag; the flag is cleared whatever the write did, as no result is
            // examined here.
            if (deviceVariable0Changed)
            {
                t210Class.setDeviceVariable0();
                DeviceVariable0.Background = Brushes.White;
                ScalingFactorVariable0.Background = Brushes.White;
                offset0.Background = Brushes.White;
                DataTypeDeviceVaribale0.BorderBrush = Brushes.Gray;
                deviceVariable0Changed = false;
            }
            if (deviceVariable1Changed)
            {
                t210Class.setDeviceVariable1();
                DeviceVariable1.Background = Brushes.White;
                ScalingFactorVariable1.Background = Brushes.White;
                offset1.Background = Brushes.White;
                DataTypeDeviceVaribale1.BorderBrush = Brushes.Gray;
                deviceVariable1Changed = false;
            }
            if (deviceVariable2Changed)
            {
                t210Class.setDeviceVariable2();
                DeviceVariable2.Background = Brushes.White;
                ScalingFactorVariable2.Background = Brushes.White;
                offset2.Background = Brushes.White;
                DataTypeDeviceVaribale2.BorderBrush = Brushes.Gray;
                deviceVariable2Changed = false;
            }
            if (deviceVariable3Changed)
            {
                t210Class.setDeviceVariable3();
                DeviceVariable3.Background = Brushes.White;
                ScalingFactorVariable3.Background = Brushes.White;
                offset3.Background = Brushes.White;
                DataTypeDeviceVaribale3.BorderBrush = Brushes.Gray;
                deviceVariable3Changed = false;
            }
            // A unit-class change sets updateVariablePages. That forces the transmitter variable
            // codes to be written below and triggers the full re-read after leaving configuration
            // mode.
            if (classUnitDeviceVariable0Changed)
            {
                //units have changed
                updateVariablePages = true;
                // With no unit selected, the message is shown and nothing is written, yet the flag
                // and borders are still reset, so the user has to choose the class again to retry.
                if (Variable0VariableList.SelectedIndex == -1)
                {
                    MessageBox.Show("Please select Unit for device variable 0");
                }
                else
                {
                    // Variable 0 alone also writes the sensor limit unit after its class and unit.
                    t210Class.writeDeviceVariableClassAndUnit0();
                    t210Class.writeSensorLimitUnit_forVariable0();
                }
                Variable0UnitClass.BorderBrush = Brushes.Gray;
                Variable0VariableList.BorderBrush = Brushes.Gray;
                classUnitDeviceVariable0Changed = false;
            }
            if (classUnitDeviceVariable1Changed)
            {
                //units have changed
                updateVariablePages = true;
                if (Variable1VariableList.SelectedIndex == -1)
                {
                    MessageBox.Show("Please select Unit for device variable 1");
                }
                else
                {
                    t210Class.writeDeviceVariableClassAndUnit1();
                }
                Variable1UnitClass.BorderBrush = Brushes.Gray;
                Variable1VariableList.BorderBrush = Brushes.Gray;
                classUnitDeviceVariable1Changed = false;
            }
            if (classUnitDeviceVariable2Changed)
            {
                //units have changed
                updateVariablePages = true;
                if (Variable2VariableList.SelectedIndex == -1)
                {
                    MessageBox.Show("Please select Unit for device variable 2");
                }
                else
                {
                    t210Class.writeDeviceVariableClassAndUnit2();
                }
                Variable2UnitClass.BorderBrush = Brushes.Gray;
                Variable2VariableList.BorderBrush = Brushes.Gray;
                classUnitDeviceVariable2Changed = false;
            }
            if (classUnitDeviceVariable3Changed)
            {
                //units have changed
                updateVariablePages = true;
                if (Variable3VariableList.SelectedIndex == -1)
                {
                    MessageBox.Show("Please select Unit for device variable 3");
                }
                else
                {
                    t210Class.writeDeviceVariableClassAndUnit3();
                }
                Variable3UnitClass.BorderBrush = Brushes.Gray;
                Variable3VariableList.BorderBrush = Brushes.Gray;
                classUnitDeviceVariable3Changed = false;
            }
            // Runs when the codes were edited or any unit class changed above. Setting
            // updateVariablePages here also turns on the re-read when only the codes changed.
            if (transmitterVariableCodesChanged || updateVariablePages)
            {
                //units have changed
                updateVariablePages = true;
                t210Class.writeTransmitterVariableCodes();
                transmitterVariableCodesChanged = false;
                PrimaryVariableCode.BorderBrush = Brushes.Gray;
                SecondaryVariableCode.BorderBrush = Brushes.Gray;
                ThirdVariableCode.BorderBrush = Brushes.Gray;
                ForthVariabelCode.BorderBrush = Brushes.Gray;
            }
            if (functionCodeChanged)
            {
                t210Class.writeModbusFunctionCode();
                functionCodeChanged = false;
                Code3Button.BorderBrush = Brushes.Gray;
                Code4Button.BorderBrush = Brushes.Gray;
            }

            // Leaves configuration mode; on failure the method returns before the refresh, leaving
            // updateVariablePages set and the form not refilled.
            MyDll.SetInteger(0, 1, 1);
            MyDll.SendLongCommand(141, cardNumber, 1);
            if (!handleError("Leaving Configuration Mode. "))
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            MyDll.WaitForResponse();
            if (!handleError("Leaving Configuration Mode. "))
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            if (updateVariablePages)
            {
                // A universalCmdRevision of 5 reads with getVariablesAndCurrent and
                // getUpperAndLower. Any other value uses getVariablesClasses and the _H7 readers,
                // including sensor limits, and both paths end with getPercentOfRange.
                getInfo();
                if (universalCmdRevision == 5)
                {
                    getVariablesAndCurrent();
                    getUpperAndLower();
                }
                else
                {
                    getVariablesClasses();
                    getVariablesAndCurrent_H7();
                    getUpperAndLower_H7();
                    getSensorLimit_H7();
                }
                getPercentOfRange();
                updateVariablePages = false;
            }
            // readValues is raised while the form is refilled, so selection and check handlers
            // fired by the fill neither mark changes nor paint controls yellow. It must be lowered
            // again afterwards, or later user edits would be ignored.
            readValues = true;
            t210Class.fillDeviceVariables();
            // The PV unit list is refilled by the plain method for revision 5 and by the _H7
            // variant, with primaryVariableRangeUnit, otherwise.
            if (universalCmdRevision == 5)
            {
                fillInUnitForPVRange();
            }
            else
            {
                fillInUnitForPVRange_H7(primaryVariableRangeUnit);
            }
                readValues = false;
            updateStatus();
            Cursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Applies the range source, sensor limits, range config and PV range in one configuration-mode
        /// session.
        /// </summary>
        private void Range_Apply(object sender, RoutedEventArgs e)
        {
            // Only range sources 0 and 1 are accepted. With nothing selected (-1) the method stops
            // before touching the card or the cursor.
            if ((PVRangeSource.SelectedIndex != 0) && (PVRangeSource.SelectedIndex != 1))
            {
                MessageBox.Show("Please select PV Range Source");
                return;
            }
            Cursor = System.Windows.Input.Cursors.Wait;
            // Source 0 enables the range value boxes and apply2 before the writes; for source 1
            // their state is decided after leaving configuration mode, from PVRegisterOption.
            if (PVRangeSource.SelectedIndex == 0)
            {
                LowerRangeValueText.IsEnabled = true;
                UpperRangeValueText.IsEnabled = true;
                apply2.IsEnabled = true;
            }
            MyDll.SetInteger(0, 1, 0);
            MyDll.SendLongCommand(141, cardNumber, 1);
            if (!handleError("Entering Configuration Mode. "))
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            MyDll.WaitForResponse();
            if (!handleError("Entering Configuration Mode. "))
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }

            // The four writes run back to back in the same session. writePVUpperAndLower reports
            // its own errors and just returns, after which configuration mode is still left below.
            t210Class.WritePVRangeModbusRegisterAndReadWriteOption();
            t210Class.writeSensorLimit();
            // The sensor limit boxes are whitened right after writeSensorLimit whatever it did,
            // since no result comes back to this method.
            UpperSeonsorLimitText.Background= Brushes.White;
            LowerSensonLimitText.Background= Brushes.White;
            MinimumSpanText.Background = Brushes.White;
            t210Class.writeRangeConfig();
            writePVUpperAndLower();


            MyDll.SetInteger(0, 1, 1);
            MyDll.SendLongCommand(141, cardNumber, 1);
            if (!handleError("Leaving Configuration Mode. "))
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            MyDll.WaitForResponse();
            if (!handleError("Leaving Configuration Mode. "))
            {
                Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            // With register source, option 0 keeps the value boxes and apply2 usable; any other
            // option disables them.
            if (PVRangeSource.SelectedIndex == 1)
            {
                if (PVRegisterOption.SelectedIndex == 0)
                {
                    LowerRangeValueText.IsEnabled = true;
                    UpperRangeValueText.IsEnabled = true;
                    apply2.IsEnabled = true;
                }
                else
                {
                    LowerRangeValueText.IsEnabled = false;
                    UpperRangeValueText.IsEnabled = false;
                    apply2.IsEnabled = false;
                }
            }
            // For revisions other than 5 the sensor limits are read again through
            // getSensorLimit_H7 before the status is refreshed.
            if (universalCmdRevision != 5)
            {
                getSensorLimit_H7();
            }
            updateStatus();
            Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void writePVUpperAndLower()
        {
            // Picks one of two write paths from PVRangeSource and PVRegisterOption; with source 1
            // and any option other than 0 nothing is sent. In both paths the two boxes are parsed
            // before anything is sent, so bad text in either one sends nothing.
            if (PVRangeSource.SelectedIndex == 0)
            {
                float upper;
                float lower;
                try{
                    // Convert.ToSingle uses the current culture's number format and accepts
                    // trailing spaces, so the "12.5 " form set by PVRangeSource_SelectionChanged
                    // parses to 12.5. The "n/c" placeholder throws and shows "Invalid input".
                    upper = Convert.ToSingle(PVUpperRange.Text);
                    lower = Convert.ToSingle(PVLowerRange.Text);
                }
                catch
                {
                    MessageBox.Show("Invalid input");
                    return;
                }
                // Source 0 sends primaryVariableType with both limits in a single command 35.
                MyDll.SetInteger(0, 1, primaryVariableType);
                MyDll.SetInteger(5, 1, 0);
                MyDll.SetFloat(1, upper);
                MyDll.SetFloat(5, lower);
                MyDll.SendLongCommand(35, cardNumber,9);
                if (!handleError("Write upper range: "))
                    return;
                MyDll.WaitForResponse();
                if (!handleError("Write upper range: "))
                    return;
            }
            else if ((PVRegisterOption.SelectedIndex == 0) && (PVRangeSource.SelectedIndex == 1))
            {
                //we will write the upper and lower range value for the driver software modbus range
                MyDll.SetInteger(0, 1, primaryVariableType);
                float upper;
                float lower;
                try{
                    upper = Convert.ToSingle(PVUpperRange.Text);
                    lower = Convert.ToSingle(PVLowerRange.Text);
                }
                catch
                {
                    MessageBox.Show("Invalid input");
                    return;
                }
                // Register source with option 0 writes the limits in two separate commands, 147
                // for upper and 149 for lower. If the upper write fails, the lower one is never
                // sent.
                MyDll.SetFloat(1, upper);
                MyDll.SetInteger(5, 1, 0);
                MyDll.SendLongCommand(147, cardNumber,6);
                if (!handleError("Write upper range: "))
                    return;
                MyDll.WaitForResponse();
                if (!handleError("Write upper range: "))
                    return;
                // The float read back after the reply replaces the typed upper value, so the box
                // shows what the card reported rather than what was entered.
                PVUpperRange.Text = "" + MyDll.GetFloat(1);

                // The request is rebuilt in full before command 149, because position 1 was just
                // read back as the reply to 147.
                MyDll.SetInteger(0, 1, primaryVariableType);
                MyDll.SetInteger(5, 1, 0);
                MyDll.SetFloat(1, lower);
                MyDll.SendLongCommand(149, cardNumber, 6);
                if (!handleError("Write lower range: "))
                    return;
                MyDll.WaitForResponse();
                if (!handleError("Write lower range: "))
                    return;
                // Same read-back as for the upper value; if this step is reached, both boxes now
                // hold the values the card returned.
                PVLowerRange.Text = "" + MyDll.GetFloat(1);
            }
        }

        private void checkVersion()
        {
            // Hides the offset label and the four offset boxes when softwareRevision is below 7 or
            // the card is a T210_CTRL. Example: revision 6 hides them, while revision 7 on another
            // card type leaves them as they are. Nothing here makes them visible again.
            if ((softwareRevision < 7) || (cardType == CardType.T210_CTRL))
            {
                offsetLabel.Visibility = Visibility.Hidden;
                offset0.Visibility = Visibility.Hidden;
                offset1.Visibility = Visibility.Hidden;
                offset2.Visibility = Visibility.Hidden;
                offset3.Visibility = Visibility.Hidden;
            }
        }

        private void PVRangeSource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Cursor = System.Windows.Input.Cursors.Wait;
            // fillingRangeRegisters is true only while this handler runs.
            fillingRangeRegisters = true;
            // Selections made while the form is filled from the card change nothing beyond the
            // cursor and fillingRangeRegisters.
            if (!readValues)
            {
                // Marks the source box as edited and switches the range page between its two
                // modes.
                PVRangeSource.BorderBrush = Brushes.Yellow;
                if (PVRangeSource.SelectedIndex == 0)
                {
                    // Source 0: rangeSource is false, the Modbus register fields are disabled and
                    // set to "0", and the range boxes show URV and LRV.
                    rangeSource = false;
                    PVRegisterOption.IsEnabled = false;
                    ModbusUpperRangeRegister.IsEnabled = false;
                    ModbusLowerRangeRegister.IsEnabled = false;
                    // The trailing space does not stop Convert.ToSingle in writePVUpperAndLower
                    // from parsing the value.
                    PVUpperRange.Text = URV + " ";
                    PVLowerRange.Text = LRV+ " ";
                    ModbusUpperRangeRegister.Text = "0";
                    ModbusLowerRangeRegister.Text = "0";
                }
                else
                {
                    // Source 1: the register address is fetched, the register fields and range
                    // value boxes are enabled and rangeSource is true.
                    getModbusRegisterAddress();
                    rangeSource = true;
                    PVRegisterOption.IsEnabled = true;
                    ModbusUpperRangeRegister.IsEnabled = true;
                    ModbusLowerRangeRegister.IsEnabled = true;
                    LowerRangeValueText.IsEnabled = true;
                    UpperRangeValueText.IsEnabled = true;
                    // Option 1 disables the range value boxes and apply2 again, right after they
                    // were enabled above.
                    if (PVRegisterOption.SelectedIndex == 1)
                    {
                        LowerRangeValueText.IsEnabled = false;
                        UpperRangeValueText.IsEnabled = false;
                        apply2.IsEnabled = false;
                    }
                            
                    // "n/c" stays in the boxes until configReadUpperAndLowerRange replaces it. If
                    // it is still there when Range_Apply runs with option 0, writePVUpperAndLower
                    // reports invalid input.
                    PVUpperRange.Text = "n/c";
                    PVLowerRange.Text = "n/c";
                    configReadUpperAndLowerRange();
                    
                }
            }
            fillingRangeRegisters = false;
            
            Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void PVRegisterOption_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a user change marks the option box; Range_Apply and writePVUpperAndLower read
            // the option itself when applying.
            if (!readValues)
            {
                PVRegisterOption.BorderBrush = Brushes.Yellow;
            }
        }

        private void EnableModbusErrorFlagsForT910()
        {
            // Shows the Modbus error-flag group, each flag control and its label; no method here
            // hides them again.
            ModbusErrorFlags_GroupBox.Visibility = Visibility.Visible;
            MDB_Timeout.Visibility = Visibility.Visible;
            MDB_CRC_fault.Visibility = Visibility.Visible;
            MDB_Response_GAP.Visibility = Visibility.Visible;
            MDB_ExceptionV0.Visibility = Visibility.Visible;
            MDB_ExceptionV1.Visibility = Visibility.Visible;
            MDB_ExceptionV2.Visibility = Visibility.Visible;
            MDB_ExceptionV3.Visibility = Visibility.Visible;
            MDB_ExceptionV4.Visibility = Visibility.Visible;
            MDB_ExceptionV5.Visibility = Visibility.Visible;
            MDB_ExceptionV6.Visibility = Visibility.Visible;
            MDB_ExceptionV7.Visibility = Visibility.Visible;
            MDB_ExceptionStatusReg.Visibility = Visibility.Visible;

            MDB_Timeout_label.Visibility = Visibility.Visible;
            MDB_CRC_fault_label.Visibility = Visibility.Visible;
            MDB_Response_GAP_label.Visibility = Visibility.Visible;
            MDB_ExceptionV0_label.Visibility = Visibility.Visible;
            MDB_ExceptionV1_label.Visibility = Visibility.Visible;
            MDB_ExceptionV2_label.Visibility = Visibility.Visible;
            MDB_ExceptionV3_label.Visibility = Visibility.Visible;
            MDB_ExceptionV4_label.Visibility = Visibility.Visible;
            MDB_ExceptionV5_label.Visibility = Visibility.Visible;
            MDB_ExceptionV6_label.Visibility = Visibility.Visible;
            MDB_ExceptionV7_label.Visibility = Visibility.Visible;
            MDB_ExceptionStatusReg_label.Visibility = Visibility.Visible;
        }
    }
}

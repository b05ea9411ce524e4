/*
 * Refreshes the device window from a connected card and marks the user's edits. Most refresh reads
 * send a numbered command through MyDll and call handleError both after sending and after
 * WaitForResponse, then copy response fields into text boxes and reset their page's colours to
 * white or gray. Edit handlers turn a control yellow and raise a changed flag unless readValues is
 * set. cardType, set by deviceType from the manufacturer and device codes, and
 * universalCmdRevision decide which read path the refresh handlers take. updateStatus and
 * readStatus light ellipse indicators from status bits, and a set bit 4 leads to a command 48 read
 * of additional status.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BrivaNia
{
    public partial class MainWindow2 : Window
    {
        /// <summary>
        /// Hides the Modbus error flag group box and every indicator and label that
        /// updateModbusErrorFlags paints. Visibility.Hidden keeps the space these controls take in
        /// the layout, unlike Collapsed, so the controls around them do not move. No method here
        /// makes them visible again.
        /// </summary>
        private void DisableModbusErrorFlagsForT910()
        {
            ModbusErrorFlags_GroupBox.Visibility = Visibility.Hidden;
            MDB_Timeout.Visibility               = Visibility.Hidden;
            MDB_CRC_fault.Visibility             = Visibility.Hidden;
            MDB_Response_GAP.Visibility          = Visibility.Hidden;
            MDB_ExceptionV0.Visibility           = Visibility.Hidden;
            MDB_ExceptionV1.Visibility           = Visibility.Hidden;
            MDB_ExceptionV2.Visibility           = Visibility.Hidden;
            MDB_ExceptionV3.Visibility           = Visibility.Hidden;
            MDB_ExceptionV4.Visibility           = Visibility.Hidden;
            MDB_ExceptionV5.Visibility           = Visibility.Hidden;
            MDB_ExceptionV6.Visibility           = Visibility.Hidden;
            MDB_ExceptionV7.Visibility           = Visibility.Hidden;
            MDB_ExceptionStatusReg.Visibility    = Visibility.Hidden;
            MDB_Timeout_label.Visibility         = Visibility.Hidden;
            MDB_CRC_fault_label.Visibility       = Visibility.Hidden;
            MDB_Response_GAP_label.Visibility    = Visibility.Hidden;
            MDB_ExceptionV0_label.Visibility     = Visibility.Hidden;
            MDB_ExceptionV1_label.Visibility     = Visibility.Hidden;
            MDB_ExceptionV2_label.Visibility     = Visibility.Hidden;
            MDB_ExceptionV3_label.Visibility     = Visibility.Hidden;
            MDB_ExceptionV4_label.Visibility     = Visibility.Hidden;
            MDB_ExceptionV5_label.Visibility     = Visibility.Hidden;
            MDB_ExceptionV6_label.Visibility     = Visibility.Hidden;
            MDB_ExceptionV7_label.Visibility     = Visibility.Hidden;
            MDB_ExceptionStatusReg_label.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Shows the twenty additional-status controls: the value boxes, the mask boxes and their
        /// labels. SetAdditionalStatusOnly9Bytes hides exactly the same list. A control added to
        /// one method must also be added to the other, or the two states stop mirroring each other.
        /// </summary>
        private void EnableAllAdditionalStatusBytes()
        {
            SStatus1_label.Visibility = Visibility.Visible;
            AnalogOutputsSaturated1.Visibility = Visibility.Visible;
            ChannelSaturated.Visibility = Visibility.Visible;
            AnalogOutputsSaturated2.Visibility = Visibility.Visible;
            SStatus2_label.Visibility = Visibility.Visible;
            AnalogOutputFixed0.Visibility = Visibility.Visible;
            SStatus3_label.Visibility = Visibility.Visible;
            AnalogOutputFixed1.Visibility = Visibility.Visible;
            AnalogChannelFixed.Visibility = Visibility.Visible;
            AnalogOutputFixed2.Visibility = Visibility.Visible;
            AnalogOutputsSaturatedMask1.Visibility = Visibility.Visible;
            MaskStatus9Label.Visibility = Visibility.Visible;
            AnalogOutputsSaturatedMask2.Visibility = Visibility.Visible;
            MaskStatus10Label.Visibility = Visibility.Visible;
            AnalogOutputFixedMask0.Visibility = Visibility.Visible;
            MaskStatus11Label.Visibility = Visibility.Visible;
            AnalogOutputFixedMask1.Visibility = Visibility.Visible;
            MaskStatus12Label.Visibility = Visibility.Visible;
            AnalogOutputFixedMask2.Visibility = Visibility.Visible;
            MaskStatus13Label.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Counterpart of EnableAllAdditionalStatusBytes that hides the same twenty controls.
        /// readStatus still writes into hidden boxes such as AnalogOutputsSaturated1, so hiding
        /// changes only what the user sees, not what is read.
        /// </summary>
        private void SetAdditionalStatusOnly9Bytes()
        {
            SStatus1_label.Visibility = Visibility.Hidden;
            AnalogOutputsSaturated1.Visibility = Visibility.Hidden;
            ChannelSaturated.Visibility = Visibility.Hidden;
            AnalogOutputsSaturated2.Visibility = Visibility.Hidden;
            SStatus2_label.Visibility = Visibility.Hidden;
            AnalogOutputFixed0.Visibility = Visibility.Hidden;
            SStatus3_label.Visibility = Visibility.Hidden;
            AnalogOutputFixed1.Visibility = Visibility.Hidden;
            AnalogChannelFixed.Visibility = Visibility.Hidden;
            AnalogOutputFixed2.Visibility = Visibility.Hidden;
            AnalogOutputsSaturatedMask1.Visibility = Visibility.Hidden;
            MaskStatus9Label.Visibility = Visibility.Hidden;
            AnalogOutputsSaturatedMask2.Visibility = Visibility.Hidden;
            MaskStatus10Label.Visibility = Visibility.Hidden;
            AnalogOutputFixedMask0.Visibility = Visibility.Hidden;
            MaskStatus11Label.Visibility = Visibility.Hidden;
            AnalogOutputFixedMask1.Visibility = Visibility.Hidden;
            MaskStatus12Label.Visibility = Visibility.Hidden;
            AnalogOutputFixedMask2.Visibility = Visibility.Hidden;
            MaskStatus13Label.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Maps MfrDeviceType and manufactorID to a tab header and a cardType. The branches are
        /// tried in order and the first match wins. Every branch except the last requires
        /// manufactorID 0xA0. The T910-family checks in the refresh handlers depend on the cardType
        /// set here, so this must run after both codes are known.
        /// </summary>
        private void deviceType()
        {
            // Korttype 1 = t810
            if ((MfrDeviceType == 0x75 || MfrDeviceType == 0xA075) && manufactorID == 0xA0)
            {
                // Device code 0x75 or 0xA075 is labelled "T810" but stored as CardType.T910_CTRL,
                // which puts it in the group that RefreshDeviceConfig_Click,
                // RefreshDeviceInfo_Click and RefreshRange_Click treat as T910.
                KortTab.Header = "T810";
                cardType = CardType.T910_CTRL;
            }
            else if ((MfrDeviceType == 0x74 || MfrDeviceType == 0xA074) && manufactorID == 0xA0)
            {
                KortTab.Header = "T910";
                // Only this branch also renames the KortT810 tab.
                KortT810.Header = "T910";
                cardType = CardType.T910;
            }
            else if ((MfrDeviceType == 0x76 || MfrDeviceType == 0xA076 || (MfrDeviceType <= 0xA090 && MfrDeviceType >= 0xA084) || (MfrDeviceType <= 0xA082 && MfrDeviceType >= 0xA080)) && manufactorID == 0xA0)
            {
                    // This condition accepts 0x76, 0xA076, 0xA080 to 0xA082 and 0xA084 to 0xA090,
                    // all bounds inclusive. 0xA083 sits in the gap, fails here and reaches the
                    // next branch, which gives it T210_WC. Burst updates are turned off for both
                    // of these "T310" variants.
                    KortTab.Header = "T310";
                    cardType = CardType.T210_CTRL;
                    BurstUpdateButton.IsEnabled = false;
            }
            else if (MfrDeviceType == 0xA083 && manufactorID == 0xA0)
            {
                KortTab.Header = "T310";
                // 0xA083 is the only code that maps to T210_WC.
                cardType = CardType.T210_WC;
                BurstUpdateButton.IsEnabled = false;
            }
            else if ((MfrDeviceType == 0x78 || MfrDeviceType < 0x73 && MfrDeviceType > 0x61) && manufactorID == 0xA0)
            {
                // Because && binds tighter than ||, the condition means 0x78, or any value above
                // 0x61 and below 0x73. For example, 0x70 lands here and 0x73 does not. Loop
                // settings and wireless setup are disabled only for this type.
                KortTab.Header = "T210";
                LoopSettingsAndWireLessSetup.IsEnabled = false;
                cardType = CardType.T210;
            }
            else if (manufactorID == 0x60F9 && MfrDeviceType == 0xE523)
            {
                // This is the only branch with a different manufacturer code, 0x60F9, and it
                // accepts the single device code 0xE523. It is labelled "T810" like the first
                // branch but stored as T910_WC.
                KortTab.Header = "T810";
                cardType = CardType.T910_WC;
            }
            else
                cardType = 50;  // Means invalid!
        }

        /// <summary> Reads the PV range register addresses (command 145); false if it failed. </summary>
        public bool getModbusRegisterAddress()
        {
            // One zero byte is set at offset 0 before command 145 is sent. A failure after sending
            // or after waiting returns false and leaves both register boxes untouched.
            MyDll.SetInteger(0, 1, 0);
            MyDll.SendLongCommand(145, cardNumber, 1);
            if (!handleError("")) return false;
            MyDll.WaitForResponse();
            if (!handleError("")) return false;

            // The response holds two 2-byte integers: bytes 0–1 become the upper range register
            // and bytes 2–3 the lower one, shown in decimal.
            ModbusUpperRangeRegister.Text = "" + MyDll.GetInteger(0, 2);
            ModbusLowerRangeRegister.Text = "" + MyDll.GetInteger(2, 2);
            return true;
        }

        /// <summary> First get the URV then the LRV. </summary>
        private void configReadUpperAndLowerRange()
        {
            // Command 148 runs first. A failure at either of its steps returns before command 150
            // is sent, so PVLowerRange then keeps its old text. Both responses carry the float at
            // offset 1, after one leading byte.
            MyDll.SetInteger(0x00, 1, 0x00);
            MyDll.SendLongCommand(148, cardNumber, 1);
            if (!handleError("No Connection on Modbus. "))
                return;
            MyDll.WaitForResponse();
            if (!handleError("No Connection on Modbus. "))
                return;
            PVUpperRange.Text = "" + MyDll.GetFloat(1);

            MyDll.SetInteger(0x00, 1, 0x00);
            MyDll.SendLongCommand(150, cardNumber, 1);
            if (!handleError("No Connection on Modbus. "))
                return;
            MyDll.WaitForResponse();
            if (!handleError("No Connection on Modbus. "))
                return;
            PVLowerRange.Text = "" + MyDll.GetFloat(1);
        }

        private void RefreshDeviceConfig_Click(object sender, RoutedEventArgs e)
        {
            // The long tag is read only for the three T910-family card types set by deviceType.
            this.Cursor = Cursors.Wait;
            getDeviceConfigInfo();
            if (cardType == CardType.T910_CTRL || cardType == CardType.T910 || cardType == CardType.T910_WC)
                readLongTag();
            this.Cursor = Cursors.Arrow;
        }

        private void RefreshDeviceInfo_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            // The MAC address is fetched through t810Class only for the T910-family types.
            getDeviceInfo();
            if (cardType == CardType.T910_CTRL || cardType == CardType.T910 || cardType == CardType.T910_WC)
                t810Class.getMacAddress();
            this.Cursor = Cursors.Arrow;
        }

        private void RefreshKortModmus_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            // After the Modbus settings and the CRC order are reread, the borders of the seven
            // Modbus controls go back to gray.
            getModbusConfigInfo();
            t210Class.readModbusSettings();
            t210Class.readCRCOrder();
            modbusBaudrat.BorderBrush = Brushes.Gray;
            modbusInterface.BorderBrush = Brushes.Gray;
            modbusParity.BorderBrush = Brushes.Gray;
            modbusDataBits.BorderBrush = Brushes.Gray;
            modbusStopBits.BorderBrush = Brushes.Gray;
            CrcLowHigh.BorderBrush = Brushes.Gray;
            CrcHighLow.BorderBrush = Brushes.Gray;
            this.Cursor = Cursors.Arrow;
        }

        private void RefreshFactoryRange_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            // Revision 5 uses getSensorLimit and every other revision uses the _H7 reader. The
            // same revision split recurs in RefreshRange_Click and RefreshDeviceVariables_Click.
            if(universalCmdRevision == 5)
                getSensorLimit();
            else
                getSensorLimit_H7();
            
            // The range configuration is read through t210Class for every card type. The register
            // boxes are reset by their background colour, the two selectors by their border.
            t210Class.getRangeConfigurations();
            PVRangeSource.BorderBrush = Brushes.Gray;
            PVRegisterOption.BorderBrush = Brushes.Gray;
            ModbusUpperRangeRegister.Background = Brushes.White;
            ModbusLowerRangeRegister.Background = Brushes.White;
            this.Cursor = Cursors.Arrow;
        }

        private void RefreshStatus_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            // Both status buttons are set back to gray after setStatus.
            setStatus();
            StatusButton1.BorderBrush = Brushes.Gray;
            StatusButton2.BorderBrush = Brushes.Gray;
            this.Cursor = Cursors.Arrow;
        }

        private void RefreshRange_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            // T910-family cards read the dynamic variable assignment. Their unit list and unit are
            // read only when a device variable is selected, because SelectedIndex is -1 when none
            // is. Other cards branch on universalCmdRevision.
            if (cardType == CardType.T910_CTRL || cardType == CardType.T910 || cardType == CardType.T910_WC)
            {
                t810Class.readDynamicVariableAssignment();
                if (deviceVarialbeUnitChooseDeviceVariable.SelectedIndex > -1)
                {
                    t810Class.fillDeviceVariableUnitList();
                    t810Class.readDeviceVariableUnit();
                    deviceVariablesSelectUnit.BorderBrush = Brushes.Gray;
                }
            }
            else if (universalCmdRevision == 5)
                getUpperAndLower();
            else
            {
                // Unlike the revision 5 path, the H7 path also refills the PV range unit list from
                // primaryVariableRangeUnit and rereads the sensor limits.
                getUpperAndLower_H7();
                fillInUnitForPVRange_H7(primaryVariableRangeUnit);
                getSensorLimit_H7();
            }
            // This runs on every branch, so the status indicators are repainted after each range
            // refresh whatever the card type.
            updateStatus();
            this.Cursor = Cursors.Arrow;
        }

        private void RefreshDeviceVariables_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            // Refills the four device variables through t210Class, then the PV range units by
            // revision.
            t210Class.fillDeviceVariables();

            if(universalCmdRevision == 5)
                fillInUnitForPVRange();
            else
                fillInUnitForPVRange_H7(primaryVariableRangeUnit);
            
            // Returns the whole device variable page to its unmarked colours after the reload.
            setAllDeviceVariablePageWhite();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Resets the colours of the four device variables' value, data type, scaling, offset, unit
        /// class and variable list controls, plus the function code and variable code selectors.
        /// The deviceVariable0Changed to deviceVariable3Changed flags, the classUnit flags and
        /// functionCodeChanged stay as they are.
        /// </summary>
        private void setAllDeviceVariablePageWhite()
        {
            DeviceVariable0.Background = Brushes.White;
            DeviceVariable1.Background = Brushes.White;
            DeviceVariable2.Background = Brushes.White;
            DeviceVariable3.Background = Brushes.White;
            DataTypeDeviceVaribale0.BorderBrush = Brushes.Gray;
            DataTypeDeviceVaribale1.BorderBrush = Brushes.Gray;
            DataTypeDeviceVaribale2.BorderBrush = Brushes.Gray;
            DataTypeDeviceVaribale3.BorderBrush = Brushes.Gray;
            ScalingFactorVariable0.Background = Brushes.White;
            ScalingFactorVariable1.Background = Brushes.White;
            ScalingFactorVariable2.Background = Brushes.White;
            ScalingFactorVariable3.Background = Brushes.White;
            offset0.Background = Brushes.White;
            offset1.Background = Brushes.White;
            offset2.Background = Brushes.White;
            offset3.Background = Brushes.White;
            Code3Button.BorderBrush = Brushes.Gray;
            Code4Button.BorderBrush = Brushes.Gray;
            PrimaryVariableCode.BorderBrush = Brushes.Gray;
            SecondaryVariableCode.BorderBrush = Brushes.Gray;
            ThirdVariableCode.BorderBrush = Brushes.Gray;
            ForthVariabelCode.BorderBrush = Brushes.Gray;

            Variable0UnitClass.BorderBrush = Brushes.Gray;
            Variable1UnitClass.BorderBrush = Brushes.Gray;
            Variable2UnitClass.BorderBrush = Brushes.Gray;
            Variable3UnitClass.BorderBrush = Brushes.Gray;
            Variable0VariableList.BorderBrush = Brushes.Gray;
            Variable1VariableList.BorderBrush = Brushes.Gray;
            Variable2VariableList.BorderBrush = Brushes.Gray;
            Variable3VariableList.BorderBrush = Brushes.Gray;
        }

        /// <summary> Updating the status line, when single commands are send. </summary>
        public void updateStatus()
        {
            //Indsætter indikatorerne I et array.
            Ellipse[] statusArray = new Ellipse[]
            {Status0, Status1, Status2, Status3, Status4, Status5, Status6, Status7};
            // Each of the low eight bits drives one ellipse: a set bit i turns Status i red and a
            // clear bit turns it light gray. For example, 0x11 sets bits 0 and 4, which lights
            // Status0 and Status4 and triggers the additional status read.
            int statusTemp = Convert.ToInt32(MyDll.GetStatusBytes());
            bool moreStatusAvailable = false; //variable to check if the additional status should be send

            //skeifer de 8 indikatorer alt efter om der er bit i statussen.
            for (int i = 0; i <= 7; i++)
            {
                // Math.Pow(2, i) converted to int is the mask for bit i; for i = 3 it is 8.
                if ((statusTemp & Convert.ToInt32(Math.Pow(2, i))) != 0)
                {
                    statusArray[i].Fill = Brushes.Red;
                    if (i == 4)
                        moreStatusAvailable = true;
                }
                else
                    statusArray[i].Fill = Brushes.LightGray;
            }

            // The response length decides how many of the first three boxes are filled. A length
            // of 0 or above 3 leaves all three unchanged. A failure in either handleError check
            // returns with the ellipses already painted.
            if (moreStatusAvailable)
            {
                MyDll.SendLongCommand(48, cardNumber, 0);
                if (!handleError("Read Aditional Status. "))
                    return;
                MyDll.WaitForResponse();

                if (!handleError("Read Aditional Status. "))
                    return;

                // Each byte is shown as uppercase hex, so a byte of 31 appears as "1F".
                UInt32 bytes = MyDll.GetMessageLength();
                switch (bytes)
                {
                    case 3:
                        VariablesAndStatus0.Text = MyDll.GetInteger(0, 1).ToString("X");
                        VariablesAndStatus1.Text = MyDll.GetInteger(1, 1).ToString("X");
                        VariablesAndStatus2.Text = MyDll.GetInteger(2, 1).ToString("X");
                        break;
                    case 2:
                        VariablesAndStatus0.Text = MyDll.GetInteger(0, 1).ToString("X");
                        VariablesAndStatus1.Text = MyDll.GetInteger(1, 1).ToString("X");
                        break;
                    case 1:
                        VariablesAndStatus0.Text = MyDll.GetInteger(0, 1).ToString("X");
                        break;
                }
            }  
        }

        private void deviceUniversalRevison()
        {
            // For revison 5, all additional device variables are disabled
            if (universalCmdRevision == 5)
            {
                // Only revision 5 changes anything here. No method here enables these controls
                // again, and readStatus still writes into them while they are disabled.
                VariablesAndStatus3.IsEnabled = false;
                VariablesAndStatus4.IsEnabled = false;
                VariablesAndStatus5.IsEnabled = false;
                ExtendedStatus.IsEnabled = false;
                StandardizedStatus.IsEnabled = false;
                AnalogOutputsSaturated0.IsEnabled = false; 
                AnalogOutputsSaturated1.IsEnabled = false;
                AnalogOutputsSaturated2.IsEnabled = false;
                AnalogOutputFixed0.IsEnabled = false;
                AnalogOutputFixed1.IsEnabled = false;
                AnalogOutputFixed2.IsEnabled = false;
            }
        }

        // Read Status / Additional Status
        private void ReadStatus_Click(object sender, RoutedEventArgs e)
        {
            // readStatus also sets the cursor back to Arrow on its own failure paths.
            this.Cursor = Cursors.Wait;
            readStatus();
            this.Cursor = Cursors.Arrow;
        }

        private SolidColorBrush GetModbusStatusONBrush()
        {
            // This is the same red that updateStatus uses for a set bit.
            return Brushes.Red;
        }

        private SolidColorBrush GetModbusStatusOFFBrush()
        {
            // This is the same light gray that updateStatus uses for a clear bit.
            return Brushes.LightGray;
        }

        public void updateModbusErrorFlags(uint statusByte2, uint statusByte3)
        {
            // Index i in each array stands for bit i of its status byte. Bit 2 of statusByte2 has
            // no indicator, hence the null entry. Bits 0 and 1 are handled one at a time and the
            // loop starts at 3, so the null slot is never touched. Example: statusByte2 0x09
            // lights MDB_Timeout (bit 0) and MDB_Response_GAP (bit 3).
            Ellipse[] statusArray = new Ellipse[] { MDB_Timeout, MDB_CRC_fault, null, MDB_Response_GAP, MDB_ExceptionV0, MDB_ExceptionV1, MDB_ExceptionV2, MDB_ExceptionV3 };
            // Only bits 0 to 4 of statusByte3 are shown; bits 5 to 7 are ignored.
            Ellipse[] statusArrayStatusByte3 = new Ellipse[] { MDB_ExceptionV4, MDB_ExceptionV5, MDB_ExceptionV6, MDB_ExceptionV7, MDB_ExceptionStatusReg };

            if ((statusByte2 & Convert.ToInt32(Math.Pow(2, 0))) != 0)
            {
                statusArray[0].Fill = GetModbusStatusONBrush();
            }
            else
            {
                statusArray[0].Fill = GetModbusStatusOFFBrush();
            }
            if ((statusByte2 & Convert.ToInt32(Math.Pow(2, 1))) != 0)
            {
                statusArray[1].Fill = GetModbusStatusONBrush();
            }
            else
            {
                statusArray[1].Fill = GetModbusStatusOFFBrush();
            }

            for (int i = 3; i <= 7; i++)
            {
                if ((statusByte2 & Convert.ToInt32(Math.Pow(2, i))) != 0)
                {
                    statusArray[i].Fill = GetModbusStatusONBrush();
                }
                else
                {
                    statusArray[i].Fill = GetModbusStatusOFFBrush();
                }
            }

            for (int i = 0; i <= 4; i++)
            {
                if ((statusByte3 & Convert.ToInt32(Math.Pow(2, i))) != 0)
                {
                    statusArrayStatusByte3[i].Fill = GetModbusStatusONBrush();
                }
                else
                {
                    statusArrayStatusByte3[i].Fill = GetModbusStatusOFFBrush();
                }
            }
        }

        private void readStatus()
        {
            // The 14 boxes take the response bytes in order, from byte 0 in VariablesAndStatus0 to
            // byte 13 in AnalogOutputFixed2.
            TextBox[] texboxStatusArray = new TextBox[]
            {VariablesAndStatus0, VariablesAndStatus1, VariablesAndStatus2, VariablesAndStatus3, VariablesAndStatus4, VariablesAndStatus5,
            ExtendedStatus, StandardizedStatus, AnalogOutputsSaturated0, AnalogOutputsSaturated1, AnalogOutputsSaturated2, 
            AnalogOutputFixed0, AnalogOutputFixed1, AnalogOutputFixed2};


            MyDll.SendLongCommand(48, cardNumber, 0);
            if (!handleError("Read Aditional Status. "))
            {
                this.Cursor = Cursors.Arrow;
                return;
            }
            MyDll.WaitForResponse();
            if (!handleError("Read Aditional Status. "))
            {
                this.Cursor = Cursors.Arrow;
                return;
            }
            
            // One box is written per response byte, so a shorter response leaves the later boxes
            // with their previous text.
            UInt32 bytes = MyDll.GetMessageLength();

            //Since only 14 statusbytes are present
            if (bytes > 14)
                bytes = 14;

            for (int i = 0; i < bytes; i++)
            {
                texboxStatusArray[i].Text = MyDll.GetInteger(Convert.ToUInt32(i), 1).ToString("X");
            }

            // When softwareRevision is 7 or lower, the byte count is also handed to
            // Hart_Command_Handler under command number 48.
            if (softwareRevision <= 7)
            {
                Hart_Command_Handler.setCommandNumber(48);
                Hart_Command_Handler.sendCommand(bytes, "", true);
            }

            // Bytes 2 and 3 of the response drive the Modbus flag indicators. updateStatus then
            // repaints the eight status ellipses, and if bit 4 is set it sends command 48 a second
            // time.
            UInt32 statusByte2 = MyDll.GetInteger(2, 1);
            UInt32 statusByte3 = MyDll.GetInteger(3, 1);
            updateModbusErrorFlags(statusByte2, statusByte3);
            updateStatus();
        }

        private void ResetFlags_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            // Command 38 is sent without the handleError checks used elsewhere. The indicators are
            // repainted only when GetErrorCode returns 0; otherwise they keep their old state and
            // no message is shown.
            MyDll.SendLongCommand(38, cardNumber, 0);
            MyDll.WaitForResponse();
            if (MyDll.GetErrorCode() == 0)
                updateStatus();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// This handler and the ones below mark a user edit. Unless readValues is set, each one
        /// turns its control yellow and raises the changed flag of its device variable, numbered 0
        /// to 3. setAllDeviceVariablePageWhite later clears the colour but not the flag.
        /// </summary>
        private void DeviceVariable0_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable0Changed = true;
                DeviceVariable0.Background = Brushes.Yellow;
            }
        }

        private void ScalingFactorVariable0_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable0Changed = true;
                ScalingFactorVariable0.Background = Brushes.Yellow;
            }
        }

        private void offset0_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable0Changed = true;
                offset0.Background = Brushes.Yellow;
            }
        }

        private void DataTypeDeviceVaribale0_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable0Changed = true;
                DataTypeDeviceVaribale0.BorderBrush = Brushes.Yellow;
            }
        }

        /// <summary>
        /// The handlers with the _1 suffix do the same for device variable 1.
        /// </summary>
        private void DeviceVariable1_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable1Changed = true;
                DeviceVariable1.Background = Brushes.Yellow;
            }
        }

        private void ScalingFactorVariable1_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable1Changed = true;
                ScalingFactorVariable1.Background = Brushes.Yellow;
            }
        }

        private void offset1_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable1Changed = true;
                offset1.Background = Brushes.Yellow;
            }
        }

        private void DataTypeDeviceVaribale1_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable1Changed = true;
                DataTypeDeviceVaribale1.BorderBrush = Brushes.Yellow;
            }
        }

        /// <summary>
        /// Device variable 2 follows the same pattern as variables 0 and 1.
        /// </summary>
        private void DeviceVariable2_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable2Changed = true;
                DeviceVariable2.Background = Brushes.Yellow;
            }
        }

        private void ScalingFactorVariable2_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable2Changed = true;
                ScalingFactorVariable2.Background = Brushes.Yellow;
            }
        }

        private void offset2_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable2Changed = true;
                offset2.Background = Brushes.Yellow;
            }
        }

        private void DataTypeDeviceVaribale2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable2Changed = true;
                DataTypeDeviceVaribale2.BorderBrush = Brushes.Yellow;
            }
        }

        /// <summary>
        /// Device variable 3 follows the same pattern.
        /// </summary>
        private void DeviceVariable3_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable3Changed = true;
                DeviceVariable3.Background = Brushes.Yellow;
            }
        }

        private void ScalingFactorVariable3_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable3Changed = true;
                ScalingFactorVariable3.Background = Brushes.Yellow;
            }
        }

        private void offset3_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable3Changed = true;
                offset3.Background = Brushes.Yellow;
            }
        }

        private void DataTypeDeviceVaribale3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
            {
                deviceVariable3Changed = true;
                DataTypeDeviceVaribale3.BorderBrush = Brushes.Yellow;
            }
        }

        /// <summary>
        /// A selection in a variable list raises that variable's classUnit flag instead of its
        /// deviceVariable flag.
        /// </summary>
        private void Variable0VariableList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
            {
                classUnitDeviceVariable0Changed = true;
                Variable0VariableList.BorderBrush = Brushes.Yellow;
            }
        }

        private void Variable1VariableList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
            {
                classUnitDeviceVariable1Changed = true;
                Variable1VariableList.BorderBrush = Brushes.Yellow;
            }
        }

        private void Variable2VariableList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
            {
                classUnitDeviceVariable2Changed = true;
                Variable2VariableList.BorderBrush = Brushes.Yellow;
            }
        }

        private void Variable3VariableList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!readValues)
            {
                classUnitDeviceVariable3Changed = true;
                Variable3VariableList.BorderBrush = Brushes.Yellow;
            }
        }

        /// <summary>
        /// Code3Button and Code4Button share the single functionCodeChanged flag. Checking either
        /// one marks it yellow and sets the other back to gray, so only the latest choice shows as
        /// changed.
        /// </summary>
        private void Code3Button_Checked(object sender, RoutedEventArgs e)
        {
            if (!readValues)
            {
                functionCodeChanged = true;
                Code3Button.BorderBrush = Brushes.Yellow;
                Code4Button.BorderBrush = Brushes.Gray;
            }
        }

        private void Code4Button_Checked(object sender, RoutedEventArgs e)
        {
            if (!readValues)
            {
                functionCodeChanged = true;
                Code3Button.BorderBrush = Brushes.Gray;
                Code4Button.BorderBrush = Brushes.Yellow;
            }
        }

        /// <summary>
        /// The sensor limit boxes are only coloured yellow; unlike the device variable handlers,
        /// they raise no changed flag.
        /// </summary>
        private void UpperSeonsorLimitText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
            {
                UpperSeonsorLimitText.Background = Brushes.Yellow;
            }
        }

        private void LowerSensonLimitText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!readValues)
            {
                LowerSensonLimitText.Background = Brushes.Yellow;
            }
        }
    }
}

/*
 * Reads a T210-family card's Modbus, device-variable, range and sensor-limit settings into
 * MainWindow2 controls, and writes edited controls back to the card. Most MyDll exchanges follow
 * one pattern: fill the request buffer by offset, call SendLongCommand, check handleError, call
 * WaitForResponse, check again, then read the response buffer by offset. The unit-class combos are
 * filled from listOfUnits in list order, and the read and write methods use a combo's
 * SelectedIndex directly as an index into listOfUnits.unitList. modbusApply sends its Modbus
 * writes between command 141 with 0 and command 141 with 1. savePreConfig reads current settings
 * through Hart_Command_Handler and saves them as a text preset of write-command blocks, inside the
 * same 141 pair.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.IO;
using System.Windows.Input;
using System.Windows.Controls;

namespace BrivaNia
{
    /// <summary>
    /// Keeps no device values of its own. Every value lives either in the MyDll buffers or in
    /// controls on the MainWindow2 passed to the constructor.
    /// </summary>
    class T210Class
    {
        /// <summary>
        /// Its controls are the input for writes and the target for reads. It also supplies
        /// cardNumber, cardType, softwareRevision and handleError, which every exchange uses.
        /// </summary>
        private MainWindow2 mainWindow2pointer;
        /// <summary>
        /// Item i of each VariableN UnitClass combo stands for unitList[i]. The write methods
        /// depend on this when they index unitList by SelectedIndex.
        /// </summary>
        private ListOfUnitsClass listOfUnits;

        public T210Class(MainWindow2 mainWindow2, ListOfUnitsClass listOfUnits)
        {
            mainWindow2pointer = mainWindow2;
            this.listOfUnits = listOfUnits;
        }

        /// <summary>
        /// Uses the T310H7 support table only for a T210_CTRL card at HART universal command
        /// revision 7. Every other combination gets the T210 table, for example T210_CTRL at
        /// revision 5, or a T210_WC at any revision.
        /// </summary>
        public void fillDeviceVariablePage()
        {
            if (mainWindow2pointer.cardType == CardType.T210_CTRL && GlobalVar.HARTuniversalCmdRevision == 7)
            {
                fillDeviceVariablePage_T310H7();
            }
            else
            {
                fillDeviceVariablePage_T210();
            }
        }

        /// <summary>
        /// Appends one item per unit class to each of the four class combos, in unitList order. The
        /// combos are not cleared first, so item positions match unitList indexes only when the
        /// combos start empty. Unsupported classes still get an item, with the Not Supported
        /// suffix, so positions never shift.
        /// </summary>
        public void fillDeviceVariablePage_T210()
        {
            for(int i =0; i < listOfUnits.unitList.Count; i++)
            {
                // A class is plain only if it matches one of these indexes: 0–6, 8–10, 17, 18, 20
                // or 27. For example, i = 7 passes every test and gets the suffix. i = 8 fails the
                // test for 8 and is added as plain text.
                if (i != 0 && i != 1 && i != 2 && i != 3 && i != 4 && i != 5 && i != 6 && i != 8 && i != 9 && i != 10 && i != 17 && i != 18 && i != 20 && 
                    i != 27)
                {
                    mainWindow2pointer.Variable0UnitClass.Items.Add(listOfUnits.unitList[i].type + ":  Not Supported");
                    mainWindow2pointer.Variable1UnitClass.Items.Add(listOfUnits.unitList[i].type + ":  Not Supported");
                    mainWindow2pointer.Variable2UnitClass.Items.Add(listOfUnits.unitList[i].type + ":  Not Supported");
                    mainWindow2pointer.Variable3UnitClass.Items.Add(listOfUnits.unitList[i].type + ":  Not Supported");
                }
                else
                {
                    mainWindow2pointer.Variable0UnitClass.Items.Add(listOfUnits.unitList[i].type);
                    mainWindow2pointer.Variable1UnitClass.Items.Add(listOfUnits.unitList[i].type);
                    mainWindow2pointer.Variable2UnitClass.Items.Add(listOfUnits.unitList[i].type);
                    mainWindow2pointer.Variable3UnitClass.Items.Add(listOfUnits.unitList[i].type);
                }
            }
        }

        /// <summary>
        /// Same layout as fillDeviceVariablePage_T210, but with a different supported set: 0–3, 9,
        /// 10, 17, 18, 20, 24 and 27–29. Index 4, plain on the T210 page, carries the Not Supported
        /// suffix here. Index 24, suffixed there, is plain here.
        /// </summary>
        public void fillDeviceVariablePage_T310H7()
        {
            for (int i = 0; i < listOfUnits.unitList.Count; i++)
            {
                if (i != 0 && i != 1 && i != 2 && i != 3 &&
                    i != 9 && i != 10 && i != 17 && 
                    i != 18 && i != 20
                    && i != 24 && i != 27 && i != 28
                    && i != 29)
                {
                    mainWindow2pointer.Variable0UnitClass.Items.Add(listOfUnits.unitList[i].type + ":  Not Supported");
                    mainWindow2pointer.Variable1UnitClass.Items.Add(listOfUnits.unitList[i].type + ":  Not Supported");
                    mainWindow2pointer.Variable2UnitClass.Items.Add(listOfUnits.unitList[i].type + ":  Not Supported");
                    mainWindow2pointer.Variable3UnitClass.Items.Add(listOfUnits.unitList[i].type + ":  Not Supported");
                }
                else
                {
                    mainWindow2pointer.Variable0UnitClass.Items.Add(listOfUnits.unitList[i].type);
                    mainWindow2pointer.Variable1UnitClass.Items.Add(listOfUnits.unitList[i].type);
                    mainWindow2pointer.Variable2UnitClass.Items.Add(listOfUnits.unitList[i].type);
                    mainWindow2pointer.Variable3UnitClass.Items.Add(listOfUnits.unitList[i].type);
                }
            }
        }


        /// <summary>
        /// Reads four groups in turn into the controls: variable codes (command 50), the four
        /// device-variable settings (command 143 with index 0–3), classes and units (command 140),
        /// and the Modbus function code (command 214). A failed send or wait returns at once.
        /// Groups already read stay on screen and later groups keep their old values.
        /// </summary>
        public void fillDeviceVariables()
        {
            // The last argument matches the number of request bytes set before the call. For
            // example, setDeviceVariable0 fills bytes 0–11 and passes 12. Command 50 takes no
            // request bytes, so 0 is passed.
            MyDll.SendLongCommand(50, mainWindow2pointer.cardNumber, 0);
            if (!mainWindow2pointer.handleError("")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("")) return;
            
            // Response bytes 0–3 hold one one-byte code per variable. The primary code is used as
            // a combo index without any translation.
            mainWindow2pointer.PrimaryVariableCode.SelectedIndex = Convert.ToInt32(MyDll.GetInteger(0, 1));
            uint variableCode = MyDll.GetInteger(1, 1);
            // The value 0xFA has no combo position of its own and is shown as index 4.
            // writeTransmitterVariableCodes turns index 4 back into 0xFA, so a read followed by a
            // write keeps the device value.
            if (variableCode != 0xFA)
            {
                mainWindow2pointer.SecondaryVariableCode.SelectedIndex = Convert.ToInt32(variableCode);
            }
            else
            {
                mainWindow2pointer.SecondaryVariableCode.SelectedIndex = 4;
            }

            variableCode = MyDll.GetInteger(2, 1);

            if (variableCode != 0xFA)
            {
                mainWindow2pointer.ThirdVariableCode.SelectedIndex = Convert.ToInt32(variableCode);
            }
            else
            {
                mainWindow2pointer.ThirdVariableCode.SelectedIndex = 4;
            }

            variableCode = MyDll.GetInteger(3, 1);

            if (variableCode != 0xFA)
            {
                mainWindow2pointer.ForthVariabelCode.SelectedIndex = Convert.ToInt32(variableCode);
            }
            else
            {
                mainWindow2pointer.ForthVariabelCode.SelectedIndex = 4;
            }


            // Request byte 0 picks which device variable command 143 reports. The same one-byte
            // request is rebuilt below for indexes 1, 2 and 3, and each reply overwrites the
            // buffer the previous one used.
            MyDll.SetInteger(0, 1, 0);
            MyDll.SendLongCommand(143, mainWindow2pointer.cardNumber, 1);
            if (!mainWindow2pointer.handleError("")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("")) return;

            // Response layout: a two-byte value at 0, a one-byte data type at 2 used as a combo
            // index, a float scaling factor at 3–6 and, from software revision 7, a float offset
            // at 8.
            mainWindow2pointer.DeviceVariable0.Text = "" + MyDll.GetInteger(0, 2);
            mainWindow2pointer.DataTypeDeviceVaribale0.SelectedIndex = Convert.ToInt32(MyDll.GetInteger(2, 1));
            mainWindow2pointer.ScalingFactorVariable0.Text = "" + MyDll.GetFloat(3);
            // Below revision 7 the offset box is left as it was, not cleared.
            if (mainWindow2pointer.softwareRevision >= 7)
            {
                mainWindow2pointer.offset0.Text = "" + MyDll.GetFloat(8);
            }

            MyDll.SetInteger(0, 1, 1);
            MyDll.SendLongCommand(143, mainWindow2pointer.cardNumber, 1);
            if (!mainWindow2pointer.handleError("")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("")) return;

            mainWindow2pointer.DeviceVariable1.Text = "" + MyDll.GetInteger(0, 2);
            mainWindow2pointer.DataTypeDeviceVaribale1.SelectedIndex = Convert.ToInt32(MyDll.GetInteger(2, 1));
            mainWindow2pointer.ScalingFactorVariable1.Text = "" + MyDll.GetFloat(3);
            if (mainWindow2pointer.softwareRevision >= 7)
            {
                mainWindow2pointer.offset1.Text = "" + MyDll.GetFloat(8);
            }

            MyDll.SetInteger(0, 1, 2);
            MyDll.SendLongCommand(143, mainWindow2pointer.cardNumber, 1);
            if (!mainWindow2pointer.handleError("")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("")) return;

            mainWindow2pointer.DeviceVariable2.Text = "" + MyDll.GetInteger(0, 2);
            mainWindow2pointer.DataTypeDeviceVaribale2.SelectedIndex = Convert.ToInt32(MyDll.GetInteger(2, 1));
            mainWindow2pointer.ScalingFactorVariable2.Text = "" + MyDll.GetFloat(3);
            if (mainWindow2pointer.softwareRevision >= 7)
            {
                mainWindow2pointer.offset2.Text = "" + MyDll.GetFloat(8);
            }

            MyDll.SetInteger(0, 1, 3);
            MyDll.SendLongCommand(143, mainWindow2pointer.cardNumber, 1);
            if (!mainWindow2pointer.handleError("")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("")) return;


            mainWindow2pointer.DeviceVariable3.Text = "" + MyDll.GetInteger(0, 2);
            mainWindow2pointer.DataTypeDeviceVaribale3.SelectedIndex = Convert.ToInt32(MyDll.GetInteger(2, 1));
            mainWindow2pointer.ScalingFactorVariable3.Text = "" + MyDll.GetFloat(3);
            if (mainWindow2pointer.softwareRevision >= 7)
            {
                mainWindow2pointer.offset3.Text = "" + MyDll.GetFloat(8);
            }

            // The response holds four class/unit pairs. Each class sits at an even offset (0, 2,
            // 4, 6) and its unit at the next odd offset.
            MyDll.SendLongCommand(140, mainWindow2pointer.cardNumber, 8);
            if (!mainWindow2pointer.handleError("")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("")) return;

            // Variable 0 takes its unit from byte 1 and its class from byte 0.
            uint unitID = MyDll.GetInteger(1, 1);
            uint classCode = MyDll.GetInteger(0, 1);
            int indexClass;
            int indexList;

            // An unknown class code makes FindIndex return -1. That clears the class selection,
            // and then unitList[-1] throws. The empty catch ends the block at that point, so later
            // variables keep their old selections, but command 214 is still read.
            try
            {
                indexClass = listOfUnits.unitList.FindIndex(a => a.typeNumber == classCode);
                mainWindow2pointer.Variable0UnitClass.SelectedIndex = indexClass;

                // Searches the class's units for the reported unitID. The loop does not stop at a
                // match, so if IDs repeat, the last match is selected. If nothing matches, the
                // unit selection is left unchanged.
                for (indexList = 0; indexList < listOfUnits.unitList[indexClass].types.Count; indexList++)
                {
                    if (listOfUnits.unitList[indexClass].types[indexList].unitID == unitID)
                    {
                        mainWindow2pointer.Variable0VariableList.SelectedIndex = indexList;
                    }
                }


                // Variable 1 uses byte 3 for the unit and byte 2 for the class. Variables 2 and 3
                // follow at 5/4 and 7/6.
                unitID = MyDll.GetInteger(3, 1);
                classCode = MyDll.GetInteger(2, 1);
                indexClass = listOfUnits.unitList.FindIndex(a => a.typeNumber == classCode);
                mainWindow2pointer.Variable1UnitClass.SelectedIndex = indexClass;

                for (indexList = 0; indexList < listOfUnits.unitList[indexClass].types.Count; indexList++)
                {
                    if (listOfUnits.unitList[indexClass].types[indexList].unitID == unitID)
                    {
                        mainWindow2pointer.Variable1VariableList.SelectedIndex = indexList;
                    }
                }

                unitID = MyDll.GetInteger(5, 1);
                classCode = MyDll.GetInteger(4, 1);
                indexClass = listOfUnits.unitList.FindIndex(a => a.typeNumber == classCode);
                mainWindow2pointer.Variable2UnitClass.SelectedIndex = indexClass;


                for (indexList = 0; indexList < listOfUnits.unitList[indexClass].types.Count; indexList++)
                {
                    if (listOfUnits.unitList[indexClass].types[indexList].unitID == unitID)
                    {
                        mainWindow2pointer.Variable2VariableList.SelectedIndex = indexList;
                    }
                }


                unitID = MyDll.GetInteger(7, 1);
                classCode = MyDll.GetInteger(6, 1);
                indexClass = listOfUnits.unitList.FindIndex(a => a.typeNumber == classCode);
                mainWindow2pointer.Variable3UnitClass.SelectedIndex = indexClass;

                for (indexList = 0; indexList < listOfUnits.unitList[indexClass].types.Count; indexList++)
                {
                    if (listOfUnits.unitList[indexClass].types[indexList].unitID == unitID)
                    {
                        mainWindow2pointer.Variable3VariableList.SelectedIndex = indexList;
                    }
                }
            }
            catch { }

            MyDll.SendLongCommand(214, mainWindow2pointer.cardNumber, 0);
            if (!mainWindow2pointer.handleError("")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("")) return;

            // Function code 3 checks Code3Button. Any other value, not only 4, checks Code4Button.
            uint functionCode = MyDll.GetInteger(0, 1);
            if ( functionCode == 3)
            {
                mainWindow2pointer.Code3Button.IsChecked = true;
            }
            else
            {
                mainWindow2pointer.Code4Button.IsChecked = true;
            }
        }


        /// <summary>
        /// Command 204 reports the CRC byte order in one byte: 0 selects CrcLowHigh and any other
        /// value selects CrcHighLow. writeCRCOrder sends this same encoding with command 205.
        /// </summary>
        public void readCRCOrder()
        {
            MyDll.SendLongCommand(204, mainWindow2pointer.cardNumber, 0);
            if (!mainWindow2pointer.handleError("Read CRC order: ")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("Read CRC order: ")) return;

            if (MyDll.GetInteger(0, 1) == 0)
            {
                mainWindow2pointer.CrcLowHigh.IsChecked = true;
            }
            else
            {
                mainWindow2pointer.CrcHighLow.IsChecked = true;
            }
        }

        /// <summary>
        /// The command 202 response carries the baud rate as two bytes at 0, then parity, data
        /// bits, stop bits and interface at bytes 2–5. This is the layout writeModbusSettings sends
        /// with command 203. The card type and HART revision decide how much of it is shown.
        /// </summary>
        public void readModbusSettings()
        {
            MyDll.SendLongCommand(202, mainWindow2pointer.cardNumber, 0);
            if (!mainWindow2pointer.handleError("Read Modbus Settings: ")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("Read Modbus Settings: ")) return;

            uint data = MyDll.GetInteger(0, 2);

            // T210_CTRL at revision 5 offers only the baud rate. The baud list is rebuilt with
            // 9600 and 19200, and the parity, data-bit, stop-bit and interface controls and their
            // labels are disabled and hidden.
            if (mainWindow2pointer.cardType == CardType.T210_CTRL && GlobalVar.HARTuniversalCmdRevision == 5)
            {
                mainWindow2pointer.modbusBaudrat.Items.Clear();
                mainWindow2pointer.modbusBaudrat.Items.Add(9600);
                mainWindow2pointer.modbusBaudrat.Items.Add(19200);
                // A baud rate other than 9600 or 19200 leaves the previous selection in place, and
                // with the list just rebuilt that may be no selection at all.
                if (data == 9600)
                {
                    mainWindow2pointer.modbusBaudrat.SelectedIndex = 0;
                }
                else if (data == 19200)
                {
                    mainWindow2pointer.modbusBaudrat.SelectedIndex = 1;
                }
                mainWindow2pointer.modbusInterface.IsEnabled = false;
                mainWindow2pointer.modbusInterface.Visibility = System.Windows.Visibility.Hidden;

                mainWindow2pointer.modbusParity.IsEnabled = false;
                mainWindow2pointer.modbusParity.Visibility = System.Windows.Visibility.Hidden;

                mainWindow2pointer.modbusDataBits.IsEnabled = false;
                mainWindow2pointer.modbusDataBits.Visibility = System.Windows.Visibility.Hidden;

                mainWindow2pointer.modbusStopBits.IsEnabled = false;
                mainWindow2pointer.modbusStopBits.Visibility = System.Windows.Visibility.Hidden;


                mainWindow2pointer.InterfaceLabel.Visibility = System.Windows.Visibility.Hidden;
                mainWindow2pointer.ParityLabel.Visibility = System.Windows.Visibility.Hidden;
                mainWindow2pointer.StopBitsLabel.Visibility = System.Windows.Visibility.Hidden;
                mainWindow2pointer.DataBitsLabel.Visibility = System.Windows.Visibility.Hidden;

            }
            
            else if (mainWindow2pointer.cardType == CardType.T210_CTRL || mainWindow2pointer.cardType == CardType.T210_WC)
            {
                mainWindow2pointer.modbusBaudrat.Items.Clear();
                mainWindow2pointer.modbusBaudrat.Items.Add(9600);
                mainWindow2pointer.modbusBaudrat.Items.Add(19200);
                if (data == 9600)
                {
                    mainWindow2pointer.modbusBaudrat.SelectedIndex = 0;
                }
                else if (data == 19200)
                {
                    mainWindow2pointer.modbusBaudrat.SelectedIndex = 1;
                }
                mainWindow2pointer.modbusInterface.IsEnabled = false;

                mainWindow2pointer.modbusParity.Items.Clear();
                mainWindow2pointer.modbusParity.Items.Add("Odd");
                mainWindow2pointer.modbusParity.Items.Add("Even");
                mainWindow2pointer.modbusParity.Items.Add("None");
                // The parity byte indexes Odd, Even, None in that order, so 0 shows Odd and 2
                // shows None.
                mainWindow2pointer.modbusParity.SelectedIndex = Convert.ToInt32(MyDll.GetInteger(2, 1));
                
                uint dataDataBits = MyDll.GetInteger(3, 1);

                // Data bits 7 and 8 map to indexes 0 and 1, and stop bits 1 and 2 map the same
                // way. Any other value keeps the previous selection. writeModbusSettings applies
                // the reverse mapping.
                if (dataDataBits == 7)
                {
                    mainWindow2pointer.modbusDataBits.SelectedIndex = 0;
                } 
                else if (dataDataBits == 8)
                {
                    mainWindow2pointer.modbusDataBits.SelectedIndex = 1;
                }

                uint dataStopBits = MyDll.GetInteger(4, 1);

                if (dataStopBits == 1)
                {
                    mainWindow2pointer.modbusStopBits.SelectedIndex = 0;
                }
                else if (dataStopBits == 2)
                {
                    mainWindow2pointer.modbusStopBits.SelectedIndex = 1;
                }
            }
            else
            {

                // For example, 38400 selects index 4. Any value outside the six listed, such as
                // 115200, selects index 6.
                if (data == 2400)
                {
                    mainWindow2pointer.modbusBaudrat.SelectedIndex = 0;
                }
                else if (data == 4800)
                {
                    mainWindow2pointer.modbusBaudrat.SelectedIndex = 1;
                }
                else if (data == 9600)
                {
                    mainWindow2pointer.modbusBaudrat.SelectedIndex = 2;
                }
                else if (data == 19200)
                {
                    mainWindow2pointer.modbusBaudrat.SelectedIndex = 3;
                }
                else if (data == 38400)
                {
                    mainWindow2pointer.modbusBaudrat.SelectedIndex = 4;
                }
                else if (data == 57600)
                {
                    mainWindow2pointer.modbusBaudrat.SelectedIndex = 5;
                }
                else
                {
                    mainWindow2pointer.modbusBaudrat.SelectedIndex = 6;
                }

                // No parity list is built on this path, so the byte indexes whatever items the
                // combo already holds.
                mainWindow2pointer.modbusParity.SelectedIndex = Convert.ToInt32(MyDll.GetInteger(2, 1));

                uint dataDataBits = MyDll.GetInteger(3, 1);

                if (dataDataBits == 7)
                {
                    mainWindow2pointer.modbusDataBits.SelectedIndex = 0;
                }
                else if (dataDataBits == 8)
                {
                    mainWindow2pointer.modbusDataBits.SelectedIndex = 1;
                }

                uint dataStopBits = MyDll.GetInteger(4, 1);

                if (dataStopBits == 1)
                {
                    mainWindow2pointer.modbusStopBits.SelectedIndex = 0;
                }
                else if (dataStopBits == 2)
                {
                    mainWindow2pointer.modbusStopBits.SelectedIndex = 1;
                }
            }
            
            // Runs after every branch, including the revision-5 branch where the interface combo
            // has just been hidden.
            mainWindow2pointer.modbusInterface.SelectedIndex = Convert.ToInt32(MyDll.GetInteger(5, 1));
        }

        /// <summary>
        /// Command 146 reports the PV range source in byte 0 and the register option in byte 1. If
        /// the source is index 1, both range values are read over Modbus. Otherwise the main
        /// window's URV and LRV are shown and the register inputs are turned off.
        /// </summary>
        public void getRangeConfigurations()
        {
            MyDll.SendLongCommand(146, mainWindow2pointer.cardNumber, 0);
            if (!mainWindow2pointer.handleError("")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("")) return;

            // Any exception from these two assignments is ignored, so the enabling logic below
            // still runs.
            try
            {
                mainWindow2pointer.PVRangeSource.SelectedIndex = Convert.ToInt32(MyDll.GetInteger(0, 1));
                mainWindow2pointer.PVRegisterOption.SelectedIndex = Convert.ToInt32(MyDll.GetInteger(1, 1));
            }
            catch { }

            // Reads the same response byte again. Nothing has been sent since command 146, so the
            // buffer still holds its reply. Option 1 disables both range value boxes.
            if (MyDll.GetInteger(1, 1) == 1)
            {
                mainWindow2pointer.UpperRangeValueText.IsEnabled = false;
                mainWindow2pointer.LowerRangeValueText.IsEnabled = false;
            }

            // Decided by the combo value set above, so it follows the device value unless that
            // assignment threw.
            if (mainWindow2pointer.PVRangeSource.SelectedIndex == 1)
            {   
                // If MainWindow2 fails to read the register address, nothing below runs, and the
                // range boxes keep their earlier text.
                if (!mainWindow2pointer.getModbusRegisterAddress()) return;

                // The placeholders are written before the two reads. If either read fails, the
                // boxes show n/c rather than stale numbers.
                mainWindow2pointer.PVUpperRange.Text = "n/c";
                mainWindow2pointer.PVLowerRange.Text = "n/c";


                // Command 148 returns the upper value and command 150 the lower. Both take request
                // byte 0 = 0 and answer with a float at offset 1.
                MyDll.SetInteger(0, 1, 0);
                MyDll.SendLongCommand(148, mainWindow2pointer.cardNumber, 1);
                if (!mainWindow2pointer.handleError("No Connection on Modbus.")) return;
                MyDll.WaitForResponse();
                if (!mainWindow2pointer.handleError("No Connection on Modbus.")) return;


                mainWindow2pointer.PVUpperRange.Text = "" + MyDll.GetFloat(1);


                MyDll.SetInteger(0, 1, 0);
                MyDll.SendLongCommand(150, mainWindow2pointer.cardNumber, 1);
                if (!mainWindow2pointer.handleError("No Connection on Modbus.")) return;
                MyDll.WaitForResponse();
                if (!mainWindow2pointer.handleError("No Connection on Modbus.")) return;

                mainWindow2pointer.PVLowerRange.Text = "" + MyDll.GetFloat(1);


            }
            else
            {
                // Non-Modbus source: the register option and the register address boxes are
                // disabled and set to 0, and the value boxes and unit selector are enabled.
                // writeRangeConfig checks ModbusUpperRangeRegister.IsEnabled, so after this branch
                // it sends nothing.
                mainWindow2pointer.PVRegisterOption.IsEnabled = false;
                mainWindow2pointer.PVUpperRange.Text = mainWindow2pointer.URV + " ";
                mainWindow2pointer.PVLowerRange.Text = mainWindow2pointer.LRV + " ";
                mainWindow2pointer.ModbusUpperRangeRegister.Text = "0";
                mainWindow2pointer.ModbusLowerRangeRegister.Text = "0";

                mainWindow2pointer.UpperRangeValueText.IsEnabled = true;
                mainWindow2pointer.LowerRangeValueText.IsEnabled = true;
                mainWindow2pointer.SelectedUnit.IsEnabled = true;
                mainWindow2pointer.ModbusUpperRangeRegister.IsEnabled = false;
                mainWindow2pointer.ModbusLowerRangeRegister.IsEnabled = false;

            }
        }

        /// <summary>
        /// Sends 141 with 0, then the address and response time, CRC order and serial settings,
        /// then 141 with 1, then refreshes the status. Only a failure in the two 141 exchanges
        /// stops the sequence. The three inner methods report their own errors and return normally,
        /// so a rejected address does not stop the CRC and serial settings from being sent.
        /// </summary>
        public void modbusApply()
        {
            MyDll.SetInteger(0, 1, 0);
            MyDll.SendLongCommand(141, mainWindow2pointer.cardNumber, 1);
            if (!mainWindow2pointer.handleError("Configuration mode: ")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("Configuration mode: ")) return;

            modbusConfig();
            writeCRCOrder();
            writeModbusSettings();

            MyDll.SetInteger(0, 1, 1);
            MyDll.SendLongCommand(141, mainWindow2pointer.cardNumber, 1);
            if (!mainWindow2pointer.handleError("Configuration mode: ")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("Configuration mode: ")) return;

            // Reached only when both 141 exchanges succeed.
            mainWindow2pointer.updateStatus();
        }

        /// <summary>
        /// Parses the response time and address from their text boxes and sends them with commands
        /// 210 and 201, writing each echoed value back into its box. The catch covers the whole
        /// block, so an exception from a DLL call also shows Invalid input, and any value already
        /// sent stays sent.
        /// </summary>
        public void modbusConfig()
        {
            try
            {
                uint deviceResponse = Convert.ToUInt32(mainWindow2pointer.ModbusDeviceResponse.Text);
                uint address = Convert.ToUInt32(mainWindow2pointer.ModbusAddres.Text);

                // Clamps the response time to 80–5000. For example, 50 becomes 80, 6000 becomes
                // 5000, and 200 is sent unchanged.
                if (deviceResponse <80)
                {
                    deviceResponse = 80;

                }else if (deviceResponse > 5000) 
                {
                    deviceResponse = 5000;

                }

                // The value is two bytes, so the request length is 2. The box then shows the value
                // from the response, not the typed one.
                MyDll.SetInteger(0, 2, deviceResponse);
                MyDll.SendLongCommand(210, mainWindow2pointer.cardNumber, 2);
                if (!mainWindow2pointer.handleError("")) return;
                MyDll.WaitForResponse();
                if (!mainWindow2pointer.handleError("")) return;

                mainWindow2pointer.ModbusDeviceResponse.Text = "" + MyDll.GetInteger(0, 2);
                // The white background comes back only after the device answered. An earlier
                // return leaves the background as it was.
                mainWindow2pointer.ModbusDeviceResponse.Background = Brushes.White;


                // The address is a single request byte sent with command 201. The echoed byte
                // replaces the typed text.
                MyDll.SetInteger(0, 1, address);
                MyDll.SendLongCommand(201, mainWindow2pointer.cardNumber, 1);
                if (!mainWindow2pointer.handleError("")) return;
                MyDll.WaitForResponse();
                if (!mainWindow2pointer.handleError("")) return;

                mainWindow2pointer.ModbusAddres.Text = "" + MyDll.GetInteger(0, 1);
                mainWindow2pointer.ModbusAddres.Background = Brushes.White;
                
            }
            catch
            {
                MessageBox.Show("Invalid input");
            }
        }

        /// <summary>
        /// Encodes CrcLowHigh as 0 and anything else, including neither button checked, as 1. This
        /// is the encoding readCRCOrder decodes.
        /// </summary>
        public void writeCRCOrder()
        {
            if (mainWindow2pointer.CrcLowHigh.IsChecked == true)
            {
                MyDll.SetInteger(0, 1, 0);
            }
            else
            {
                MyDll.SetInteger(0, 1, 1);
            }
            
            MyDll.SendLongCommand(205, mainWindow2pointer.cardNumber, 1);
            if (!mainWindow2pointer.handleError("CRC Write: ")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("CRC Write: ")) return;

            // The radio buttons are set from the device's reply, not from the value sent, so the
            // screen shows what the card reports.
            if (MyDll.GetInteger(0, 1) == 0)
            {
                mainWindow2pointer.CrcLowHigh.IsChecked = true;
            }
            else
            {
                mainWindow2pointer.CrcHighLow.IsChecked = true;
            }

            // Gray borders are set only on success. A failed exchange returns before reaching this
            // line.
            mainWindow2pointer.CrcLowHigh.BorderBrush = Brushes.Gray;
            mainWindow2pointer.CrcHighLow.BorderBrush = Brushes.Gray;
        }

        /// <summary>
        /// Builds the six-byte request for command 203 in the layout readModbusSettings parses. The
        /// baud rate is parsed from the combo's text, so its items must read as numbers, such as
        /// 9600.
        /// </summary>
        public void writeModbusSettings()
        {
            MyDll.SetInteger(0, 2, Convert.ToUInt32(mainWindow2pointer.modbusBaudrat.Text));
            
            // T210_CTRL at revision 5 fills only the two baud bytes. On that path bytes 2–5 are
            // not set in this method, but the request length stays 6.
            if (mainWindow2pointer.cardType == CardType.T210 || mainWindow2pointer.cardType == CardType.T210_WC || (mainWindow2pointer.cardType == CardType.T210_CTRL && GlobalVar.HARTuniversalCmdRevision != 5))
            {
                // Parity index 0, 1 or 2 is sent as is. Data-bits index 0 sends 7 and any other
                // index sends 8. Stop-bits index 0 sends 1 and any other index sends 2.
                MyDll.SetInteger(2, 1, Convert.ToUInt32(mainWindow2pointer.modbusParity.SelectedIndex));

                if (mainWindow2pointer.modbusDataBits.SelectedIndex == 0)
                {
                    MyDll.SetInteger(3, 1, 7);
                }
                else
                {
                    MyDll.SetInteger(3, 1, 8);
                }

                if (mainWindow2pointer.modbusStopBits.SelectedIndex == 0)
                {
                    MyDll.SetInteger(4, 1, 1);
                }
                else
                {
                    MyDll.SetInteger(4, 1, 2);
                }
                MyDll.SetInteger(5, 1, Convert.ToUInt32(mainWindow2pointer.modbusInterface.SelectedIndex));
            }

            MyDll.SendLongCommand(203, mainWindow2pointer.cardNumber, 6);
            if (!mainWindow2pointer.handleError("Write Modbus Settings: ")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("Write Modbus Settings: ")) return;

            // The borders go back to gray only after both checks pass.
            mainWindow2pointer.modbusBaudrat.BorderBrush = Brushes.Gray;
            mainWindow2pointer.modbusInterface.BorderBrush = Brushes.Gray;
            mainWindow2pointer.modbusParity.BorderBrush = Brushes.Gray;
            mainWindow2pointer.modbusDataBits.BorderBrush = Brushes.Gray;
            mainWindow2pointer.modbusStopBits.BorderBrush = Brushes.Gray;

        }

        /// <summary>
        /// Writes device variable 0 with command 134 as a 12-byte request: the two-byte value at 0,
        /// the data-type index at 2, the float scaling factor at 3–6, the variable index at 7 and
        /// the float offset at 8–11. A parse failure shows a message and sends nothing. The other
        /// three setDeviceVariable methods differ only in their controls and in byte 7.
        /// </summary>
        public void setDeviceVariable0()
        {
            uint deviceVariable;
            float deviceScalingFactor;
            float offset;

            try
            {
                deviceVariable = Convert.ToUInt32(mainWindow2pointer.DeviceVariable0.Text);
                // Convert.ToSingle uses the current culture, so the decimal separator typed must
                // match that culture.
                deviceScalingFactor = Convert.ToSingle(mainWindow2pointer.ScalingFactorVariable0.Text);
                // The offset is parsed and sent only for CardType.T210 at software revision 7 or
                // later. Otherwise bytes 8–11 are not set here, though the length passed stays 12.
                if (mainWindow2pointer.softwareRevision >= 7 && mainWindow2pointer.cardType == CardType.T210)
                {
                    offset = Convert.ToSingle(mainWindow2pointer.offset0.Text);
                }
                else
                {
                    offset = 0;
                }
            }
            catch
            {
                MessageBox.Show("Invalid input Device variable 0");
                return;
            }

            MyDll.SetInteger(0, 2, deviceVariable);
            MyDll.SetInteger(2, 1, Convert.ToUInt32(mainWindow2pointer.DataTypeDeviceVaribale0.SelectedIndex));
            MyDll.SetFloat(3, deviceScalingFactor);
            // Byte 7 selects the device variable, here 0.
            MyDll.SetInteger(7, 1, 0);

            if (mainWindow2pointer.softwareRevision >= 7 && mainWindow2pointer.cardType == CardType.T210)
            {
                MyDll.SetFloat(8, offset);
            }

            MyDll.SendLongCommand(134, mainWindow2pointer.cardNumber, 12);

            // The result of the final check is not used. handleError reports any error, and the
            // method ends either way.
            if (!mainWindow2pointer.handleError("DeviceVariable0")) return;
            MyDll.WaitForResponse();
            mainWindow2pointer.handleError("DeviceVariable0");
        }

        /// <summary>
        /// Same request as setDeviceVariable0, using the variable 1 controls and with byte 7 set to
        /// 1.
        /// </summary>
        public void setDeviceVariable1()
        {
            uint deviceVariable;
            float deviceScalingFactor;
            float offset;

            try
            {
                deviceVariable = Convert.ToUInt32(mainWindow2pointer.DeviceVariable1.Text);
                deviceScalingFactor = Convert.ToSingle(mainWindow2pointer.ScalingFactorVariable1.Text);


                if (mainWindow2pointer.softwareRevision >= 7 && mainWindow2pointer.cardType == CardType.T210)
                {
                    offset = Convert.ToSingle(mainWindow2pointer.offset1.Text);
                }
                else
                {
                    offset = 0;
                }
            }
            catch
            {
                MessageBox.Show("Invalid input Device varibale 1");
                return;
            }

            MyDll.SetInteger(0, 2, deviceVariable);
            MyDll.SetInteger(2, 1, Convert.ToUInt32(mainWindow2pointer.DataTypeDeviceVaribale1.SelectedIndex));
            MyDll.SetFloat(3, deviceScalingFactor);
            MyDll.SetInteger(7, 1, 1);

            if (mainWindow2pointer.softwareRevision >= 7 && mainWindow2pointer.cardType == CardType.T210)
            {
                MyDll.SetFloat(8, offset);
            }

            MyDll.SendLongCommand(134, mainWindow2pointer.cardNumber, 12);

            if (!mainWindow2pointer.handleError("DeviceVariable1")) return;
            MyDll.WaitForResponse();
            mainWindow2pointer.handleError("DeviceVariable1");
        }

        /// <summary>
        /// Same request as setDeviceVariable0, using the variable 2 controls and with byte 7 set to
        /// 2.
        /// </summary>
        public void setDeviceVariable2()
        {
            uint deviceVariable;
            float deviceScalingFactor;
            float offset;

            try
            {
                deviceVariable = Convert.ToUInt32(mainWindow2pointer.DeviceVariable2.Text);
                deviceScalingFactor = Convert.ToSingle(mainWindow2pointer.ScalingFactorVariable2.Text);
                
                if (mainWindow2pointer.softwareRevision >= 7 && mainWindow2pointer.cardType == CardType.T210)
                {
                    offset = Convert.ToSingle(mainWindow2pointer.offset2.Text);
                }
                else
                {
                    offset = 0;
                }
            }
            catch
            {
                MessageBox.Show("Invalid input Device varibale 2");
                return;
            }

            MyDll.SetInteger(0, 2, deviceVariable);
            MyDll.SetInteger(2, 1, Convert.ToUInt32(mainWindow2pointer.DataTypeDeviceVaribale2.SelectedIndex));
            MyDll.SetFloat(3, deviceScalingFactor);
            MyDll.SetInteger(7, 1, 2);

            if (mainWindow2pointer.softwareRevision >= 7 && mainWindow2pointer.cardType == CardType.T210)
            {
                MyDll.SetFloat(8, offset);
            }

            MyDll.SendLongCommand(134, mainWindow2pointer.cardNumber, 12);

            if (!mainWindow2pointer.handleError("DeviceVariable2")) return;
            MyDll.WaitForResponse();
            mainWindow2pointer.handleError("DeviceVariable2");
        }

        /// <summary>
        /// Same request as setDeviceVariable0, using the variable 3 controls and with byte 7 set to
        /// 3.
        /// </summary>
        public void setDeviceVariable3()
        {
            uint deviceVariable;
            float deviceScalingFactor;
            float offset;

            try
            {
                deviceVariable = Convert.ToUInt32(mainWindow2pointer.DeviceVariable3.Text);
                deviceScalingFactor = Convert.ToSingle(mainWindow2pointer.ScalingFactorVariable3.Text);

                if (mainWindow2pointer.softwareRevision >= 7 && mainWindow2pointer.cardType == CardType.T210)
                {
                    offset = Convert.ToSingle(mainWindow2pointer.offset3.Text);
                }
                else
                {
                    offset = 0;
                }

            }
            catch
            {
                MessageBox.Show("Invalid input Device varibale 3");
                return;
            }

            MyDll.SetInteger(0, 2, deviceVariable);
            MyDll.SetInteger(2, 1, Convert.ToUInt32(mainWindow2pointer.DataTypeDeviceVaribale3.SelectedIndex));
            MyDll.SetFloat(3, deviceScalingFactor);
            MyDll.SetInteger(7, 1, 3);

            if (mainWindow2pointer.softwareRevision >= 7 && mainWindow2pointer.cardType == CardType.T210)
            {
                MyDll.SetFloat(8, offset);
            }

            MyDll.SendLongCommand(134, mainWindow2pointer.cardNumber, 12);

            if (!mainWindow2pointer.handleError("DeviceVariable3")) return;
            MyDll.WaitForResponse();
            mainWindow2pointer.handleError("DeviceVariable3");
        }

        /// <summary>
        /// Sends command 139 with three bytes: the class typeNumber at 0, the unit ID at 1 and the
        /// variable index at 2. Both lookups index unitList by the combos' SelectedIndex, so they
        /// rely on the combo items matching unitList order, and on a class and a unit being
        /// selected.
        /// </summary>
        public void writeDeviceVariableClassAndUnit0()
        {
            MyDll.SetInteger(0, 1, listOfUnits.unitList[mainWindow2pointer.Variable0UnitClass.SelectedIndex].typeNumber);
            MyDll.SetInteger(1, 1, listOfUnits.unitList[mainWindow2pointer.Variable0UnitClass.SelectedIndex].types[mainWindow2pointer.Variable0VariableList.SelectedIndex].unitID);
            MyDll.SetInteger(2, 1, 0);

            MyDll.SendLongCommand(139, mainWindow2pointer.cardNumber, 3);

            if (!mainWindow2pointer.handleError("Variabel and Class0: ")) return;
            MyDll.WaitForResponse();
            mainWindow2pointer.handleError("Variabel and Class0: ");
        }


        /// <summary>
        /// Same request as writeSensorLimit, but always for device variable 0. On invalid input the
        /// message is shown and nothing is sent.
        /// </summary>
        public void writeSensorLimitUnit_forVariable0()
        {
            // Sent in byte 13 as the variable index, fixed at 0 in this method.
            uint index = 0;

            // Takes the unit from variable 0's selected class and unit. It is set before the
            // floats are parsed, so it sits in the buffer even when parsing fails and nothing is
            // sent.
            MyDll.SetInteger(0, 1, listOfUnits.unitList[mainWindow2pointer.Variable0UnitClass.SelectedIndex].types[mainWindow2pointer.Variable0VariableList.SelectedIndex].unitID);

            try
            {
                MyDll.SetFloat(1, Convert.ToSingle(mainWindow2pointer.UpperSeonsorLimitText.Text));
                MyDll.SetFloat(5, Convert.ToSingle(mainWindow2pointer.LowerSensonLimitText.Text));
                MyDll.SetFloat(9, Convert.ToSingle(mainWindow2pointer.MinimumSpanText.Text));
            }
            catch
            {
                MessageBox.Show("Invalid input");
                return;
            }

            MyDll.SetInteger(13, 1, index);

            // The request is 14 bytes: the unit at 0, the upper limit at 1–4, the lower limit at
            // 5–8, the minimum span at 9–12 and the variable index at 13.
            MyDll.SendLongCommand(138, mainWindow2pointer.cardNumber, 14);
            if (!mainWindow2pointer.handleError("Sensor limit: ")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("Sensor limit: ")) return;

            // The three boxes are refilled from the response, so they show the values the device
            // returned.
            mainWindow2pointer.UpperSeonsorLimitText.Text = "" + MyDll.GetFloat(1);
            mainWindow2pointer.LowerSensonLimitText.Text = "" + MyDll.GetFloat(5);
            mainWindow2pointer.MinimumSpanText.Text = "" + MyDll.GetFloat(9);
        }

        /// <summary>
        /// Unlike the other three class-and-unit writes, this one returns without sending when the
        /// selected class has no units.
        /// </summary>
        public void writeDeviceVariableClassAndUnit1()
        {
            if (listOfUnits.unitList[mainWindow2pointer.Variable1UnitClass.SelectedIndex].types.Count == 0) return;

            MyDll.SetInteger(0, 1, listOfUnits.unitList[mainWindow2pointer.Variable1UnitClass.SelectedIndex].typeNumber);
            MyDll.SetInteger(1, 1, listOfUnits.unitList[mainWindow2pointer.Variable1UnitClass.SelectedIndex].types[mainWindow2pointer.Variable1VariableList.SelectedIndex].unitID);
            MyDll.SetInteger(2, 1, 1);

            MyDll.SendLongCommand(139, mainWindow2pointer.cardNumber, 3);

            if (!mainWindow2pointer.handleError("Variabel and Class1: ")) return;
            MyDll.WaitForResponse();
            mainWindow2pointer.handleError("Variabel and Class1: ");
        }



        /// <summary>
        /// Same request as writeDeviceVariableClassAndUnit0 for variable 2, with 2 in byte 2.
        /// </summary>
        public void writeDeviceVariableClassAndUnit2()
        {
            MyDll.SetInteger(0, 1, listOfUnits.unitList[mainWindow2pointer.Variable2UnitClass.SelectedIndex].typeNumber);
            MyDll.SetInteger(1, 1, listOfUnits.unitList[mainWindow2pointer.Variable2UnitClass.SelectedIndex].types[mainWindow2pointer.Variable2VariableList.SelectedIndex].unitID);
            MyDll.SetInteger(2, 1, 2);

            MyDll.SendLongCommand(139, mainWindow2pointer.cardNumber, 3);

            if (!mainWindow2pointer.handleError("Variabel and Class2: ")) return;
            MyDll.WaitForResponse();
            mainWindow2pointer.handleError("Variabel and Class2: ");
        }




        /// <summary>
        /// Same request as writeDeviceVariableClassAndUnit0 for variable 3, with 3 in byte 2.
        /// </summary>
        public void writeDeviceVariableClassAndUnit3()
        {
            MyDll.SetInteger(0, 1, listOfUnits.unitList[mainWindow2pointer.Variable3UnitClass.SelectedIndex].typeNumber);
            MyDll.SetInteger(1, 1, listOfUnits.unitList[mainWindow2pointer.Variable3UnitClass.SelectedIndex].types[mainWindow2pointer.Variable3VariableList.SelectedIndex].unitID);
            MyDll.SetInteger(2, 1, 3);

            MyDll.SendLongCommand(139, mainWindow2pointer.cardNumber, 3);

            if (!mainWindow2pointer.handleError("Variabel and Class3: ")) return;
            MyDll.WaitForResponse();
            mainWindow2pointer.handleError("Variabel and Class3: ");
        }
        

        /// <summary>
        /// Sends command 51 with four one-byte codes, the reverse of the command 50 read in
        /// fillDeviceVariables. The secondary, third and fourth codes map combo index 4 to 0xFA and
        /// send other indexes as is. The primary is sent as its plain index. For example, Secondary
        /// at index 4 and Third at index 2 send 0xFA and 2.
        /// </summary>
        public void writeTransmitterVariableCodes()
        {
            MyDll.SetInteger(0, 1, Convert.ToUInt32(mainWindow2pointer.PrimaryVariableCode.SelectedIndex));
            MyDll.SetInteger(1, 1, mainWindow2pointer.SecondaryVariableCode.SelectedIndex == 4 ? 0xFAu : Convert.ToUInt32(mainWindow2pointer.SecondaryVariableCode.SelectedIndex));
            MyDll.SetInteger(2, 1, mainWindow2pointer.ThirdVariableCode.SelectedIndex == 4 ? 0xFAu : Convert.ToUInt32(mainWindow2pointer.ThirdVariableCode.SelectedIndex));
            MyDll.SetInteger(3, 1, mainWindow2pointer.ForthVariabelCode.SelectedIndex == 4 ? 0xFAu : Convert.ToUInt32(mainWindow2pointer.ForthVariabelCode.SelectedIndex));
            MyDll.SendLongCommand(51, mainWindow2pointer.cardNumber, 4);

            if (!mainWindow2pointer.handleError("TransmitterVariable: ")) return;
            MyDll.WaitForResponse();
            mainWindow2pointer.handleError("TransmitterVariable: ");

        }



        /// <summary>
        /// Sends 3 or 4 with command 212, falling back to 3 when neither button is checked.
        /// fillDeviceVariables reads the value back with command 214.
        /// </summary>
        public void writeModbusFunctionCode()
        {
            uint function;

            if (mainWindow2pointer.Code3Button.IsChecked == true)
            {
                function = 3;
            }
            else if (mainWindow2pointer.Code4Button.IsChecked == true)
            {
                function = 4;
            }
            else
            {
                function = 3;
            }
            
            MyDll.SetInteger(0, 1, function);

            MyDll.SendLongCommand(212, mainWindow2pointer.cardNumber, 1);
            if (!mainWindow2pointer.handleError("Function code: ")) return;
            MyDll.WaitForResponse();
            mainWindow2pointer.handleError("Function code: ");
        }


        /// <summary>
        /// Sends only when the register boxes are enabled, which getRangeConfigurations turns off
        /// for a non-Modbus source. The command 137 request is five bytes: the two-byte upper
        /// register at 0, the two-byte lower register at 2, and 0 at byte 4.
        /// </summary>
        public void writeRangeConfig()
        {
            
            if (mainWindow2pointer.ModbusUpperRangeRegister.IsEnabled == true)
            {
                uint dataUpperRange;
                uint dataLowerRange;

                try
                {
                    // Non-numeric or negative text makes Convert.ToUInt32 throw. That shows the
                    // message below, and nothing is sent.
                    dataUpperRange = Convert.ToUInt32(mainWindow2pointer.ModbusUpperRangeRegister.Text);
                    dataLowerRange = Convert.ToUInt32(mainWindow2pointer.ModbusLowerRangeRegister.Text);
                }
                catch
                {
                    MessageBox.Show("Invalid Modbus Range Register Input");
                    return;
                }
                if (dataUpperRange < 0 || dataLowerRange < 0)
                {
                    MessageBox.Show("Invalid address, check register format");
                }

                MyDll.SetInteger(0, 2, dataUpperRange);
                MyDll.SetInteger(2, 2, dataLowerRange);
                MyDll.SetInteger(4, 1, 0);

                MyDll.SendLongCommand(137, mainWindow2pointer.cardNumber, 5);
                if (!mainWindow2pointer.handleError("Modbus Range Register: ")) return;
                MyDll.WaitForResponse();
                if (!mainWindow2pointer.handleError("Modbus Range Register: ")) return;
            }

            // The backgrounds turn white when the boxes are disabled, or after a successful send.
            // A failed send returns before this line.
            mainWindow2pointer.ModbusUpperRangeRegister.Background = Brushes.White;
            mainWindow2pointer.ModbusLowerRangeRegister.Background = Brushes.White;
            
        }


        /// <summary>
        /// Sends command 136 with two bytes: the range source index at 0 and the register option at
        /// 1. Source 0 forces option 0. Any other source needs option 0 or 1, or a prompt is shown
        /// and nothing is sent.
        /// </summary>
        public void WritePVRangeModbusRegisterAndReadWriteOption()
        {
            
            try
            {
                // With no source selected, SelectedIndex is -1 and Convert.ToUInt32 throws. The
                // catch resets the borders and returns without sending.
                MyDll.SetInteger(0, 1, Convert.ToUInt32(mainWindow2pointer.PVRangeSource.SelectedIndex));

                if (mainWindow2pointer.PVRangeSource.SelectedIndex == 0)
                {
                    MyDll.SetInteger(1, 1, 0);
                }
                else if (mainWindow2pointer.PVRegisterOption.SelectedIndex == 0 || mainWindow2pointer.PVRegisterOption.SelectedIndex == 1)
                {
                    MyDll.SetInteger(1, 1, Convert.ToUInt32(mainWindow2pointer.PVRegisterOption.SelectedIndex));
                }
                else
                {
                    MessageBox.Show("Please select the PV Register Option");
                    return;
                }
            }
            catch {

                mainWindow2pointer.PVRangeSource.BorderBrush = Brushes.Gray;
                mainWindow2pointer.PVRegisterOption.BorderBrush = Brushes.Gray;
                return;
            }

            MyDll.SendLongCommand(136, mainWindow2pointer.cardNumber, 2);
            if (!mainWindow2pointer.handleError("PV Range Source")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("PV Range Source")) return;


            mainWindow2pointer.PVRangeSource.BorderBrush = Brushes.Gray;
            mainWindow2pointer.PVRegisterOption.BorderBrush = Brushes.Gray;

        }

        /// <summary>
        /// Same request as writeSensorLimitUnit_forVariable0, but for the variable chosen in
        /// DeviceVarIndex. Index 0–3 picks that variable's selected unit for byte 0 and is also
        /// sent in byte 13.
        /// </summary>
        public void writeSensorLimit()
        {
            uint index = 0;

            if (mainWindow2pointer.DeviceVarIndex.SelectedIndex < 0)
            {
                MessageBox.Show("Please select Device Variable");
                return;
            }
            else
            {
                index = (uint)mainWindow2pointer.DeviceVarIndex.SelectedIndex;
            }

            // An index above 3 shows the same prompt as no selection, so byte 13 can only carry
            // 0–3.
            if (index == 0)
            {
                MyDll.SetInteger(0, 1, listOfUnits.unitList[mainWindow2pointer.Variable0UnitClass.SelectedIndex].types[mainWindow2pointer.Variable0VariableList.SelectedIndex].unitID);
            }
            else if(index == 1)
            {
                MyDll.SetInteger(0, 1, listOfUnits.unitList[mainWindow2pointer.Variable1UnitClass.SelectedIndex].types[mainWindow2pointer.Variable1VariableList.SelectedIndex].unitID);
            }
            else if (index == 2)
            {
                MyDll.SetInteger(0, 1, listOfUnits.unitList[mainWindow2pointer.Variable2UnitClass.SelectedIndex].types[mainWindow2pointer.Variable2VariableList.SelectedIndex].unitID);
            }
            else if (index == 3)
            {
                MyDll.SetInteger(0, 1, listOfUnits.unitList[mainWindow2pointer.Variable3UnitClass.SelectedIndex].types[mainWindow2pointer.Variable3VariableList.SelectedIndex].unitID);
            }
            else
            {
                MessageBox.Show("Please select Device Variable");
                return;
            }
            

            // After the invalid-input message the method returns, and nothing is sent.
            try
            {
                MyDll.SetFloat(1, Convert.ToSingle(mainWindow2pointer.UpperSeonsorLimitText.Text));
                MyDll.SetFloat(5, Convert.ToSingle(mainWindow2pointer.LowerSensonLimitText.Text));
                MyDll.SetFloat(9, Convert.ToSingle(mainWindow2pointer.MinimumSpanText.Text));
            }
            catch
            {
                MessageBox.Show("Invalid input");
                return;
            }

            MyDll.SetInteger(13, 1, index);

            MyDll.SendLongCommand(138, mainWindow2pointer.cardNumber, 14);
            if (!mainWindow2pointer.handleError("Sensor limit: ")) return;
            MyDll.WaitForResponse();
            if (!mainWindow2pointer.handleError("Sensor limit: ")) return;

            mainWindow2pointer.UpperSeonsorLimitText.Text = "" + MyDll.GetFloat(1);
            mainWindow2pointer.LowerSensonLimitText.Text = "" + MyDll.GetFloat(5);
            mainWindow2pointer.MinimumSpanText.Text = "" + MyDll.GetFloat(9);
        }

        /// <summary>
        /// Reads the range with command 15 and saves it as a command 35 block: units at byte 0,
        /// upper range float at 1 and lower at 5. In every header these store methods write, the
        /// numbers after &amp; are the write command, the count of field lines that follow, and
        /// their total bytes. Here that is 3 lines and 1 + 4 + 4 = 9 bytes.
        /// </summary>
        private void storeCommand34_35(TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(15);
            // A COMMAND_CODE_NOK result skips this block without writing anything, and
            // savePreConfig goes on with the next one.
            if (Hart_Command_Handler.sendCommand(0, "34", true) == MacroType.COMMAND_CODE_NOK) return;

            // Offsets in the command 15 response: units at byte 2, upper float at 3 and lower
            // float at 7.
            float sUpperRange = Hart_Command_Handler.getFloat(3);
            float sLowerRange = Hart_Command_Handler.getFloat(7);
            uint sRangeUnits = Hart_Command_Handler.getInteger(2, 1);
            float sDamping = Hart_Command_Handler.getFloat(11);
            path.WriteLine("& 35 3 9");
            path.WriteLine("u 0 1 " + sRangeUnits);
            path.WriteLine("f 1 " + sUpperRange);
            path.WriteLine("f 5 " + sLowerRange);
        }

        /// <summary>
        /// Reads command 12 and stores its 24-byte text as a single s line under command 17. The s
        /// lines carry strings, u lines carry uint values and f lines carry floats.
        /// </summary>
        private void storeCommand17(TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(12);
            if (Hart_Command_Handler.sendCommand(0, "17", true) == MacroType.COMMAND_CODE_NOK) return;
            String dMessage = Hart_Command_Handler.getString(0, 24);
            path.WriteLine("& 17 1 24");
            path.WriteLine("s 0 24 " + dMessage);
        }

        /// <summary>
        /// Takes the polling address from MyDll for this card instead of querying the device, so
        /// this block is written even when the device does not answer.
        /// </summary>
        private void storeCommand6(TextWriter path)
        {
            uint pollingAddress = MyDll.GetPollingAddress(mainWindow2pointer.cardNumber);

            path.WriteLine("& 6 1 1");
            path.WriteLine("u 0 1 " + pollingAddress);
        }

        /// <summary>
        /// Reads command 13 and stores the tag, descriptor and date as one command 18 block of
        /// three field lines.
        /// </summary>
        private void storeCommand18(TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(13);
            if (Hart_Command_Handler.sendCommand(0, "18", true) == MacroType.COMMAND_CODE_NOK) return;

            String tag = Hart_Command_Handler.getString(0, 6);
            String descriptor = Hart_Command_Handler.getString(6, 12);
            // Tag 6 bytes, descriptor 12 bytes, date 3 bytes: 21 bytes in the header.
            uint date = Hart_Command_Handler.getInteger(18, 3);

            path.WriteLine("& 18 3 21");
            path.WriteLine("s 0 6 " + tag);
            path.WriteLine("s 6 12 " + descriptor);
            path.WriteLine("u 18 3 " + date);
        }

        /// <summary>
        /// Reads command 16 and stores its three-byte number as a command 19 block.
        /// </summary>
        private void storeCommand19(TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(16);
            if (Hart_Command_Handler.sendCommand(0, "19", true) == MacroType.COMMAND_CODE_NOK) return;

            uint finalAssemblyNumber = Hart_Command_Handler.getInteger(0, 3);

            path.WriteLine("& 19 1 3");
            path.WriteLine("u 0 3 " + finalAssemblyNumber);
        }

        /// <summary>
        /// Written before the configuration blocks. It uses command 141 with value 0, the same
        /// request modbusApply sends before its writes. leaveConfigurationMode writes value 1 after
        /// them.
        /// </summary>
        private void enterConfigurationMode(TextWriter path)
        {
            path.WriteLine("& 141 1 1");
            path.WriteLine("u 0 1 0");
        }

        private void leaveConfigurationMode(TextWriter path)
        {
            path.WriteLine("& 141 1 1");
            path.WriteLine("u 0 1 1");
        }

        /// <summary>
        /// Reads command 200 and stores the one-byte address under command 201, the same write
        /// modbusConfig uses.
        /// </summary>
        private void storeCommand201(TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(200);
            if (Hart_Command_Handler.sendCommand(0, "", true) == MacroType.COMMAND_CODE_NOK) return;
            uint address = Hart_Command_Handler.getInteger(0, 1);

            path.WriteLine("& 201 1 1");
            path.WriteLine("u 0 1 " + address);
        }

        /// <summary>
        /// Reads command 204, the same read as readCRCOrder, and stores its byte as a command 205
        /// write.
        /// </summary>
        private void storeCommand205(TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(204);
            if (Hart_Command_Handler.sendCommand(0, "", true) == MacroType.COMMAND_CODE_NOK) return;
            uint data = Hart_Command_Handler.getInteger(0, 1);

            path.WriteLine("& 205 1 1");
            path.WriteLine("u 0 1 " + data);
        }
        /// <summary>
        /// Reads command 202 and copies all six bytes into a command 203 block, whatever the card
        /// type.
        /// </summary>
        private void storeCommand203(TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(202);
            if (Hart_Command_Handler.sendCommand(0, "", true) == MacroType.COMMAND_CODE_NOK) return;
            uint baudrate = Hart_Command_Handler.getInteger(0, 2);
            uint parity = Hart_Command_Handler.getInteger(2, 1);
            uint dataBits = Hart_Command_Handler.getInteger(3, 1);
            uint stopBits = Hart_Command_Handler.getInteger(4, 1);
            uint interfaceType = Hart_Command_Handler.getInteger(5, 1);

            path.WriteLine("& 203 5 6");
            path.WriteLine("u 0 2 " + baudrate);
            path.WriteLine("u 2 1 " + parity);
            path.WriteLine("u 3 1 " + dataBits);
            path.WriteLine("u 4 1 " + stopBits);
            path.WriteLine("u 5 1 " + interfaceType);
        }

        /// <summary>
        /// Called once for each index 0–3. Request byte 0 selects the variable, as in
        /// fillDeviceVariables. Byte 7 and the offset at 8 are copied from the response as they
        /// stand, whatever the software revision.
        /// </summary>
        private void storeCommand134(uint index, TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(143);
            Hart_Command_Handler.setInteger(0, 1, index);
            if (Hart_Command_Handler.sendCommand(1, "134", true) == MacroType.COMMAND_CODE_NOK) return;

            uint varNum = Hart_Command_Handler.getInteger(0, 2);
            uint dtype = Hart_Command_Handler.getInteger(2, 1);
            float sFactor = Hart_Command_Handler.getFloat(3);
            uint offsOption = Hart_Command_Handler.getInteger(7, 1);
            float offset = Hart_Command_Handler.getFloat(8);

            path.WriteLine("& 134 5 12");
            path.WriteLine("u 0 2 " + varNum);
            path.WriteLine("u 2 1 " + dtype);
            path.WriteLine("f 3 " + sFactor);
            path.WriteLine("u 7 1 " + offsOption);
            path.WriteLine("f 8 " + offset);
        }

        /// <summary>
        /// One command 140 read gives all four class/unit pairs. Each pair is written as its own
        /// command 139 block with the variable index 0–3 in byte 2, the layout
        /// writeDeviceVariableClassAndUnit0 sends.
        /// </summary>
        private void storeCommand139(TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(140);
            if (Hart_Command_Handler.sendCommand(0, "", true) == MacroType.COMMAND_CODE_NOK) return;

            uint pvClass = Hart_Command_Handler.getInteger(0, 1);
            uint pvUnitId = Hart_Command_Handler.getInteger(1, 1);
            uint sClass = Hart_Command_Handler.getInteger(2, 1);
            uint sUnitId = Hart_Command_Handler.getInteger(3, 1);
            uint tClass = Hart_Command_Handler.getInteger(4, 1);
            uint tID = Hart_Command_Handler.getInteger(5, 1);
            uint qClass = Hart_Command_Handler.getInteger(6, 1);
            uint qID = Hart_Command_Handler.getInteger(7, 1);

            path.WriteLine("& 139 3 3");
            path.WriteLine("u 0 1 " + pvClass);
            path.WriteLine("u 1 1 " + pvUnitId);
            path.WriteLine("u 2 1 0");

            path.WriteLine("& 139 3 3");
            path.WriteLine("u 0 1 " + sClass);
            path.WriteLine("u 1 1 " + sUnitId);
            path.WriteLine("u 2 1 1");

            path.WriteLine("& 139 3 3");
            path.WriteLine("u 0 1 " + tClass);
            path.WriteLine("u 1 1 " + tID);
            path.WriteLine("u 2 1 2");

            path.WriteLine("& 139 3 3");
            path.WriteLine("u 0 1 " + qClass);
            path.WriteLine("u 1 1 " + qID);
            path.WriteLine("u 2 1 3");
        }


        /// <summary>
        /// Reads command 50 and stores the four one-byte codes unchanged, so a 0xFA code is saved
        /// as 0xFA rather than as combo index 4.
        /// </summary>
        private void storeCommand51(TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(50);
            if (Hart_Command_Handler.sendCommand(0, "", true) == MacroType.COMMAND_CODE_NOK) return;

            uint variable1 = Hart_Command_Handler.getInteger(0, 1);
            uint variable2 = Hart_Command_Handler.getInteger(1, 1);
            uint variable3 = Hart_Command_Handler.getInteger(2, 1);
            uint variable4 = Hart_Command_Handler.getInteger(3, 1);
            
            path.WriteLine("& 51 4 4");
            path.WriteLine("u 0 1 " + variable1);
            path.WriteLine("u 1 1 " + variable2);
            path.WriteLine("u 2 1 " + variable3);
            path.WriteLine("u 3 1 " + variable4);
        }

        /// <summary>
        /// Reads command 214, the same read fillDeviceVariables uses for the function code, and
        /// stores it under command 212.
        /// </summary>
        private void storeCommand212(TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(214);
            if (Hart_Command_Handler.sendCommand(0, "", true) == MacroType.COMMAND_CODE_NOK) return;
            uint function = Hart_Command_Handler.getInteger(0, 1);

            path.WriteLine("& 212 1 1");
            path.WriteLine("u 0 1 " + function);
        }

        /// <summary>
        /// Reads command 14, whose response holds the unit at byte 3 and the upper, lower and
        /// minimum-span floats at 4, 8 and 12. They are rewritten in the command 138 layout of
        /// writeSensorLimit, with variable index 0 in byte 13.
        /// </summary>
        private void storeCommand138(TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(14);
            if (Hart_Command_Handler.sendCommand(0, "", true) == MacroType.COMMAND_CODE_NOK) return;

            uint limitUnit = Hart_Command_Handler.getInteger(3, 1);
            float uNL = Hart_Command_Handler.getFloat(4);
            float lNL = Hart_Command_Handler.getFloat(8);
            float minSpan = Hart_Command_Handler.getFloat(12);

            path.WriteLine("& 138 5 14");
            path.WriteLine("u 0 1 " + limitUnit);
            path.WriteLine("f 1 " + uNL);
            path.WriteLine("f 5 " + lNL);
            path.WriteLine("f 9 " + minSpan);
            path.WriteLine("u 13 1 0");

        }

        /// <summary>
        /// Reads command 146, the same read as getRangeConfigurations, and stores the source and
        /// option as a command 136 block.
        /// </summary>
        private void storeCommand136(TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(146);
            if (Hart_Command_Handler.sendCommand(0, "136", true) == MacroType.COMMAND_CODE_NOK) return;

            uint pvOption = Hart_Command_Handler.getInteger(0, 1);
            uint regOption = Hart_Command_Handler.getInteger(1, 1);

            path.WriteLine("& 136 2 2");
            path.WriteLine("u 0 1 " + pvOption);
            path.WriteLine("u 1 1 " + regOption);

        }

        /// <summary>
        /// Reads command 146 again for the range source. Only source 1 adds a command 137 block,
        /// read with command 145 and request byte 0 = 0. For any other source this method writes
        /// nothing.
        /// </summary>
        private void storeCommand137(TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(146);
            if (Hart_Command_Handler.sendCommand(0, "136", true) == MacroType.COMMAND_CODE_NOK) return;

            uint rangeSource = Hart_Command_Handler.getInteger(0, 1);
            if (rangeSource == 1)
            {
                Hart_Command_Handler.setCommandNumber(145);
                Hart_Command_Handler.setInteger(0, 1, 0);
                if (Hart_Command_Handler.sendCommand(1, "137", true) == MacroType.COMMAND_CODE_NOK) return;

                // Same layout as writeRangeConfig: the two-byte upper register at 0, the two-byte
                // lower register at 2, and one byte at 4.
                uint upperRangeReg = Hart_Command_Handler.getInteger(0, 2);
                uint lowerRangeReg = Hart_Command_Handler.getInteger(2, 2);
                uint errHandler = Hart_Command_Handler.getInteger(4, 1);

                path.WriteLine("& 137 3 5");
                path.WriteLine("u 0 2 " + upperRangeReg);
                path.WriteLine("u 2 2 " + lowerRangeReg);
                path.WriteLine("u 4 1 " + errHandler);
            }

        }

        /// <summary>
        /// Reads command 215 and stores its single byte under command 213.
        /// </summary>
        private void storeCommand213(TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(215);
            if (Hart_Command_Handler.sendCommand(0, "", true) == MacroType.COMMAND_CODE_NOK) return;
            uint code = Hart_Command_Handler.getInteger(0, 1);

            path.WriteLine("& 213 1 1");
            path.WriteLine("u 0 1 " + code);
        }

        /// <summary>
        /// Reads command 144 and stores its two-byte value under command 135.
        /// </summary>
        private void storeCommad135(TextWriter path)
        {
            Hart_Command_Handler.setCommandNumber(144);
            if (Hart_Command_Handler.sendCommand(0, "", true) == MacroType.COMMAND_CODE_NOK) return;

            uint status = Hart_Command_Handler.getInteger(0, 2);

            path.WriteLine("& 135 1 2");
            path.WriteLine("u 0 2 " + status);
        }

        public void addInfo(TextWriter path)
        {
            
        }

        /// <summary>
        /// Writes the blocks in a fixed order. Identification blocks come first. Then the Modbus,
        /// device-variable, range, class, variable-code and function blocks sit between the two
        /// command 141 blocks. Sensor limits and the range come after the closing block. A block
        /// whose read fails is left out and the rest continue, so the file can end up partial
        /// without any message.
        /// </summary>
        public void savePreConfig(string path)
        {
            mainWindow2pointer.Cursor = Cursors.Wait;
            TextWriter textWriter = null;
            try
            {
                // StreamWriter creates the file or overwrites an existing one. If it can't be
                // opened, the method says so and returns with nothing written, and the wait cursor
                // set above is not reset in this method.
                textWriter = new StreamWriter(path);
            }
            catch
            {
                MessageBox.Show("Unable to save the preset: " + path);
                return;
            }
           
            addInfo(textWriter);
            storeCommand6(textWriter);
            storeCommand17(textWriter);
            storeCommand18(textWriter);
            storeCommand19(textWriter);
            
            enterConfigurationMode(textWriter);
            
            storeCommand201(textWriter);
            storeCommand203(textWriter);
            storeCommand205(textWriter);
          
            // Device variables 0 to 3, one command 134 block each.
            for (uint i = 0; i < 4; i++)
            {
                storeCommand134(i, textWriter);
            }

            storeCommad135(textWriter);
            storeCommand136(textWriter);
            storeCommand137(textWriter);
            storeCommand139(textWriter);
            storeCommand51(textWriter);
            storeCommand212(textWriter);
            storeCommand213(textWriter);

            leaveConfigurationMode(textWriter);

            storeCommand138(textWriter);
            storeCommand34_35(textWriter);
            // Close flushes the StreamWriter, so the last buffered blocks reach the file only
            // here. The wait cursor is not reset in this method on this path either.
            textWriter.Close();
        }

        /// <summary>
        /// Sends command 221 with byte 0 = 0, byte 1 = mode and byte 2 = 1. The mode is the SIMode
        /// index itself, so index 3 sends 3.
        /// </summary>
        public void deviceSpecificWriteCommand221()
        {
            uint mode = 0;

            // Only modes 1–4 pass.
            if (mainWindow2pointer.SIMode.SelectedIndex < 1 || mainWindow2pointer.SIMode.SelectedIndex > 4)
            {
                MessageBox.Show("Please select Device Mode");
                return;
            }
            else
            {
                // Cast is safe for the range checked above, 1–4.
                mode = (uint)mainWindow2pointer.SIMode.SelectedIndex;
            }

            MyDll.SetInteger(0, 1, 0);
            MyDll.SetInteger(1, 1, mode);
            MyDll.SetInteger(2, 1, 1);

            MyDll.SendLongCommand(221, mainWindow2pointer.cardNumber, 3);
            if (!mainWindow2pointer.handleError("Device mode: ")) return;
            MyDll.WaitForResponse();
            mainWindow2pointer.handleError("Device mode: ");

        }

        /// <summary>
        /// Polls modes 1–4 with command 220, sending byte 0 = 0 and byte 1 = mode, and selects each
        /// mode whose response byte 2 is 1. The loop continues after a match, so the highest such
        /// mode wins. If none matches, the selection stays at 0. A failed exchange returns with the
        /// selection as far as it had got.
        /// </summary>
        public void deviceSpecificReadCommand220()
        {
            uint mode = 0;
            // Index 0 is the fallback. deviceSpecificWriteCommand221 refuses it, so a device with
            // no active mode must be given one before a write.
            mainWindow2pointer.SIMode.SelectedIndex = 0;

            for (uint i = 1; i < 5; i++)
            {
                MyDll.SetInteger(0, 1, 0);
                MyDll.SetInteger(1, 1, i);

                MyDll.SendLongCommand(220, mainWindow2pointer.cardNumber, 2);
                if (!mainWindow2pointer.handleError("Device mode: ")) return;
                MyDll.WaitForResponse();
                if (!mainWindow2pointer.handleError("Device mode: ")) return;

                mode = MyDll.GetInteger(2, 1);

                if (mode == 1)
                {
                    mainWindow2pointer.SIMode.SelectedIndex = (int)i;
                }
            }
        }
    }
}

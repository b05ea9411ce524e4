/*
 * Reads and writes a field device's Modbus link, Modbus and status variables, dynamic-variable
 * assignment, burst messages, wireless join settings and device-variable units, with the WPF
 * window reached through mainWindow2Pointer as the page. Exchanges go through the static
 * Hart_Command_Handler in a fixed order: setCommandNumber, then setInteger, setFloat or setString
 * at request offsets, then sendCommand with the request length, then getInteger or getFloat at
 * response offsets. A COMMAND_CODE_NOK result ends the method before any control changes. Write
 * methods act only when one of their controls is painted Yellow, and reads or successful writes
 * repaint the controls Gray or White. The fields classification, classificationPos, classIndex and
 * classificationRW_T910 carry a chosen classification from a read or a selection to a later write.
 * loadPreConfigThread loads a command script and opens a ProgressWindow, and loadPreConfig runs
 * that script's commands.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using System.Globalization;
using System.Windows;
using System.Text.RegularExpressions;

namespace BrivaNia
{
    public class T810Class
    {

        /// <summary>
        /// setInternalMaxDevVarT910 copies this count into maxDeviceVariablesInternal. The
        /// dynamic-variable and burst-slot code treats box positions below that value as real
        /// device-variable indices, and positions from it upward as special entries.
        /// </summary>
        public const uint T910_ModbusVariables    = 8;
        public const uint T910_InternalVariables  = 47;
 

        /// <summary>
        /// Classification code of the device variable last looked up.
        /// readModbusDeviceVariableSetup, fillDeviceVariableCodeClassification and
        /// fillDeviceVariableUnitList overwrite it. fillHartDevVarCodeList and
        /// createDevVarListForT910 use locals of the same name and leave it alone.
        /// </summary>
        private uint classification;
        /// <summary>
        /// Position in listOfUnits.unitList of the classification whose units currently fill a unit
        /// box. When a lookup finds no match it keeps its old value, so it then still points at the
        /// previous classification.
        /// </summary>
        private int classificationPos;
        public byte[] devVarListT910 = {0x41, 0x41, 0x41, // 0
                                        0x40, 0x40, 0x40, // 1
                                        0x42, 0x42, 0x42, // 2
                                        0x43, 0x43, 0x43, // 3
                                        0x44, 0x44, 0x44, // 4
                                        0x45, 0x45, 0x45, // 5
                                        0x47, 0x47, 0x47, // 6
                                        0x48, 0x48, 0x48, // 7
                                        0x49, 0x49, 0x49, // 8
                                        0x53, 0x53, 0x53, // 9
                                        0x51, 0x51, 0x51, // 10
                                        0x50, 0x50, 0x50, // 11
                                        0x4F, 0x4F, 0x4F, // 12
                                        0x46, 0x46, 0x46, // 13
                                        0x54, 0x54, 0x54, // 14
                                        0x4D, 0x4D, 0x4D};// 15

        /// <summary>
        /// Sixteen classification codes, where position i here must equal position i in
        /// t810ConfigHartDevVarCodeList. createDevVarListForT910 adds one box entry per matching
        /// unit-list entry, so the positions line up only when each code has exactly one entry in
        /// listOfUnits.unitList. readModbusDeviceVariableSetup maps a code to a position through
        /// this table, and fillDeviceVariableCodeClassification maps a position back to a code.
        /// </summary>
        public byte[] devVarListT910new = { 0x40, //@// 0
                                             0x41, //A// 1
                                             0x42, //B// 2
                                             0x43, //C// 3
                                             0x44, //D// 4
                                             0x45, //E// 5
                                             0x46, //F// 6
                                             0x47, //G// 7
                                             0x48, //H// 8
                                             0x49, //I// 9
                                             0x4D, //M//10
                                             0x4F, //O//11
                                             0x50, //P//12
                                             0x51, //Q//13
                                             0x53, //S//14
                                             0x54};//T//15

        /// <summary>
        /// Window whose controls the methods here read and write. A control painted Yellow is
        /// treated as edited, and a Gray border or White background as matching the device.
        /// </summary>
        public MainWindow2 mainWindow2Pointer;
        /// <summary>
        /// Unit catalogue. Each unitList entry carries typeNumber, type and a types list of unitID
        /// and unitType pairs, and unitToClass maps a unit code to a unitList position. Several
        /// boxes are filled in unitList order, so their selected positions index straight back into
        /// it.
        /// </summary>
        ListOfUnitsClass listOfUnits;
        /// <summary>
        /// Shared clock for the two Rendering handlers attached in monitorStatus. stopMinotorStatus
        /// stops it, which freezes ElapsedMilliseconds, so neither throttle threshold is passed
        /// again until the clock restarts.
        /// </summary>
        private Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// Stopwatch readings at the last join-status poll and at the last label toggle; each
        /// handler compares the current reading only against its own value.
        /// </summary>
        long lastJoinStatusPollMilliSeconds;
        long lastMonitorBlinkMilliSeconds;

        private bool modbusInputVariablesRead = false;

        /// <summary>
        /// Burst command number read by readBurstConfigurationTirgger. It decides which trigger
        /// choices are offered and how the trigger variable's classification and unit are found.
        /// </summary>
        private uint commandNumberTrigger = 0;

        /// <summary>
        /// Lines of the pre-configuration file. loadPreConfigThread fills them and loadPreConfig
        /// walks them, so the first must have run before the second.
        /// </summary>
        private string[] lines;

        /// <summary>
        /// Progress window created by loadPreConfigThread. loadPreConfig closes it when the script
        /// finishes or stops on an error.
        /// </summary>
        public static ProgressWindow pw;
        /// <summary>
        /// Number of lines starting with "&amp;", handed to the progress window as the command
        /// count.
        /// </summary>
        private int numberOfCommands;

        /// <summary>
        /// Copy of commandNumberTrigger that writeBurstTrigger uses to translate the trigger box
        /// position. readBurstConfigurationTirgger must therefore have run for the same message
        /// before a trigger write.
        /// </summary>
        public uint currentTriggerCommand = 0;
        private MyDelegate del;

        private uint classNumber;
        /// <summary>
        /// Unit-list position found by readDeviceVariableUnit; writeDeviceVariableUnit resolves the
        /// selected unit position against it.
        /// </summary>
        private int classIndex;

        private uint shedTimeJoinMode;

        /// <summary>
        /// Keeps both references; nothing is read from the device at construction.
        /// </summary>
        public T810Class(MainWindow2 mainWindow2Pointer, ListOfUnitsClass listOfUnits)
        {
            this.mainWindow2Pointer = mainWindow2Pointer;
            this.listOfUnits = listOfUnits;
        }

        /// <summary>
        /// Sends command 130 with no request bytes and shows the two 4-byte response words side by
        /// side as sixteen hexadecimal digits. checkSerialNumber builds the long tag from this
        /// text, so the address has to be read before that method runs.
        /// </summary>
        public void getMacAddress()
        {
            int result;

            Hart_Command_Handler.setCommandNumber(130);
            result = Hart_Command_Handler.sendCommand(0, "Failed to read mac address", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            // X8 pads each word to eight upper-case digits. For example, mac1 = 0x1A and mac2 =
            // 0xFF give 0000001A000000FF, so the two halves always keep their positions in the
            // string.
            uint mac1 = Hart_Command_Handler.getInteger(0, 4);
            uint mac2 = Hart_Command_Handler.getInteger(4, 4);
            mainWindow2Pointer.macAddress.Text = mac1.ToString("X8") + mac2.ToString("X8");           
        }


        /// <summary>
        /// Number of real device-variable positions in the dynamic-variable and burst-slot boxes.
        /// It stays 0 until setInternalMaxDevVarT910 runs, and while it is 0 every burst-slot
        /// position is treated as a special code.
        /// </summary>
        public uint maxDeviceVariablesInternal;
        /// <summary>
        /// While this is 1, a T910 call of fillDeviceVariableCodeClassification only clears it and
        /// returns. That keeps the classification readModbusDeviceVariableSetup has just read while
        /// that method moves the box selection itself.
        /// </summary>
        public byte ReadDevVarComboboxFlag = 0;

        /// <summary>
        /// Classification sent in byte 1 of command 191. It is set from the device by
        /// readModbusDeviceVariableSetup, or from the table by
        /// fillDeviceVariableCodeClassification.
        /// </summary>
        uint classificationRW_T910;

        /// <summary>
        /// Must run before the dynamic-variable and burst-slot methods, which compare box positions
        /// against maxDeviceVariablesInternal. With 8, the "Not used" entry at position 8 is the
        /// one sent as code 250.
        /// </summary>
        public void setInternalMaxDevVarT910()
        {
            maxDeviceVariablesInternal = T910_ModbusVariables;
        }

        /// <summary>
        /// Sends command 180 with no request bytes and spreads the response over the Modbus page.
        /// The layout is: byte 1 address, byte 2 CRC order, bytes 3 to 6 baud rate, byte 7 parity,
        /// byte 8 stop bits, bytes 9 to 10 response timeout, bytes 11 to 12 post-response delay and
        /// bytes 13 to 14 startup delay. A NOK result returns before any control changes, so
        /// pending edits stay marked.
        /// </summary>
        public void readModbusConfig()
        {
            const uint READ_MODBUS_CONFIG = 180;
            int result;
            uint parity;
            uint endianness;
            uint baudrate;
            uint index;

            Hart_Command_Handler.setCommandNumber(READ_MODBUS_CONFIG);
            result = Hart_Command_Handler.sendCommand(0, "Read Modbus Config", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            mainWindow2Pointer.t810InstrumentAddress.Text = Convert.ToString(Hart_Command_Handler.getInteger(1, 1));
           

            endianness = Hart_Command_Handler.getInteger(2, 1);

            // 0 selects low-high and 1 selects high-low, the same codes writeCrcOrder sends. Any
            // other value leaves both radio buttons as they were.
            if(endianness == 0){
                mainWindow2Pointer.t810LowHigh.IsChecked = true;
                mainWindow2Pointer.t810HighLow.IsChecked = false;
            }
            else if(endianness == 1){
                mainWindow2Pointer.t810LowHigh.IsChecked = false;
                mainWindow2Pointer.t810HighLow.IsChecked = true;
            }
            
            // Only codes 0 to 3 reach the stop-bits box, whose positions are the codes themselves.
            // writeModbusUartSetup sends the position back as the code.
            index = Hart_Command_Handler.getInteger(8, 1);    
                 
            if(index == 0)
                mainWindow2Pointer.t810StopBits.SelectedIndex = 0;
            else if(index == 1)
                mainWindow2Pointer.t810StopBits.SelectedIndex = 1;
            else if(index == 2)
                mainWindow2Pointer.t810StopBits.SelectedIndex = 2;
            else if(index == 3)
                mainWindow2Pointer.t810StopBits.SelectedIndex = 3;


            // Parity codes 0 to 2 are used as box positions, and writeModbusUartSetup sends the
            // position straight back. Other codes keep the current selection.
            parity = Hart_Command_Handler.getInteger(7, 1);

            if(parity == 0)
            {
                mainWindow2Pointer.t810Parity.SelectedIndex = 0;
            }
            if(parity == 1)
            {
                mainWindow2Pointer.t810Parity.SelectedIndex = 1;
            }
            if(parity == 2)
            {
                mainWindow2Pointer.t810Parity.SelectedIndex = 2;
            }
            

            baudrate = Hart_Command_Handler.getInteger(3, 4);
            
            // The rate becomes a box position from 0 to 11 in rising order; 19200, for example,
            // gives 5. A rate missing from the list leaves myBaudRate at 0, which selects the
            // first entry.
            int myBaudRate = 0;

            if(baudrate == 1200)
                myBaudRate = 0;

            else if(baudrate == 2400)
                myBaudRate = 1;

            else if(baudrate == 4800)
                myBaudRate = 2;

            else if(baudrate == 9600)
                myBaudRate = 3;
                
            else if(baudrate == 14400)
                myBaudRate = 4;

            else if(baudrate == 19200)
                myBaudRate = 5;

            else if(baudrate == 28800)
                myBaudRate = 6;

            else if(baudrate == 38400)
                myBaudRate = 7;

            else if(baudrate == 57600)
                myBaudRate = 8;

            else if(baudrate == 115200)
                myBaudRate = 9;

            else if(baudrate == 125000)
                myBaudRate = 10;

            else if(baudrate == 250000)
                myBaudRate = 11;

            mainWindow2Pointer.t810Baudrat.SelectedIndex = myBaudRate;
            mainWindow2Pointer.t810ModbusStartupDelay.Text = Convert.ToString(Hart_Command_Handler.getInteger(13, 2));
            mainWindow2Pointer.t810ModbusResponseTimeout.Text = Convert.ToString(Hart_Command_Handler.getInteger(9, 2));
            mainWindow2Pointer.t810ModbusPostResponseDelay.Text = Convert.ToString(Hart_Command_Handler.getInteger(11, 2));

            // Resetting to Gray and White marks every field on the page as matching the device.
            // The write methods that test for Yellow then skip them until the user edits again.
            mainWindow2Pointer.t810Baudrat.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.t810Parity.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.t810StopBits.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.t810LowHigh.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.t810HighLow.BorderBrush = Brushes.Gray;

            mainWindow2Pointer.t810InstrumentAddress.Background    = Brushes.White;
            mainWindow2Pointer.t810ModbusStartupDelay.Background   = Brushes.White;
            mainWindow2Pointer.t810ModbusResponseTimeout.Background= Brushes.White;
            mainWindow2Pointer.t810ModbusPostResponseDelay.Background  = Brushes.White;
        } 

        /// <summary>
        /// Runs only when at least one of the baud, parity and stop-bits boxes is Yellow, then
        /// sends all three in one six-byte command 183. Bytes 0 to 3 hold the baud rate, byte 4 the
        /// parity and byte 5 the stop bits, and a box without a selection leaves its bytes unset
        /// here. On success the response is read back into the boxes and the borders go Gray; on
        /// NOK they stay Yellow.
        /// </summary>
        public void writeModbusUartSetup()
        {
            int result;

            if((mainWindow2Pointer.t810Baudrat.BorderBrush        != Brushes.Yellow) &&
                (mainWindow2Pointer.t810Parity.BorderBrush   != Brushes.Yellow) &&
                (mainWindow2Pointer.t810StopBits.BorderBrush != Brushes.Yellow))
            {
                return;
            }

            Hart_Command_Handler.setCommandNumber(183);

            if(mainWindow2Pointer.t810Baudrat.SelectedItem != null)
            {
                // The rate comes from the box text, not its position. The text must therefore be
                // the plain decimal rate, such as 9600, for Convert.ToUInt32 to accept it.
                Hart_Command_Handler.setInteger(0, 4, Convert.ToUInt32(mainWindow2Pointer.t810Baudrat.Text));
            }

            if(mainWindow2Pointer.t810Parity.SelectedItem != null)
            {
                Hart_Command_Handler.setInteger(4, 1, Convert.ToUInt32(mainWindow2Pointer.t810Parity.SelectedIndex));
            }

            if(mainWindow2Pointer.t810StopBits.SelectedItem != null)
            {
                Hart_Command_Handler.setInteger(5, 1, Convert.ToUInt32(mainWindow2Pointer.t810StopBits.SelectedIndex));
            }

            result = Hart_Command_Handler.sendCommand(6, "Write Modbus Uart Setup.", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            // Reading the boxes back from the response shows the values the device kept rather
            // than the values that were chosen.
            mainWindow2Pointer.t810Parity.SelectedIndex = Convert.ToInt32(Hart_Command_Handler.getInteger(4, 1));
            mainWindow2Pointer.t810StopBits.SelectedIndex = Convert.ToInt32(Hart_Command_Handler.getInteger(5, 1));


            // Same rate-to-position mapping as readModbusConfig: 115200 gives 9, and an unlisted
            // rate falls back to position 0.
            uint baudrate = Hart_Command_Handler.getInteger(0, 4);
            int myBaudRate = 0;

            if(baudrate == 1200)
                myBaudRate = 0;

            else if(baudrate == 2400)
                myBaudRate = 1;

            else if(baudrate == 4800)
                myBaudRate = 2;

            else if(baudrate == 9600)
                myBaudRate = 3;

            else if(baudrate == 14400)
                myBaudRate = 4;

            else if(baudrate == 19200)
                myBaudRate = 5;

            else if(baudrate == 28800)
                myBaudRate = 6;

            else if(baudrate == 38400)
                myBaudRate = 7;

            else if(baudrate == 57600)
                myBaudRate = 8;

            else if(baudrate == 115200)
                myBaudRate = 9;

            else if(baudrate == 125000)
                myBaudRate = 10;

            else if(baudrate == 250000)
                myBaudRate = 11;

            mainWindow2Pointer.t810Baudrat.SelectedIndex = myBaudRate;


            mainWindow2Pointer.t810Baudrat.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.t810Parity.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.t810StopBits.BorderBrush = Brushes.Gray;
        }

        /// <summary>
        /// Sends the address as one byte in command 184 and shows the echo. Parse errors and
        /// exceptions inside the exchange land in the catch and show a message. Both that path and
        /// a NOK result leave the background Yellow, so the next call writes it again.
        /// </summary>
        public void writeModbusIntstumentAddress()
        {
			int result;

            if(mainWindow2Pointer.t810InstrumentAddress.Background != Brushes.Yellow)
            {
                return;
            }

            Hart_Command_Handler.setCommandNumber(184);

            try
            {
                uint instrumentAddress = Convert.ToUInt32(mainWindow2Pointer.t810InstrumentAddress.Text);
                Hart_Command_Handler.setInteger(0, 1, instrumentAddress);

                result = Hart_Command_Handler.sendCommand(1, "Write Instrument Address. ", true);

                if(result == MacroType.COMMAND_CODE_NOK)
                {
                    return;
                }

                mainWindow2Pointer.t810InstrumentAddress.Text = Convert.ToString(Hart_Command_Handler.getInteger(0, 1));
            }
            catch
            {
                MessageBox.Show("Invalid input: Instument Address");
                return;
            }

            mainWindow2Pointer.t810InstrumentAddress.Background    = Brushes.White;
        }

        /// <summary>
        /// Sends one byte in command 185: 0 for low-high or 1 for high-low, and with neither button
        /// checked the default 0 goes out. It runs only when a button border is Yellow, and a NOK
        /// result keeps the borders Yellow.
        /// </summary>
        public void writeCrcOrder()
        {
            

            if((mainWindow2Pointer.t810LowHigh.BorderBrush != Brushes.Yellow) &&
                (mainWindow2Pointer.t810HighLow.BorderBrush != Brushes.Yellow))
            {
                return;
            }

            Hart_Command_Handler.setCommandNumber(185);

            uint Endianess = 0;

            if(mainWindow2Pointer.t810LowHigh.IsChecked == true)
            {
                Endianess = 0; //LOW-HIGH
            }
            else if(mainWindow2Pointer.t810HighLow.IsChecked == true)
            {
                Endianess = 1; //HIGH-LOW
            }

            Hart_Command_Handler.setInteger(0, 1, Endianess);
            if(Hart_Command_Handler.sendCommand(1, "Write CRC Order. ", true) == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            // The checked button is set from the device's echo, so the page shows the order the
            // device accepted.
            Endianess = Hart_Command_Handler.getInteger(0, 1);

            if(Endianess == 0)
            {
                mainWindow2Pointer.t810LowHigh.IsChecked = true;
            }
            else if(Endianess == 1)
            {
                mainWindow2Pointer.t810HighLow.IsChecked = true;
            }

            mainWindow2Pointer.t810LowHigh.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.t810HighLow.BorderBrush = Brushes.Gray;
        }

        /// <summary>
        /// Command 188 with the startup delay in bytes 0 to 1; readModbusConfig reads the same
        /// setting from bytes 13 to 14 of command 180. Text that is not an unsigned number shows a
        /// message and keeps the field Yellow.
        /// </summary>
        public void writeModbusStartupDelay()
        {
            int result;

            if(mainWindow2Pointer.t810ModbusStartupDelay.Background != Brushes.Yellow)
            {
                return;
            }

            Hart_Command_Handler.setCommandNumber(188);

            uint startDelay;

            try
            {
                startDelay = Convert.ToUInt32(mainWindow2Pointer.t810ModbusStartupDelay.Text);
            }
            catch
            {
                MessageBox.Show("invalid input: Startup delay");
                return;
            }

            Hart_Command_Handler.setInteger(0, 2, startDelay);
            
            result = Hart_Command_Handler.sendCommand(2, "Write Startup Delay. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            // The echo replaces the typed text, then the White background marks the field as
            // saved.
            mainWindow2Pointer.t810ModbusStartupDelay.Text = Convert.ToString(Hart_Command_Handler.getInteger(0, 2));

            mainWindow2Pointer.t810ModbusStartupDelay.Background = Brushes.White;
        }

        /// <summary>
        /// Command 186 with the response timeout in bytes 0 to 1, the value readModbusConfig takes
        /// from bytes 9 to 10. Bad text or a NOK result leaves the background Yellow.
        /// </summary>
        public void writeResponseTimeout()
        {
            int result;

            if(mainWindow2Pointer.t810ModbusResponseTimeout.Background != Brushes.Yellow)
            {
                return;
            }

            Hart_Command_Handler.setCommandNumber(186);

            uint respTimeout;

            try
            {
                respTimeout = Convert.ToUInt32(mainWindow2Pointer.t810ModbusResponseTimeout.Text);
            }
            catch
            {
                MessageBox.Show("Invalid Input: Repsonse Timeout");
                return;
            }

            Hart_Command_Handler.setInteger(0, 2, respTimeout);

            result = Hart_Command_Handler.sendCommand(2, "Write Response Timeout. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            mainWindow2Pointer.t810ModbusResponseTimeout.Text = Convert.ToString(Hart_Command_Handler.getInteger(0, 2));
            
            mainWindow2Pointer.t810ModbusResponseTimeout.Background = Brushes.White;
        }

        /// <summary>
        /// Command 187 with the post-response delay in bytes 0 to 1, which readModbusConfig reads
        /// back from bytes 11 to 12. Validation and Yellow handling match the other delay writes.
        /// </summary>
        public void writePostResponseDelay()
        {
            int result;


            if(mainWindow2Pointer.t810ModbusPostResponseDelay.Background != Brushes.Yellow)
            {
                return;
            }

            Hart_Command_Handler.setCommandNumber(187);

            uint postDelay;

            try
            {
                postDelay = Convert.ToUInt32(mainWindow2Pointer.t810ModbusPostResponseDelay.Text);
            }
            catch
            {
                MessageBox.Show("Invalid Input: Post Response Delay");
                return;
            }

            Hart_Command_Handler.setInteger(0, 2, postDelay);

            result = Hart_Command_Handler.sendCommand(2, "Write Post Response Delay. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            mainWindow2Pointer.t810ModbusPostResponseDelay.Text = Convert.ToString(Hart_Command_Handler.getInteger(0, 2));

            mainWindow2Pointer.t810ModbusPostResponseDelay.Background = Brushes.White;
        }

        /// <summary>
        /// Asks command 9 for device variables in batches of eight request bytes, each byte a
        /// variable index, until maxNumberOfDeviceVariables indices are covered. Each variable's
        /// classification is turned into "index type" entries in six boxes and in all eight
        /// burst-slot boxes. Nothing is cleared first, so repeated calls append.
        /// </summary>
        public void fillHartDevVarCodeList()
        {
            const uint READ_DEVICE_VARIABLE_CLASSIFICATION = 9;
            ComboBox[] burstConfigBoxes = { mainWindow2Pointer.burstConfigSlotWrite0,
            mainWindow2Pointer.burstConfigSlotWrite1,
            mainWindow2Pointer.burstConfigSlotWrite2,
            mainWindow2Pointer.burstConfigSlotWrite3,
            mainWindow2Pointer.burstConfigSlotWrite4,
            mainWindow2Pointer.burstConfigSlotWrite5,
            mainWindow2Pointer.burstConfigSlotWrite6,
            mainWindow2Pointer.burstConfigSlotWrite7};

            uint sizeOfBox = 8;
            uint noOfVaribles = 0;

            Hart_Command_Handler.setCommandNumber(READ_DEVICE_VARIABLE_CLASSIFICATION);

            // With maxNumberOfDeviceVariables = 10, the first pass asks for 0 to 7 and reads eight
            // records. The second pass asks for 8 to 15 but reads only max8 = 2 records, and
            // noOfVaribles reaches 10 and ends the loop. A maximum of 0 sends nothing.
            while(noOfVaribles < mainWindow2Pointer.maxNumberOfDeviceVariables)
            {

                for(uint i = 0; i < sizeOfBox; i++)
                {
                    Hart_Command_Handler.setInteger(i, 1, i + noOfVaribles);
                }


                int result = Hart_Command_Handler.sendCommand(sizeOfBox, "", true);
                // A NOK stops the whole fill, and entries added by earlier batches stay in the
                // boxes.
                if(result == MacroType.COMMAND_CODE_NOK)
                {
                    return;
                }

                uint max8 = 8;

                if((mainWindow2Pointer.maxNumberOfDeviceVariables - noOfVaribles) < 8)
                {
                    max8 = mainWindow2Pointer.maxNumberOfDeviceVariables - noOfVaribles;
                }

                for(uint i = 0; i < max8; i++)
                {
                    // Record i of the response starts at byte i * 8 and carries its classification
                    // two bytes in, so the third record's classification sits at byte 18.
                    uint classification = Hart_Command_Handler.getInteger(2 + i * 8, 1);
                    for(int k = 0; k < listOfUnits.unitList.Count; k++)
                    {
                        // A variable whose classification has no unit-list entry adds nothing, so
                        // box positions then no longer equal variable indices. classificationPos
                        // ends at the last match found for the last variable.
                        if(listOfUnits.unitList[k].typeNumber == classification)
                        {
                            classificationPos = k;
                            mainWindow2Pointer.t810ConfigHartDevVarCodeList.Items.Add((i + noOfVaribles) + " " + listOfUnits.unitList[k].type);
                            mainWindow2Pointer.DynamicVariablePrimaryVariableCode.Items.Add((i + noOfVaribles) + " " + listOfUnits.unitList[k].type);
                            mainWindow2Pointer.DynamicVariablesSecondaryVariableCode.Items.Add((i + noOfVaribles) + " " + listOfUnits.unitList[k].type);
                            mainWindow2Pointer.DynamicVariablesThirdVariableCode.Items.Add((i + noOfVaribles) + " " + listOfUnits.unitList[k].type);
                            mainWindow2Pointer.DynamicVariablesFourthVariableCode.Items.Add((i + noOfVaribles) + " " + listOfUnits.unitList[k].type);
                            mainWindow2Pointer.deviceVarialbeUnitChooseDeviceVariable.Items.Add((i + noOfVaribles) + " " + listOfUnits.unitList[k].type);

                            for(int j = 0; j < burstConfigBoxes.Length; j++)
                                burstConfigBoxes[j].Items.Add((i + noOfVaribles) + " " + listOfUnits.unitList[k].type);

                        }
                    }
                }
                noOfVaribles = noOfVaribles + max8;
            }
        }



        /// <summary>
        /// Appends one "code type" entry to t810ConfigHartDevVarCodeList for each code in
        /// devVarListT910new, in table order, without asking the device. The box is not cleared, so
        /// it must be empty beforehand. Only then do its positions match the table positions that
        /// fillDeviceVariableCodeClassification and readModbusDeviceVariableSetup rely on.
        /// </summary>
        public void createDevVarListForT910()
        {
            uint classification = 0;

            for(int i = 0; i < devVarListT910new.Count(); i++)
            {
                classification = devVarListT910new[i];

                for(int j = 0; j < listOfUnits.unitList.Count; j++)
                {
                    if(listOfUnits.unitList[j].typeNumber == classification)
                    {
                        mainWindow2Pointer.t810ConfigHartDevVarCodeList.Items.Add(classification + " " + listOfUnits.unitList[j].type);                       
                    }
                }
            }
        }



        /// <summary>
        /// Fills the boxes with the fixed indices 0 to 7 instead of asking the device as
        /// fillHartDevVarCodeList does. With maxDeviceVariablesInternal at 8, the appended "Not
        /// used" entry sits at the position WriteDynamicVariableAssignment turns into code 250. The
        /// eight burst-slot entries come just before the labels fillOutSlots adds.
        /// </summary>
        public void fillActiveHartDevVarCodeList()
        {
            ComboBox[] burstConfigBoxes = { mainWindow2Pointer.burstConfigSlotWrite0,
            mainWindow2Pointer.burstConfigSlotWrite1,
            mainWindow2Pointer.burstConfigSlotWrite2,
            mainWindow2Pointer.burstConfigSlotWrite3,
            mainWindow2Pointer.burstConfigSlotWrite4,
            mainWindow2Pointer.burstConfigSlotWrite5,
            mainWindow2Pointer.burstConfigSlotWrite6,
            mainWindow2Pointer.burstConfigSlotWrite7};

            uint max8 = 8;
            // The dynamic variable and unit boxes are cleared and refilled with 0 to 7, and the SV,
            // TV and QV boxes get "Not used" at position 8 (code 250). The burst slot boxes are not
            // cleared, so each call appends to them again.
            mainWindow2Pointer.DynamicVariablePrimaryVariableCode.Items.Clear();
            mainWindow2Pointer.DynamicVariablesSecondaryVariableCode.Items.Clear();
            mainWindow2Pointer.DynamicVariablesThirdVariableCode.Items.Clear();
            mainWindow2Pointer.DynamicVariablesFourthVariableCode.Items.Clear();
            mainWindow2Pointer.deviceVarialbeUnitChooseDeviceVariable.Items.Clear();

            for(uint i = 0; i < max8; i++)
            {
                mainWindow2Pointer.DynamicVariablePrimaryVariableCode.Items.Add(i);
                mainWindow2Pointer.DynamicVariablesSecondaryVariableCode.Items.Add(i);
                mainWindow2Pointer.DynamicVariablesThirdVariableCode.Items.Add(i);
                mainWindow2Pointer.DynamicVariablesFourthVariableCode.Items.Add(i);
                mainWindow2Pointer.deviceVarialbeUnitChooseDeviceVariable.Items.Add(i);

                for(int j = 0; j < burstConfigBoxes.Length; j++)
                {
                    burstConfigBoxes[j].Items.Add(i);
                }
            }
            mainWindow2Pointer.DynamicVariablesSecondaryVariableCode.Items.Add("Not used");
            mainWindow2Pointer.DynamicVariablesThirdVariableCode.Items.Add("Not used");
            mainWindow2Pointer.DynamicVariablesFourthVariableCode.Items.Add("Not used");
        }

        
        /// <summary>
        /// T910 path: the table-based code list first, then the fixed index lists.
        /// </summary>
        public void fillHartDevVarCodeListForT910()
        {
            createDevVarListForT910();
            fillActiveHartDevVarCodeList();
        }





        /// <summary>
        /// Sends command 190 with the chosen Modbus index in byte 0 and fills the variable page
        /// from the response. The layout is: byte 1 classification, byte 2 unit, bytes 3 to 10
        /// scaling and offset floats, byte 11 data type, bytes 12 to 13 register address, byte 14
        /// function code, bytes 15 to 26 three limit floats, bytes 27 to 30 update period and byte
        /// 31 state. With no index selected it shows a message and sends nothing.
        /// </summary>
        public void readModbusDeviceVariableSetup()
        {
            const uint READ_MODBUS_DEVICE_VARIABLES = 190;
            int result;

            modbusInputVariablesRead = true;

            Hart_Command_Handler.setCommandNumber(READ_MODBUS_DEVICE_VARIABLES);

            if(mainWindow2Pointer.t810ModbusIndex.SelectedIndex > -1)
            {
                Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.t810ModbusIndex.SelectedIndex));
            }
            else
            {
                MessageBox.Show("Please Select Modbus Index");
                return;
            }

            result = Hart_Command_Handler.sendCommand(1, "Read Modbus Device Variables", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            uint modbusIndex = Hart_Command_Handler.getInteger(0, 1);
            classification = Hart_Command_Handler.getInteger(1, 1);
            classificationRW_T910 = classification;

            // Raised before the selection change below so that
            // fillDeviceVariableCodeClassification keeps the classification just read; it is
            // lowered again at the end.
            ReadDevVarComboboxFlag = 1;

            // Select T910 HartDevcode
            for(int i = 0; i < 0x10; i++)
            {
                // Finds the table position of the code. If the code is not in devVarListT910new,
                // the box keeps its old selection.
                if(classificationRW_T910 == devVarListT910new[i])
                {
                    mainWindow2Pointer.t810ConfigHartDevVarCodeList.SelectedIndex = i;
                }
            }

            int pos = -1;

            for(int i = 0; i < listOfUnits.unitList.Count; i++)
            {
                // The last matching unit-list entry wins. When none matches, pos stays -1 and the
                // unit box is left untouched at this step.
                if(listOfUnits.unitList[i].typeNumber == classificationRW_T910)
                {
                    classificationPos = i;
                    pos = i;
                }
            }

            if(pos > -1)
            {
                mainWindow2Pointer.t810ConfigInternalUnit.Items.Clear();

                for(int i = 0; i < listOfUnits.unitList[pos].types.Count; i++)
                {
                    mainWindow2Pointer.t810ConfigInternalUnit.Items.Add(listOfUnits.unitList[pos].types[i].unitID + " " + listOfUnits.unitList[pos].types[i].unitType);
                }
            }

            // The floats are shown with Convert.ToString, so their text follows the current
            // culture. That is also the culture Convert.ToSingle uses when
            // writeModbusDeviceVariableSetup parses them back.
            float valueScaling = Hart_Command_Handler.getFloat(3);
            float valueOffset = Hart_Command_Handler.getFloat(7);

            mainWindow2Pointer.t810ConfigValueScaling.Text = Convert.ToString(valueScaling);
            mainWindow2Pointer.t810ConfigValueOffset.Text = Convert.ToString(valueOffset);
            mainWindow2Pointer.t810ConfigRegisterAddress.Text = Convert.ToString(Hart_Command_Handler.getInteger(12, 2));
            mainWindow2Pointer.t810ConfigTransducerUpperLimit.Text = Convert.ToString(Hart_Command_Handler.getFloat(15));
            mainWindow2Pointer.t810ConfigTransducerLowerlimit.Text =Convert.ToString(Hart_Command_Handler.getFloat(19));
            mainWindow2Pointer.t810ConfigTransducerMinimumSpan.Text = Convert.ToString(Hart_Command_Handler.getFloat(23));
            mainWindow2Pointer.t810ConigUpdatePeriod.Text = Convert.ToString(Hart_Command_Handler.getInteger(27, 4));
            uint modbusVariableState = Hart_Command_Handler.getInteger(31, 1);
            // Data type and state codes are used directly as box positions, and the write methods
            // send the positions back unchanged.
            mainWindow2Pointer.t810ConfigMudbusVariableState.SelectedIndex = Convert.ToInt32(modbusVariableState);
            uint dataType = Hart_Command_Handler.getInteger(11, 1);
            mainWindow2Pointer.t810ConfigDataType.SelectedIndex = Convert.ToInt32(dataType);
            uint functionCode = Hart_Command_Handler.getInteger(14, 1);
            // Function code 3 maps to position 0 and code 4 to position 1, the inverse of the +3
            // in the write methods. Other codes keep the current selection.
            if(functionCode == 3)
            {
                mainWindow2Pointer.t810ConfigFunctionCode.SelectedIndex = 0;
            }
            else if(functionCode == 4)
            {
                mainWindow2Pointer.t810ConfigFunctionCode.SelectedIndex = 1;
            }
            // Byte 1 is read again, and this loop stops at the first match, unlike the loop above,
            // which keeps the last one. With no match, classificationPos keeps its earlier value,
            // and the unit box below is built from that older classification.
            uint deviceVariableClassification = Hart_Command_Handler.getInteger(1, 1);

            for(int i = 0; i < listOfUnits.unitList.Count; i++)
            {
                if(listOfUnits.unitList[i].typeNumber == deviceVariableClassification)
                {
                    classificationPos = i;
                    break;
                }
            }

            uint unitvariable = Hart_Command_Handler.getInteger(2, 1);
            
            // The unit box is rebuilt with "id name" entries, and the entry whose unitID equals
            // byte 2 is selected. An unknown unit leaves no new selection.
            mainWindow2Pointer.t810ConfigInternalUnit.Items.Clear();
            
            for(int j = 0; j < listOfUnits.unitList[classificationPos].types.Count; j++)
            {
                mainWindow2Pointer.t810ConfigInternalUnit.Items.Add(listOfUnits.unitList[classificationPos].types[j].unitID + " " + listOfUnits.unitList[classificationPos].types[j].unitType);
                if(listOfUnits.unitList[classificationPos].types[j].unitID == unitvariable)
                {
                    mainWindow2Pointer.t810ConfigInternalUnit.SelectedIndex = j;
                }
            }

            // Gray borders and White backgrounds mark the loaded values as unedited, so
            // writeModbusDeviceVariableSetup returns false until something changes.
            mainWindow2Pointer.t810ConfigHartDevVarCodeList.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.t810ConfigInternalUnit.BorderBrush = Brushes.Gray;

            mainWindow2Pointer.t810ConfigValueScaling.Background  = Brushes.White;
            mainWindow2Pointer.t810ConfigValueOffset.Background = Brushes.White;
            mainWindow2Pointer.t810ConfigDataType.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.t810ConfigRegisterAddress.Background = Brushes.White;
            mainWindow2Pointer.t810ConfigFunctionCode.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.t810ConfigTransducerUpperLimit.Background = Brushes.White;
            mainWindow2Pointer.t810ConfigTransducerLowerlimit.Background = Brushes.White;
            mainWindow2Pointer.t810ConfigTransducerMinimumSpan.Background = Brushes.White;
            mainWindow2Pointer.t810ConigUpdatePeriod.Background = Brushes.White;
            mainWindow2Pointer.t810ConfigMudbusVariableState.BorderBrush = Brushes.Gray;

            modbusInputVariablesRead = false;
            ReadDevVarComboboxFlag = 0;
        }

       
        public void fillDeviceVariableCodeClassification()
        {
            // On T910 cards the classification comes from devVarListT910new at the selected box
            // position, so a selection between 0 and 15 is required; -1 falls outside the table.
            // The unit box is then refilled with that classification's units. On other cards,
            // command 54 is sent for the selected variable, and byte 21 of the response becomes
            // classification with no change to the unit box.
            if(mainWindow2Pointer.cardType == CardType.T910_CTRL || mainWindow2Pointer.cardType == CardType.T910)
            {
                // While the flag is 1, the call only clears it and returns, keeping the
                // classification that readModbusDeviceVariableSetup has just read.
                if(ReadDevVarComboboxFlag == 0)
                {
                    classification = devVarListT910new[mainWindow2Pointer.t810ConfigHartDevVarCodeList.SelectedIndex];
                    classificationRW_T910 = classification;
                }
                else
                {
                    ReadDevVarComboboxFlag = 0;
                    return;
                }

                int pos = -1;

                for(int i = 0; i < listOfUnits.unitList.Count; i++)
                {
                    if(listOfUnits.unitList[i].typeNumber == classificationRW_T910)
                    {
                        classificationPos = i;
                        pos = i;
                    }
                }

                if(pos > -1)
                {
                    mainWindow2Pointer.t810ConfigInternalUnit.Items.Clear();

                    for(int i = 0; i < listOfUnits.unitList[pos].types.Count; i++)
                    {
                        mainWindow2Pointer.t810ConfigInternalUnit.Items.Add(listOfUnits.unitList[pos].types[i].unitID + " " + listOfUnits.unitList[pos].types[i].unitType);
                    }
                }
                return;
            }

            const uint READ_DEVICE_VARIABLE_UNIT = 54;
            Hart_Command_Handler.setCommandNumber(READ_DEVICE_VARIABLE_UNIT);
            
            // Convert.ToUInt32 throws on -1, so the non-T910 path also needs a selection.
            uint devVarIndex = Convert.ToUInt32(mainWindow2Pointer.t810ConfigHartDevVarCodeList.SelectedIndex);
            Hart_Command_Handler.setInteger(0, 1, devVarIndex);

            int result = Hart_Command_Handler.sendCommand(1, "Fill Device Variable Classification", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            classification = Hart_Command_Handler.getInteger(21, 1);
        }

        /// <summary>
        /// Builds the 27-byte request of command 191, which has the same layout as bytes 0 to 26 of
        /// the command 190 response. Update period and state travel separately through
        /// WriteUpdatePeriod and WriteVariableState. Returns false when nothing is Yellow or the
        /// write succeeded, and true when it stopped on a missing selection, unparsable text or a
        /// NOK result.
        /// </summary>
        public bool writeModbusDeviceVariableSetup()
        {
            int result;

            if((mainWindow2Pointer.t810ConfigInternalUnit.BorderBrush        != Brushes.Yellow) &&
               (mainWindow2Pointer.t810ConfigValueScaling.Background     != Brushes.Yellow) &&
               (mainWindow2Pointer.t810ConfigValueOffset.Background     != Brushes.Yellow) &&
               (mainWindow2Pointer.t810ConfigDataType.BorderBrush      != Brushes.Yellow) &&
               (mainWindow2Pointer.t810ConfigRegisterAddress.Background != Brushes.Yellow) &&
               (mainWindow2Pointer.t810ConfigFunctionCode.BorderBrush  != Brushes.Yellow) &&
               (mainWindow2Pointer.t810ConfigTransducerUpperLimit.Background    != Brushes.Yellow) &&
               (mainWindow2Pointer.t810ConfigTransducerLowerlimit.Background     != Brushes.Yellow) &&
               (mainWindow2Pointer.t810ConfigTransducerMinimumSpan.Background != Brushes.Yellow) &&
               (mainWindow2Pointer.t810ConigUpdatePeriod.Background != Brushes.Yellow) &&
               (mainWindow2Pointer.t810ConfigMudbusVariableState.BorderBrush != Brushes.Yellow))
            {
                return false;
            }
           
            Hart_Command_Handler.setCommandNumber(191);

            if(mainWindow2Pointer.t810ModbusIndex.SelectedIndex > -1)
            {
                Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.t810ModbusIndex.SelectedIndex));
            }
            else
            {
                MessageBox.Show("Please select Modbus Index");
                return true;
            }

            // The classification is taken from classificationRW_T910, not from a control. That
            // field is set by the last device read or by the last table selection.
            Hart_Command_Handler.setInteger(1, 1, classificationRW_T910);
            uint unitType;

            if(mainWindow2Pointer.t810ConfigInternalUnit.SelectedIndex > -1)
            {
                // The unit position is resolved against classificationPos. That field must still
                // point at the classification whose units fill t810ConfigInternalUnit.
                // fillDeviceVariableUnitList writes the same field.
                unitType = listOfUnits.unitList[classificationPos].types[mainWindow2Pointer.t810ConfigInternalUnit.SelectedIndex].unitID;
                Hart_Command_Handler.setInteger(2, 1, unitType);
            }
            else
            {
                MessageBox.Show("Please select an Internal Unit");
                return true;
            }

            float valueScaling;

            try
            {
                valueScaling = Convert.ToSingle(mainWindow2Pointer.t810ConfigValueScaling.Text);
                Hart_Command_Handler.setFloat(3, valueScaling);
            }
            catch
            {
                MessageBox.Show("Invalid input Value Scaling");
                return true;
            }

            float valueOffset;

            try
            {
                valueOffset = Convert.ToSingle(mainWindow2Pointer.t810ConfigValueOffset.Text);
                Hart_Command_Handler.setFloat(7, valueOffset);
            }
            catch
            {
                MessageBox.Show("Invalid input Value Offset");
                return true;
            }

            // The data type position goes out as the code, matching readModbusDeviceVariableSetup,
            // which selects by code.
            if(mainWindow2Pointer.t810ConfigDataType.SelectedIndex > -1)
            {
                Hart_Command_Handler.setInteger(11, 1, Convert.ToUInt32(mainWindow2Pointer.t810ConfigDataType.SelectedIndex));
            }
            else
            {
                MessageBox.Show("Please select a Data Type");
                return true;
            }

            uint registerAddress;
            try
            {
                registerAddress = Convert.ToUInt32(mainWindow2Pointer.t810ConfigRegisterAddress.Text);
                Hart_Command_Handler.setInteger(12, 2, registerAddress);
            }
            catch
            {
                MessageBox.Show("Invalid input Register Address");
                return true;
            }

            // Positions 0 and 1 become function codes 3 and 4.
            if(mainWindow2Pointer.t810ConfigFunctionCode.SelectedIndex > -1)
            {
                Hart_Command_Handler.setInteger(14, 1, Convert.ToUInt32(mainWindow2Pointer.t810ConfigFunctionCode.SelectedIndex) + 3);
            }
            else
            {
                MessageBox.Show("Please select a Function Code");
                return true;
            }

            float upperLimit;

            try
            {
                upperLimit = Convert.ToSingle(mainWindow2Pointer.t810ConfigTransducerUpperLimit.Text);
                Hart_Command_Handler.setFloat(15, upperLimit);
            }
            catch
            {
                MessageBox.Show("Invalid input Transducer Upper Limit");
                return true;
            }

            float lowerLimit;

            try
            {
                lowerLimit = Convert.ToSingle(mainWindow2Pointer.t810ConfigTransducerLowerlimit.Text);
                Hart_Command_Handler.setFloat(19, lowerLimit);
            }
            catch
            {
                MessageBox.Show("Invalid input Transducer Lower Limit");
                return true;
            }

            float minimumSpan;

            try
            {
                minimumSpan = Convert.ToSingle(mainWindow2Pointer.t810ConfigTransducerMinimumSpan.Text);
                Hart_Command_Handler.setFloat(23, minimumSpan);
            }
            catch
            {
                MessageBox.Show("Invalid input Transducer Minimum Span");
                return true;
            }

            // The request length 27 covers bytes 0 to 26, ending with the minimum-span float at
            // bytes 23 to 26.
            result = Hart_Command_Handler.sendCommand(27, "Write Modbus Device Variable Setup. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return true;
            }

            // The page is marked unedited only after success. Until then every Yellow field stays
            // marked for the next attempt.
            mainWindow2Pointer.t810ConfigHartDevVarCodeList.BorderBrush = System.Windows.Media.Brushes.Gray;
            mainWindow2Pointer.t810ConfigInternalUnit.BorderBrush = System.Windows.Media.Brushes.White;
            mainWindow2Pointer.t810ConfigValueScaling.Background  = Brushes.White;
            mainWindow2Pointer.t810ConfigValueOffset.Background = Brushes.White;
            mainWindow2Pointer.t810ConfigDataType.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.t810ConfigRegisterAddress.Background = Brushes.White;
            mainWindow2Pointer.t810ConfigFunctionCode.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.t810ConfigTransducerUpperLimit.Background = Brushes.White;
            mainWindow2Pointer.t810ConfigTransducerLowerlimit.Background = Brushes.White;
            mainWindow2Pointer.t810ConfigTransducerMinimumSpan.Background = Brushes.White;
            mainWindow2Pointer.t810ConigUpdatePeriod.Background = Brushes.White;
            mainWindow2Pointer.t810ConfigMudbusVariableState.BorderBrush = Brushes.Gray;
            return false;
        }

        /// <summary>
        /// Command 193 with the Modbus index in byte 0 and the state position in byte 1, and both
        /// selections are required. It runs only when the state box border is Yellow.
        /// </summary>
        public void WriteVariableState()
        {
            int result;

            if(mainWindow2Pointer.t810ConfigMudbusVariableState.BorderBrush != Brushes.Yellow)
            {
                return;
            }

            Hart_Command_Handler.setCommandNumber(193);

            if(mainWindow2Pointer.t810ConfigMudbusVariableState.SelectedIndex > -1 && mainWindow2Pointer.t810ModbusIndex.SelectedIndex > -1)
            {
                if(mainWindow2Pointer.t810ModbusIndex.SelectedIndex > -1)
                {
                    Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.t810ModbusIndex.SelectedIndex));
                }
                else
                {
                    MessageBox.Show("Please Select Modbus Index");
                    return;
                }
                Hart_Command_Handler.setInteger(1, 1, Convert.ToUInt32(mainWindow2Pointer.t810ConfigMudbusVariableState.SelectedIndex));
                
                result = Hart_Command_Handler.sendCommand(2, "Write Modbus Device Variable State. ", true);

                if(result == MacroType.COMMAND_CODE_NOK)
                {
                    return;
                }

                uint responseState = Hart_Command_Handler.getInteger(1, 1);

                if(responseState == 0)
                {
                    return;
                }
            }
            else
            {
                MessageBox.Show("Please select a Modbus Variable State and Modbus Index");
            }
        }

        /// <summary>
        /// Command 192 with the Modbus index in byte 0 and the update period in bytes 1 to 4. A
        /// warning whose response code is 8 shows the rounding note.
        /// </summary>
        public void WriteUpdatePeriod()
        {
            int result;

            if(mainWindow2Pointer.t810ConigUpdatePeriod.Background != Brushes.Yellow)
            {
                return;
            }
            Hart_Command_Handler.setCommandNumber(192);

            if(mainWindow2Pointer.t810ModbusIndex.SelectedIndex == -1)
            {
                MessageBox.Show("Please Select Modbus Index");
                return;
            }

            uint updatePeriod;

            try
            {
                updatePeriod = Convert.ToUInt32(mainWindow2Pointer.t810ConigUpdatePeriod.Text);
            }
            catch
            {
                MessageBox.Show("Invalid Input: Update Period");
                return;
            }

            Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.t810ModbusIndex.SelectedIndex));
            Hart_Command_Handler.setInteger(1, 4, updatePeriod);

            result = Hart_Command_Handler.sendCommand(5, "Write Modbus Update Period. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            if(result == MacroType.COMMAND_CODE_WARNING)
            {
                if(Hart_Command_Handler.getResponseCode() == 0x00000008)
                {
                    MessageBox.Show("Note: Update Period was adjusted to nearest 1000 ms", "Warning");
                }
            }
        }

        /// <summary>
        /// Command 195 with the status variable index in byte 0. The response gives the register
        /// address in bytes 1 to 2, the function code in byte 3, the update period in bytes 4 to 7
        /// and the state in byte 8. Values outside the known codes leave their boxes unchanged.
        /// </summary>
        public void ReadStatusVariableSetup()
        {
            int result;
         
            Hart_Command_Handler.setCommandNumber(195);
            if(mainWindow2Pointer.t810StatusVariableSetup.SelectedIndex > -1)
            {
                Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.t810StatusVariableSetup.SelectedIndex));
            }
            else
            {
                MessageBox.Show("Please Select Status Variable Index");
                return;
            }

            result = Hart_Command_Handler.sendCommand(1, "Read Modbus Status Variable Setup. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            mainWindow2Pointer.t810StatusVariablesConfigRegisterAddress.Text = Convert.ToString(Hart_Command_Handler.getInteger(1, 2));
            uint functionCode = Hart_Command_Handler.getInteger(3, 1);

            if(functionCode == 3)
            {
                mainWindow2Pointer.t810StatusVariablesFunctionCode.SelectedIndex = 0;
            }
            else if(functionCode == 4)
            {
                mainWindow2Pointer.t810StatusVariablesFunctionCode.SelectedIndex = 1;
            }

            mainWindow2Pointer.t810StatusUpdatePeriodConfig.Text = Convert.ToString(Hart_Command_Handler.getInteger(4, 4));
            uint modbusVariableState = Hart_Command_Handler.getInteger(8, 1);

            if(modbusVariableState == 0)
            {
                mainWindow2Pointer.t810ModbusVariableStateConfig.SelectedIndex = 0;
            }

            else if(modbusVariableState == 1)
            {
                mainWindow2Pointer.t810ModbusVariableStateConfig.SelectedIndex = 1;
            }

            mainWindow2Pointer.t810StatusVariablesConfigRegisterAddress.Background = Brushes.White;
            mainWindow2Pointer.t810StatusVariablesFunctionCode.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.t810StatusUpdatePeriodConfig.Background     = Brushes.White;
            mainWindow2Pointer.t810ModbusVariableStateConfig.BorderBrush        = Brushes.Gray;
        }

        /// <summary>
        /// Four-byte command 196: status index, two-byte register address, and function code as
        /// position + 3. It runs when the register or function-code control is Yellow, and both
        /// values are sent together.
        /// </summary>
        public void WriteModbusStatusVariableSetup()
        {
            int result;


            if((mainWindow2Pointer.t810StatusVariablesConfigRegisterAddress.Background != Brushes.Yellow) &&
               (mainWindow2Pointer.t810StatusVariablesFunctionCode.BorderBrush != Brushes.Yellow))
            {
                return;
            }
            Hart_Command_Handler.setCommandNumber(196);

            if(mainWindow2Pointer.t810StatusVariableSetup.SelectedIndex > -1)
            {
                Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.t810StatusVariableSetup.SelectedIndex));
            }
            else
            {
                MessageBox.Show("Please Select Status Variable Index");
                return;
            }

            uint registerAddress;

            try
            {
                registerAddress = Convert.ToUInt32(mainWindow2Pointer.t810StatusVariablesConfigRegisterAddress.Text);
                Hart_Command_Handler.setInteger(1, 2, registerAddress);
            }
            catch
            {
                MessageBox.Show("Invalid Input: Register Address");
                return;
            }

            if(mainWindow2Pointer.t810StatusVariablesFunctionCode.SelectedIndex > -1)
            {
                Hart_Command_Handler.setInteger(3, 1, Convert.ToUInt32(mainWindow2Pointer.t810StatusVariablesFunctionCode.SelectedIndex) + 3);
            }
            else
            {
                MessageBox.Show("Please select a Function Code");
                return;
            }

            result = Hart_Command_Handler.sendCommand(4, "Write Modbus Status Variable Setup. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }
        }

        /// <summary>
        /// Command 197 with the status index in byte 0 and the period in bytes 1 to 4. Unlike
        /// WriteUpdatePeriod, any warning shows the rounding note without checking the response
        /// code. warningflag is cleared whenever the result is not NOK.
        /// </summary>
        public void writeModbusStatusUpdatePeriod()
        {
            int result;

            if(mainWindow2Pointer.t810StatusUpdatePeriodConfig.Background != Brushes.Yellow)
            {
                return;
            }

            Hart_Command_Handler.setCommandNumber(197);

            uint updatePeriod;

            if(mainWindow2Pointer.t810StatusVariableSetup.SelectedIndex > -1)
            {
                Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.t810StatusVariableSetup.SelectedIndex));
            }
            else
            {
                MessageBox.Show("Please Select Status Variable Index");
                return;
            }

            try
            {
                updatePeriod = Convert.ToUInt32(mainWindow2Pointer.t810StatusUpdatePeriodConfig.Text);
                Hart_Command_Handler.setInteger(1, 4, updatePeriod);
            }
            catch
            {
                MessageBox.Show("Invalid Input: Update Period");
                return;
            }

            result = Hart_Command_Handler.sendCommand(5, "Write Modbus Status Update Period. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            if(result == MacroType.COMMAND_CODE_WARNING)
            {
                MessageBox.Show("Note: Update Period was adjusted to nearest 1000 ms", "Warning");
            }

            mainWindow2Pointer.warningflag = false;
        }

        /// <summary>
        /// Command 198 with the status index in byte 0 and the state position in byte 1; it runs
        /// only when the state box border is Yellow.
        /// </summary>
        public void writeModbusVariableStatus()
        {

            int result;

            if(mainWindow2Pointer.t810ModbusVariableStateConfig.BorderBrush != Brushes.Yellow)
            {
                return;
            }

            Hart_Command_Handler.setCommandNumber(198);

            if(mainWindow2Pointer.t810StatusVariableSetup.SelectedIndex > -1)
            {
                Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.t810StatusVariableSetup.SelectedIndex));
            }
            else
            {
                MessageBox.Show("Please Select Status Variable Index");
                return;
            }

            if(mainWindow2Pointer.t810ModbusVariableStateConfig.SelectedIndex > -1)
            {
                Hart_Command_Handler.setInteger(1, 1, Convert.ToUInt32(mainWindow2Pointer.t810ModbusVariableStateConfig.SelectedIndex));
            }
            else
            {
                MessageBox.Show("Please Select a Modbus Variable State");
                return;
            }

            result = Hart_Command_Handler.sendCommand(2, "Write Modbus Variable State. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }
        }



        /// <summary>
        /// Skips the read only while all four boxes have White borders; after a read they are Gray,
        /// so later calls read again. Command 50 returns the four codes in bytes 0 to 3, and each
        /// code is used directly as a box position. That holds while the boxes list indices from
        /// position 0, as fillActiveHartDevVarCodeList builds them.
        /// </summary>
        public void readDynamicVariableAssignment()
        {
            if( mainWindow2Pointer.DynamicVariablePrimaryVariableCode.BorderBrush == Brushes.White
             && mainWindow2Pointer.DynamicVariablesSecondaryVariableCode.BorderBrush == Brushes.White
             && mainWindow2Pointer.DynamicVariablesThirdVariableCode.BorderBrush == Brushes.White
             && mainWindow2Pointer.DynamicVariablesFourthVariableCode.BorderBrush == Brushes.White)
            {
                return;
            }

            Hart_Command_Handler.setCommandNumber(50);
            int result;

            result = Hart_Command_Handler.sendCommand(0, "Read Dynamic Variable Assignment", true);
            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            uint primaryVariableCode = Hart_Command_Handler.getInteger(0, 1);

            // The primary box has no "Not used" entry, so code 250 leaves its selection unchanged.
            if(primaryVariableCode != 250)
            {
                mainWindow2Pointer.DynamicVariablePrimaryVariableCode.SelectedIndex = Convert.ToInt32(primaryVariableCode);
            }

            uint secondaryVariableCode = Hart_Command_Handler.getInteger(1, 1);

            if(secondaryVariableCode != 250)
            {
                mainWindow2Pointer.DynamicVariablesSecondaryVariableCode.SelectedIndex = Convert.ToInt32(secondaryVariableCode);
            }
            else
            {
                // Code 250 selects the last entry, "Not used". With eight indices plus that entry,
                // Items.Count is 9 and the selection becomes 8.
                mainWindow2Pointer.DynamicVariablesSecondaryVariableCode.SelectedIndex = mainWindow2Pointer.DynamicVariablesSecondaryVariableCode.Items.Count - 1;
            }

            uint thirdVariableCode = Hart_Command_Handler.getInteger(2, 1);

            if(thirdVariableCode != 250)
            {
                mainWindow2Pointer.DynamicVariablesThirdVariableCode.SelectedIndex = Convert.ToInt32(thirdVariableCode);
            }
            else
            {
                mainWindow2Pointer.DynamicVariablesThirdVariableCode.SelectedIndex = mainWindow2Pointer.DynamicVariablesThirdVariableCode.Items.Count - 1;
            }

            uint fourthVariableCode = Hart_Command_Handler.getInteger(3, 1);

            if(fourthVariableCode != 250)
            {
                mainWindow2Pointer.DynamicVariablesFourthVariableCode.SelectedIndex = Convert.ToInt32(fourthVariableCode);
            }
            else
            {
                mainWindow2Pointer.DynamicVariablesFourthVariableCode.SelectedIndex = mainWindow2Pointer.DynamicVariablesFourthVariableCode.Items.Count - 1;
            }

            mainWindow2Pointer.DynamicVariablePrimaryVariableCode.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.DynamicVariablesSecondaryVariableCode.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.DynamicVariablesThirdVariableCode.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.DynamicVariablesFourthVariableCode.BorderBrush = Brushes.Gray;


        }

        /// <summary>
        /// Sends command 51 with four one-byte codes when any of the four boxes is Yellow, and
        /// every box needs a selection. Afterwards readDynamicVariableAssignment reloads the codes
        /// the device holds and sets the borders back to Gray.
        /// </summary>
        public void WriteDynamicVariableAssignment()
        {
            if(mainWindow2Pointer.DynamicVariablePrimaryVariableCode.BorderBrush != Brushes.Yellow &&
            mainWindow2Pointer.DynamicVariablesSecondaryVariableCode.BorderBrush != Brushes.Yellow &&
            mainWindow2Pointer.DynamicVariablesThirdVariableCode.BorderBrush != Brushes.Yellow &&
            mainWindow2Pointer.DynamicVariablesFourthVariableCode.BorderBrush != Brushes.Yellow)
            { 
                return;
            }

            Hart_Command_Handler.setCommandNumber(51);
            if(mainWindow2Pointer.DynamicVariablePrimaryVariableCode.SelectedIndex > -1)
            {
                Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.DynamicVariablePrimaryVariableCode.SelectedIndex));
            }
            else
            {
                MessageBox.Show("Please select a Primary Variable value");
                return;
            }

            if(mainWindow2Pointer.DynamicVariablesSecondaryVariableCode.SelectedIndex > -1)
            {
                // The position equal to maxDeviceVariablesInternal is the "Not used" entry. With
                // 8, position 8 goes out as 250, while position 3 goes out as 3.
                if(mainWindow2Pointer.DynamicVariablesSecondaryVariableCode.SelectedIndex == maxDeviceVariablesInternal) // Invalid code
                {
                    Hart_Command_Handler.setInteger(1, 1,250);
                }
                else
                {
                    Hart_Command_Handler.setInteger(1, 1, Convert.ToUInt32(mainWindow2Pointer.DynamicVariablesSecondaryVariableCode.SelectedIndex));
                }
            }
            else
            {
                MessageBox.Show("Please selec a Secondary Variable value");
                return;
            }

            if(mainWindow2Pointer.DynamicVariablesThirdVariableCode.SelectedIndex > -1)
            {

                if(mainWindow2Pointer.DynamicVariablesThirdVariableCode.SelectedIndex == maxDeviceVariablesInternal) // Invalid code
                {
                    Hart_Command_Handler.setInteger(2, 1, 250);
                }
                else
                {
                    Hart_Command_Handler.setInteger(2, 1, Convert.ToUInt32(mainWindow2Pointer.DynamicVariablesThirdVariableCode.SelectedIndex));
                }
            }
            else
            {
                MessageBox.Show("Please select a Third Variable Value");
                return;
            }

            if(mainWindow2Pointer.DynamicVariablesFourthVariableCode.SelectedIndex > -1)
            {
                if(mainWindow2Pointer.DynamicVariablesFourthVariableCode.SelectedIndex == maxDeviceVariablesInternal) // Invalid code
                {
                    Hart_Command_Handler.setInteger(3, 1, 250);
                }
                else
                {

                    Hart_Command_Handler.setInteger(3, 1, Convert.ToUInt32(mainWindow2Pointer.DynamicVariablesFourthVariableCode.SelectedIndex));
                }
            }
            else
            {
                MessageBox.Show("Please select a Fourth Variable Value");
                return;
            }

            int result = Hart_Command_Handler.sendCommand(4, "Write Dynamic Variable Assignment", true);
            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            // The reload does run here, because the borders are still Yellow rather than White.
            readDynamicVariableAssignment();

        }

        /// <summary>
        /// Reads the active mode first, then the configured mode, each through command 201.
        /// </summary>
        public void readTransducerControllMode()
        {
            readTransducerControllModeActive();
            readTransducerControllModeConfigured();
        }

        public void readTransducerControllModeActive()
        {

            // Command 201 with selector 0 in byte 0 reads the active mode. Byte 1 of the response
            // is 0, 1 or 2; any other value leaves the text as it was.
            Hart_Command_Handler.setCommandNumber(201);
            Hart_Command_Handler.setInteger(0, 1, 0);
            int result;

            result = Hart_Command_Handler.sendCommand(1, "Read Transducer Controll Mode. ", true);
            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }
            uint responseMode = Hart_Command_Handler.getInteger(1, 1);

            if(responseMode == 0x00)
            {
                mainWindow2Pointer.TransducerControllActiveMode.Text = "Disabled";
            }
            else if(responseMode == 0x01)
            {
                mainWindow2Pointer.TransducerControllActiveMode.Text = "Modbus On";
            }
            else if(responseMode == 0x02)
            {
                mainWindow2Pointer.TransducerControllActiveMode.Text = "Simulated Instrument";
            }
        }

        public void readTransducerControllModeConfigured()
        {

            // The same command with selector 1 reads the configured mode into its own text box.
            Hart_Command_Handler.setCommandNumber(201);
            Hart_Command_Handler.setInteger(0, 1, 1);
            int result;
            result = Hart_Command_Handler.sendCommand(1, "Read Transducer Cotroll Mode. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            uint responseMode = Hart_Command_Handler.getInteger(1, 1);

            if(responseMode == 0x00)
            {
                mainWindow2Pointer.TransDucerControllConfiguredMode.Text = "Disabled";
            }
            else if(responseMode == 0x01)
            {
                mainWindow2Pointer.TransDucerControllConfiguredMode.Text = "Modbus On";
            }
            else if(responseMode == 0x02)
            {
                mainWindow2Pointer.TransDucerControllConfiguredMode.Text = "Simulated Instrument";
            }

        }

        public void writeTransducerControllMode()
        {

            Hart_Command_Handler.setCommandNumber(202);
            int result;
            if(mainWindow2Pointer.transducerControlTransdcuerControlCode.SelectedIndex > -1)
            {
                // The position plus 1 is sent, so position 0 sends 1 and position 1 sends 2. Mode
                // 0 cannot be sent from this box.
                Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.transducerControlTransdcuerControlCode.SelectedIndex) + 1);
            }
            else
            {
                MessageBox.Show("Please Select Transducer Controll Code");
                return;
            }

            result = Hart_Command_Handler.sendCommand(1, "Write Transducer Controll Mode. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            // Both modes are read again so the page shows what the device reports after the write.
            readTransducerControllMode();
        }


        /// <summary>
        /// Reads the network ID, join mode and join status in that order, then has the window
        /// update its status display.
        /// </summary>
        public void fillWirelessSetupPage()
        {
            readNetworkID();
            readJoinMode();
            readJoinStatus();
            mainWindow2Pointer.updateStatus();
        }

        /// <summary>
        /// Command 774 without request bytes: bytes 0 to 1 go to the network ID box, and bytes 2 to
        /// 3 go to the second ID box.
        /// </summary>
        public void readNetworkID()
        {
            Hart_Command_Handler.setCommandNumber(774);
            int result = Hart_Command_Handler.sendCommand(0, "Read Network ID", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            mainWindow2Pointer.wierelessSetupNetworkID.Text = Convert.ToString(Hart_Command_Handler.getInteger(0, 2));
            mainWindow2Pointer.wirelessSetupNetworkIDOld.Text = Convert.ToString(Hart_Command_Handler.getInteger(2, 2));
        }

        /// <summary>
        /// Command 772: code 0 selects position 0 and code 2 selects position 1, the inverse of
        /// joinModeWrite. Code 1, or any code of 3 or more, keeps the current selection.
        /// </summary>
        public void readJoinMode()
        {
            Hart_Command_Handler.setCommandNumber(772);
            int result = Hart_Command_Handler.sendCommand(0, "Read Join Mode Configuration. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            uint modeValue = Hart_Command_Handler.getInteger(0, 1);

            if(modeValue < 3)
            {
                if(modeValue == 0)
                {
                    mainWindow2Pointer.WirelessSetupJoinMode.SelectedIndex = 0;
                }
                else if(modeValue == 2)
                {
                    mainWindow2Pointer.WirelessSetupJoinMode.SelectedIndex = 1;
                }
            }
        }

        /// <summary>
        /// The ID is parsed before the command number is set, so bad text returns with a message
        /// and no exchange. Command 773 carries it in bytes 0 to 1. A warning with response code 8
        /// shows the note about the next join, and the echoed ID replaces the text.
        /// </summary>
        public void writeNetworkID()
        {
            int result;

            uint networkID;
            try
            {
                networkID = Convert.ToUInt32(mainWindow2Pointer.wierelessSetupNetworkID.Text);
            }
            catch
            {
                MessageBox.Show("Invalid input networkID");
                return;
            }

            Hart_Command_Handler.setCommandNumber(773);

            Hart_Command_Handler.setInteger(0, 2, networkID);

            result = Hart_Command_Handler.sendCommand(2, "Write Network ID. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            if(result == MacroType.COMMAND_CODE_WARNING && Hart_Command_Handler.getResponseCode() == 0x00000008)
            {
                MessageBox.Show("Note: New Network ID will be used next join or upon restarting the network!");
            }            

            mainWindow2Pointer.wierelessSetupNetworkID.Text = Convert.ToString(Hart_Command_Handler.getInteger(0, 2));
        }

        /// <summary>
        /// Command 768 with a 16-byte key built from four text boxes, placed at offsets 0, 4, 8 and
        /// 12. Only the first eight characters of each box are parsed as hexadecimal. A box with
        /// fewer than eight characters makes Substring throw, which shows the invalid-input message
        /// before anything is sent.
        /// </summary>
        public void writeJoinKey()
        {

            int result;
            Hart_Command_Handler.setCommandNumber(768);

            string number;
            uint hexNumber;

            try
            {
                number = mainWindow2Pointer.wireLessSettingsJoinKeyPart0.Text.Substring(0, 8);
                hexNumber = UInt32.Parse(number, System.Globalization.NumberStyles.HexNumber);
                Hart_Command_Handler.setInteger(0, 4, hexNumber);

                number = mainWindow2Pointer.wireLessSettingsJoinKeyPart1.Text.Substring(0, 8);
                hexNumber = UInt32.Parse(number, System.Globalization.NumberStyles.HexNumber);
                Hart_Command_Handler.setInteger(4, 4, hexNumber);

                number = mainWindow2Pointer.wireLessSettingsJoinKeyPart2.Text.Substring(0, 8);
                hexNumber = UInt32.Parse(number, System.Globalization.NumberStyles.HexNumber);
                Hart_Command_Handler.setInteger(8, 4, hexNumber);

                number = mainWindow2Pointer.wireLessSettingsJoinKeyPart3.Text.Substring(0, 8);
                hexNumber = UInt32.Parse(number, System.Globalization.NumberStyles.HexNumber);
                Hart_Command_Handler.setInteger(12, 4, hexNumber);

            }
            catch
            {
                MessageBox.Show("Invalid Input Join Key");
                return;
            }
            
            result = Hart_Command_Handler.sendCommand(16, "Write Join Key. ", true);           

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            // The echoed words are shown again as eight upper-case hex digits each.
            mainWindow2Pointer.wireLessSettingsJoinKeyPart0.Text = Hart_Command_Handler.getInteger(0, 4).ToString("X8");
            mainWindow2Pointer.wireLessSettingsJoinKeyPart1.Text = Hart_Command_Handler.getInteger(4, 4).ToString("X8");
            mainWindow2Pointer.wireLessSettingsJoinKeyPart2.Text = Hart_Command_Handler.getInteger(8, 4).ToString("X8");
            mainWindow2Pointer.wireLessSettingsJoinKeyPart3.Text = Hart_Command_Handler.getInteger(12, 4).ToString("X8");


        }



        /// <summary>
        /// Command 771: position 1 is sent as join mode 2, and any other position as its own
        /// number, so position 0 sends 0.
        /// </summary>
        public void joinModeWrite()
        {
            Hart_Command_Handler.setCommandNumber(771);

            if(mainWindow2Pointer.WirelessSetupJoinMode.SelectedIndex > -1)
            {
                if(mainWindow2Pointer.WirelessSetupJoinMode.SelectedIndex == 1)
                {
                    Hart_Command_Handler.setInteger(0, 1, 2);
                }
                else
                {
                    Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.WirelessSetupJoinMode.SelectedIndex));
                }
                
            }
            else
            {
                MessageBox.Show("Please select Join Mode");
                return;
            }

            Hart_Command_Handler.sendCommand(5, "Write Join Mode. ", true);
        }



        /// <summary>
        /// Command 769 with no request bytes. The low four bits of byte 0 give the wireless mode,
        /// and bytes 1 to 2 are a flag set that lights one indicator per bit. Bytes 3 to 13 hold
        /// counters and timers.
        /// </summary>
        public void readJoinStatus()
        {
            const uint WIRELESS_MODE_MASK = 0x0F;

            const uint WIRELESS_MODE_IDLE = 0;
            const uint WIRELESS_MODE_ACTIVE_SEARCH = 1;
            const uint WIRELESS_MODE_NEGOTIATING = 2;
            const uint WIRELESS_MODE_QUARANTAINED = 3;
            const uint WIRELESS_MODE_OPERATIONAL = 4;
            const uint WIRELESS_MODE_SUSPENDED = 5;
            const uint WIRELESS_MODE_DEEP_SLEEP = 6;
            const uint WIRELESS_MODE_RESERVED = 7;

            const uint WIRELESS_MODE_ACTIVE_SEARCH_MASK = 0x0001;
            const uint WIRELESS_MODE_NETWORK_FOUND_MASK = 0x0002;
            const uint WIRELESS_MODE_NEGOTIATING_MASK = 0x0004;
            const uint WIRELESS_MODE_QUARANTINED_MASK = 0x0008;
            const uint WIRELESS_MODE_JOINED_MASK = 0x0010;
            const uint WIRELESS_MODE_JOIN_FAILURE_MASK = 0x0020;
            const uint WIRELESS_MODE_LOST_MASK = 0x0040;
            const uint WIRELESS_MODE_SUSPENDED_MASK = 0x0080;
            const uint WIRELESS_MODE_DEEP_SLEEP_MASK = 0x0100;
            const uint WIRELESS_MODE_SCAN_IN_PROGRESS_MASK = 0x0200;
            const uint WIRELESS_MODE_OPERATION_MASK = 0x0400;

            Hart_Command_Handler.setCommandNumber(769);
            int result = Hart_Command_Handler.sendCommand(0, "Read Join Status. ", true);
            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            uint stateValue = Hart_Command_Handler.getInteger(0, 1);
            // The mask keeps values 0 to 15, but only 0 to 7 have a case, so 8 to 15 leave the
            // mode text and colour unchanged. A state byte of 0x14 masks to 4 and shows
            // Operational.
            uint wirelessMode = stateValue & WIRELESS_MODE_MASK;

            switch(wirelessMode)
            {
                case WIRELESS_MODE_IDLE:
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Text = "Idle";
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Background = Brushes.LightGray;
                    break;
                case WIRELESS_MODE_ACTIVE_SEARCH:
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Text = "Active Search";
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Background = Brushes.Yellow;
                    break;
                case WIRELESS_MODE_NEGOTIATING:
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Text = "Negotiating";
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Background = Brushes.Yellow;
                    break;
                case WIRELESS_MODE_QUARANTAINED:
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Text = "Quarantined";
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Background = Brushes.LightSkyBlue;
                    break;
                case WIRELESS_MODE_OPERATIONAL:
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Text = "Operational";
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Background = Brushes.LawnGreen;
                    break;
                case WIRELESS_MODE_SUSPENDED:
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Text = "Suspended";
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Background = Brushes.Red;
                    break;
                case WIRELESS_MODE_DEEP_SLEEP:
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Text = "Deep Sleep/Ultra-low Power/ Passive Search";
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Background = Brushes.LightGray;
                    break;
                case WIRELESS_MODE_RESERVED:
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Text = "Reserved";
                    mainWindow2Pointer.wireLessSettingsWireLessMode.Background = Brushes.LightGray;
                    break;
            }

            // Each of the eleven low bits drives one indicator; a value of 0x0011 lights the first
            // and the fifth. A join-failure bit lights Orange and a lost bit lights Red, other set
            // bits light LawnGreen, and clear bits show LightGray.
            uint bitMapValue = Hart_Command_Handler.getInteger(1, 2);

            if((bitMapValue & WIRELESS_MODE_ACTIVE_SEARCH_MASK) != 0)
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus1.Fill = Brushes.LawnGreen;
            }
            else
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus1.Fill = Brushes.LightGray;
            }

            if((bitMapValue & WIRELESS_MODE_NETWORK_FOUND_MASK) != 0)
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus2.Fill = Brushes.LawnGreen;
            }
            else
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus2.Fill = Brushes.LightGray;
            }

            if((bitMapValue & WIRELESS_MODE_NEGOTIATING_MASK) != 0)
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus3.Fill = Brushes.LawnGreen;
            }
            else
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus3.Fill = Brushes.LightGray;
            }

            if((bitMapValue & WIRELESS_MODE_QUARANTINED_MASK) != 0)
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus4.Fill = Brushes.LawnGreen;
            }
            else
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus4.Fill = Brushes.LightGray;
            }
            if((bitMapValue & WIRELESS_MODE_JOINED_MASK) != 0)
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus5.Fill = Brushes.LawnGreen;
            }
            else
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus5.Fill = Brushes.LightGray;
            }
            if((bitMapValue & WIRELESS_MODE_JOIN_FAILURE_MASK) != 0)
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus6.Fill = Brushes.Orange;
            }
            else
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus6.Fill = Brushes.LightGray;
            }
            if((bitMapValue & WIRELESS_MODE_LOST_MASK) != 0)
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus7.Fill = Brushes.Red;
            }
            else
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus7.Fill = Brushes.LightGray;
            }
            if((bitMapValue & WIRELESS_MODE_SUSPENDED_MASK) != 0)
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus8.Fill = Brushes.LawnGreen;
            }
            else
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus8.Fill = Brushes.LightGray;
            }
            if((bitMapValue & WIRELESS_MODE_DEEP_SLEEP_MASK) != 0)
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus9.Fill = Brushes.LawnGreen;
            }
            else
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus9.Fill = Brushes.LightGray;
            }
            if((bitMapValue & WIRELESS_MODE_SCAN_IN_PROGRESS_MASK)!= 0)
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus10.Fill = Brushes.LawnGreen;
            }
            else
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus10.Fill = Brushes.LightGray;
            }
            if((bitMapValue & WIRELESS_MODE_OPERATION_MASK)!= 0)
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus11.Fill = Brushes.LawnGreen;
            }
            else
            {
                mainWindow2Pointer.wirelessSettingsJoinStatus11.Fill = Brushes.LightGray;
            }

            // The counts are single bytes at offsets 3, 4 and 5, and the two timers are four bytes
            // each at offsets 6 and 10.
            mainWindow2Pointer.wirelessSettingsNumberOfNeghbors.Text = Convert.ToString(Hart_Command_Handler.getInteger(3, 1));
            mainWindow2Pointer.wirelessSettingsNumberofAdvPackets.Text = Convert.ToString(Hart_Command_Handler.getInteger(4, 1));
            mainWindow2Pointer.wirelessSettingsNumberofJoinAttempts.Text = Convert.ToString(Hart_Command_Handler.getInteger(5, 1));
            mainWindow2Pointer.wirelessSettingsJoinRetryTimer.Text = Convert.ToString(Hart_Command_Handler.getInteger(6, 4));
            mainWindow2Pointer.wirelessSettingsNetworkSearchTimer.Text = Convert.ToString(Hart_Command_Handler.getInteger(10, 4));
        }

        /// <summary>
        /// Only T910 variants start monitoring: the label is shown, the stopwatch resumes, and the
        /// poll and blink handlers are attached. Other card types leave everything untouched.
        /// </summary>
        public void monitorStatus()
        {
            if(mainWindow2Pointer.cardType == CardType.T910 || mainWindow2Pointer.cardType == CardType.T910_CTRL || mainWindow2Pointer.cardType == CardType.T910_WC)
            {
                //Start Automatic refresh for  HART Joined Status
                mainWindow2Pointer.MonitorLabel.Visibility = Visibility.Visible;
                stopwatch.Start();
                // Rendering fires once per frame on the UI thread, and both handlers throttle
                // themselves with the shared stopwatch. Both are removed before they are added, so
                // repeated calls keep one of each.
                CompositionTarget.Rendering -= pollJoinStatusOnRendering;
                CompositionTarget.Rendering -= blinkMonitorLabelOnRendering;
                CompositionTarget.Rendering += pollJoinStatusOnRendering;
                CompositionTarget.Rendering += blinkMonitorLabelOnRendering;
            }

        }




        /// <summary>
        /// Reads the join status once more than 2000 ms have passed since the last poll. The new
        /// timestamp is taken after the read, so the time the exchange itself takes is added to the
        /// gap.
        /// </summary>
        void pollJoinStatusOnRendering(object sender, EventArgs e)
        {
            if(stopwatch.ElapsedMilliseconds > lastJoinStatusPollMilliSeconds + 2000)
            {
                readJoinStatus();
                lastJoinStatusPollMilliSeconds = stopwatch.ElapsedMilliseconds;
            }
        }


        /// <summary>
        /// Toggles the monitor label between Visible and Hidden once more than 1000 ms have passed,
        /// giving a one-second blink.
        /// </summary>
        void blinkMonitorLabelOnRendering(object sender, EventArgs e)
        {
            if(stopwatch.ElapsedMilliseconds > lastMonitorBlinkMilliSeconds + 1000)
            {
                if(mainWindow2Pointer.MonitorLabel.Visibility == Visibility.Hidden)
                {
                    mainWindow2Pointer.MonitorLabel.Visibility = Visibility.Visible;
                }
                else
                {
                    mainWindow2Pointer.MonitorLabel.Visibility = Visibility.Hidden;

                }
                lastMonitorBlinkMilliSeconds = stopwatch.ElapsedMilliseconds;
            }
        }


        /// <summary>
        /// Hides the label and stops the stopwatch without detaching the handlers. They keep firing
        /// each frame but see no new elapsed time, so polling and blinking pause until
        /// monitorStatus starts the clock again.
        /// </summary>
        public void stopMinotorStatus()
        {
            mainWindow2Pointer.MonitorLabel.Visibility = Visibility.Hidden;
            stopwatch.Stop();
        }



        /// <summary>
        /// Command 105 without request bytes; byte 11 of the response becomes
        /// maxNumberOfBurstMessages, which fillOutBurstMessageList uses.
        /// </summary>
        public void readNumberOfBurstMessages()
        {
            Hart_Command_Handler.setCommandNumber(105);

            int returnvalue = Hart_Command_Handler.sendCommand(0, "Read Burst Mode Configuration", true);

            if(returnvalue == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            mainWindow2Pointer.maxNumberOfBurstMessages = Hart_Command_Handler.getInteger(11, 1);
        }

        /// <summary>
        /// Appends indices 0 to maxNumberOfBurstMessages - 1 to both burst message boxes. Nothing
        /// is cleared, so a second call duplicates them.
        /// </summary>
        public void fillOutBurstMessageList()
        {
            for(int i = 0; i < mainWindow2Pointer.maxNumberOfBurstMessages; i++)
            {
                mainWindow2Pointer.burstConfigurationBurstMessage.Items.Add(i);
                mainWindow2Pointer.burstConfigurationBurstMessageTrigger.Items.Add(i);
            }
        }

        /// <summary>
        /// Command 105 for the selected burst message. The response gives the burst mode in byte 0,
        /// eight slot codes in bytes 2 to 9, the burst command in bytes 12 to 13 and two periods in
        /// bytes 14 to 21. All of them are shown on the page, and the controls are marked unedited.
        /// </summary>
        public void readBurstConfiguration()
        {
            ComboBox[] burstConfigBoxes = {mainWindow2Pointer.burstConfigSlotWrite0,
            mainWindow2Pointer.burstConfigSlotWrite1,
            mainWindow2Pointer.burstConfigSlotWrite2,
            mainWindow2Pointer.burstConfigSlotWrite3,
            mainWindow2Pointer.burstConfigSlotWrite4,
            mainWindow2Pointer.burstConfigSlotWrite5,
            mainWindow2Pointer.burstConfigSlotWrite6,
            mainWindow2Pointer.burstConfigSlotWrite7};

            Hart_Command_Handler.setCommandNumber(105);

            if(mainWindow2Pointer.burstConfigurationBurstMessage.SelectedIndex > -1)
            {
                Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.burstConfigurationBurstMessage.SelectedIndex));
            }
            else
            {
                MessageBox.Show("Please select Burst Message");
                return;
            }

            int result = Hart_Command_Handler.sendCommand(1, "Read Burst Mode Configuration", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            uint comNumber = Hart_Command_Handler.getInteger(12, 2);

            // Selects each entry in turn and compares its text with the command number. The loop
            // stops on a match; without one, the box ends with no selection. Every entry's text
            // must be a plain number.
            for(int i = 0;i < mainWindow2Pointer.burstConfigCommandNumber.Items.Count;i++)
            {
                mainWindow2Pointer.burstConfigCommandNumber.SelectedIndex = i;
                if(Convert.ToUInt32(mainWindow2Pointer.burstConfigCommandNumber.Text) == comNumber)
                {
                    break;
                }
                else
                {
                    mainWindow2Pointer.burstConfigCommandNumber.SelectedIndex = -1;
                }

            }
            
            // Periods are shown divided by 32 with integer division, and writeBurstUpdateTime
            // multiplies by 32 again. 32000 shows as 1000, and so does 32010.
            uint updatePeriod = Hart_Command_Handler.getInteger(14, 4);
            updatePeriod = updatePeriod / 32;
            mainWindow2Pointer.burstConfigUpdateTime.Text = Convert.ToString(updatePeriod);
            
            uint maxUpdateTimePeriod = Hart_Command_Handler.getInteger(18, 4);
            maxUpdateTimePeriod = maxUpdateTimePeriod / 32;
            mainWindow2Pointer.burstConfigMaxUpdateTime.Text = Convert.ToString(maxUpdateTimePeriod);

            uint slotCodeOffset = 2;

            for(int i = 0;i < burstConfigBoxes.Length;i++)
            {
                uint deviceVariableIndex = Hart_Command_Handler.getInteger(slotCodeOffset, 1);
                slotCodeOffset++;

                // Slot codes below maxDeviceVariablesInternal are box positions. Codes 243 to 250
                // map to positions maxDeviceVariablesInternal through maxDeviceVariablesInternal +
                // 7, which are the labels fillOutSlots appends. With 8, code 246 selects position
                // 11, "Primary Variable", and 250 selects 15, "Not Used"; other codes keep the
                // current selection.
                if(deviceVariableIndex < maxDeviceVariablesInternal)
                {
                    burstConfigBoxes[i].SelectedIndex = Convert.ToInt32(deviceVariableIndex);
                }
                else if(deviceVariableIndex == 243)
                {
                    burstConfigBoxes[i].SelectedIndex = Convert.ToInt32(maxDeviceVariablesInternal);
                }
                else if(deviceVariableIndex == 244)
                {
                    burstConfigBoxes[i].SelectedIndex = Convert.ToInt32(maxDeviceVariablesInternal) + 1;
                }
                else if(deviceVariableIndex == 245)
                {
                    burstConfigBoxes[i].SelectedIndex = Convert.ToInt32(maxDeviceVariablesInternal) + 2;
                }
                else if(deviceVariableIndex == 246)
                {
                    burstConfigBoxes[i].SelectedIndex = Convert.ToInt32(maxDeviceVariablesInternal) + 3;
                }
                else if(deviceVariableIndex == 247)
                {
                    burstConfigBoxes[i].SelectedIndex = Convert.ToInt32(maxDeviceVariablesInternal) + 4;
                }
                else if(deviceVariableIndex == 248)
                {
                    burstConfigBoxes[i].SelectedIndex = Convert.ToInt32(maxDeviceVariablesInternal) + 5;
                }
                else if(deviceVariableIndex == 249)
                {
                    burstConfigBoxes[i].SelectedIndex = Convert.ToInt32(maxDeviceVariablesInternal) + 6;
                }
                else if(deviceVariableIndex == 250)
                {
                    burstConfigBoxes[i].SelectedIndex = Convert.ToInt32(maxDeviceVariablesInternal) + 7;
                }

            }

            // Burst Mode
            uint burstMode = Hart_Command_Handler.getInteger(0, 1);

            // Burst mode 0 selects position 0 and mode 2 selects position 1, matching what
            // writeBurstModeControll sends. Other values keep the selection.
            if(burstMode == 0x00 || burstMode == 0x02)
            {
                if(burstMode == 0x02)
                {
                    mainWindow2Pointer.BurstConfigurationBurstControll.SelectedIndex = 1;
                }
                else
                {
                    mainWindow2Pointer.BurstConfigurationBurstControll.SelectedIndex = 0;
                }
            }


            mainWindow2Pointer.burstConfigCommandNumber.BorderBrush = Brushes.Gray;

            mainWindow2Pointer.burstConfigUpdateTime.Background = Brushes.White;
            mainWindow2Pointer.burstConfigMaxUpdateTime.Background = Brushes.White;
            mainWindow2Pointer.BurstConfigurationBurstControll.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.burstConfigSlotWrite0.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.burstConfigSlotWrite1.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.burstConfigSlotWrite2.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.burstConfigSlotWrite3.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.burstConfigSlotWrite4.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.burstConfigSlotWrite5.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.burstConfigSlotWrite6.BorderBrush = Brushes.Gray;
            mainWindow2Pointer.burstConfigSlotWrite7.BorderBrush = Brushes.Gray;
        }

        /// <summary>
        /// Command 105 for the selected trigger message. Byte 22 is the trigger mode, bytes 12 to
        /// 13 the burst command, byte 23 the trigger classification, byte 24 its unit and bytes 25
        /// to 28 the trigger level. The read-only fields show these values, and the editable
        /// trigger controls are set from the variable behind the burst command.
        /// </summary>
        public void readBurstConfigurationTirgger()
        {
            Hart_Command_Handler.setCommandNumber(105);

            if(mainWindow2Pointer.burstConfigurationBurstMessageTrigger.SelectedIndex > -1)
            {
                Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.burstConfigurationBurstMessageTrigger.SelectedIndex));
            }
            else
            {
                MessageBox.Show("Please select Burst Message");
                return;
            }

            int result = Hart_Command_Handler.sendCommand(1, "Read Burst Mode Configuration", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            // Burst Mode trigger mode
            uint burstModeTriggerMode = Hart_Command_Handler.getInteger(22, 1);

            switch(burstModeTriggerMode)
            {
                case 0:
                    mainWindow2Pointer.BurstConfigBurstTriggerRead.Text = "Continuous";
                    break;
                case 1:
                    mainWindow2Pointer.BurstConfigBurstTriggerRead.Text = "Window";
                    break;
                case 2:
                    mainWindow2Pointer.BurstConfigBurstTriggerRead.Text = "Rising";
                    break;
                case 3:
                    mainWindow2Pointer.BurstConfigBurstTriggerRead.Text = "Falling";
                    break;
                case 4:
                    mainWindow2Pointer.BurstConfigBurstTriggerRead.Text = "On-Change";
                    break;
            }

            commandNumberTrigger = Hart_Command_Handler.getInteger(12, 2);
            currentTriggerCommand = commandNumberTrigger;

            // For command 48 only two choices exist, so mode 4 becomes position 1. For other
            // commands, four choices match modes 0 to 3 directly, and mode 4 selects nothing.
            // writeBurstTrigger reverses this mapping using currentTriggerCommand.
            if(commandNumberTrigger == 48)
            {
                mainWindow2Pointer.burstConfigBurstTrigger.Items.Clear();
                mainWindow2Pointer.burstConfigBurstTrigger.Items.Add("Continuous");
                mainWindow2Pointer.burstConfigBurstTrigger.Items.Add("On-Change");

                if(burstModeTriggerMode == 0)
                {
                    mainWindow2Pointer.burstConfigBurstTrigger.SelectedIndex = 0;
                }
                else if(burstModeTriggerMode == 4)
                {
                    mainWindow2Pointer.burstConfigBurstTrigger.SelectedIndex = 1;
                }
                mainWindow2Pointer.burstConfigurationBurstTriggerClassification.Visibility = Visibility.Hidden;
                mainWindow2Pointer.burstConfigurationBurstTriggerUnit.Visibility = Visibility.Hidden;
                mainWindow2Pointer.burstConfiguratoinTriggerLevel.Visibility = Visibility.Hidden;
            }
            else
            {
                mainWindow2Pointer.burstConfigBurstTrigger.Items.Clear();
                mainWindow2Pointer.burstConfigBurstTrigger.Items.Add("Continuous");
                mainWindow2Pointer.burstConfigBurstTrigger.Items.Add("Window");
                mainWindow2Pointer.burstConfigBurstTrigger.Items.Add("Rising");
                mainWindow2Pointer.burstConfigBurstTrigger.Items.Add("Falling");
                
                if(burstModeTriggerMode < 4)
                {
                    mainWindow2Pointer.burstConfigBurstTrigger.SelectedIndex = Convert.ToInt32(burstModeTriggerMode);
                }
            }


            uint deviceClassification = Hart_Command_Handler.getInteger(23, 1);

            // The editable level box is cleared, while the device's level float goes to the
            // read-only field.
            mainWindow2Pointer.burstConfiguratoinTriggerLevel.Text = "";

            mainWindow2Pointer.BurstConfigTriggerLevelRead.Text = Convert.ToString(Hart_Command_Handler.getFloat(25));

            uint unitID = Hart_Command_Handler.getInteger(24, 1);
            int unitClassIndex = 0;

            mainWindow2Pointer.BurstConfigClassificationRead.Text = "";

            // The last unit-list entry with this classification supplies the name. With no match,
            // unitClassIndex stays 0 and the unit name below is searched in the first entry.
            for(int o = 0; o < listOfUnits.unitList.Count; o++)
            {
                if(listOfUnits.unitList[o].typeNumber == deviceClassification)
                {
                    unitClassIndex = o;
                    mainWindow2Pointer.BurstConfigClassificationRead.Text = listOfUnits.unitList[o].type;
                }
            }

            mainWindow2Pointer.BurstConfigUnitRead.Text = "";

            // Unit 250 is shown as not defined instead of being looked up.
            if(unitID == 250)// No Unit Defined
            {
                mainWindow2Pointer.BurstConfigUnitRead.Text = "Not Defined";
            }
            else
            {
                for(int n = 0; n < listOfUnits.unitList[unitClassIndex].types.Count; n++)
                {
                    if(listOfUnits.unitList[unitClassIndex].types[n].unitID == unitID)
                    {
                        mainWindow2Pointer.BurstConfigUnitRead.Text = listOfUnits.unitList[unitClassIndex].types[n].unitType;
                    }
                }
            }




            // The unit box is enabled first, and the fixed-pair branches below disable it again.
            mainWindow2Pointer.burstConfigurationBurstTriggerUnit.IsEnabled = true;



            uint readVariableClassification = 0;
            uint readVariableUnit = 0;

            // For commands 1 and 3, command 1 is sent, and byte 0 of its response is the unit; its
            // classification comes through unitToClass.
            if(commandNumberTrigger == 1 || commandNumberTrigger == 3)
            {
                Hart_Command_Handler.setCommandNumber(1);
                Hart_Command_Handler.sendCommand(0, "", true);
                readVariableUnit = Hart_Command_Handler.getInteger(0, 1);
                int index = Convert.ToInt32(listOfUnits.unitToClass[readVariableUnit]);
                readVariableClassification = listOfUnits.unitList[index].typeNumber;
            }
            else if(commandNumberTrigger == 2)
            {
                // Command 2 uses a fixed classification and unit pair, and disables the unit box.
                readVariableClassification = 81;
                readVariableUnit = 57;
                mainWindow2Pointer.burstConfigurationBurstTriggerUnit.IsEnabled = false;
            }
            else if(commandNumberTrigger == 9 || commandNumberTrigger == 33)
            {

                // For commands 9 and 33, byte 2 of the command 105 response, the first slot code,
                // names the variable. Below maxNumberOfDeviceVariables, its classification is read
                // through command 54 at byte 21.
                uint index = Hart_Command_Handler.getInteger(2, 1);
                if(index < mainWindow2Pointer.maxNumberOfDeviceVariables)
                {
                    Hart_Command_Handler.setCommandNumber(54);
                    Hart_Command_Handler.setInteger(0, 1, index);
                    int result2 = Hart_Command_Handler.sendCommand(1, "", true);

                    if(result2 == MacroType.COMMAND_CODE_NOK)
                    {
                        MessageBox.Show("Somthing went wrong in reading value");
                        return;
                    }
                    else if(result2 == MacroType.COMMAND_CODE_WARNING)
                    {
                        MessageBox.Show("warning");

                    }
                    readVariableClassification = Hart_Command_Handler.getInteger(21, 1);
                }
                // Codes 243 to 245 use fixed pairs and disable the unit box. Codes 246 to 249 take
                // their unit from the command 3 response at bytes 4, 9, 14 and 19. Code 250 means
                // classification 0 with unit 250.
                if(index > mainWindow2Pointer.maxNumberOfDeviceVariables)
                {
                    if(index == 243)
                    {
                        readVariableClassification = 70;
                        readVariableUnit = 53;
                        mainWindow2Pointer.burstConfigurationBurstTriggerUnit.IsEnabled = false;

                    }
                    else if(index == 244)
                    {
                        readVariableClassification = 81;
                        readVariableUnit = 57;
                        mainWindow2Pointer.burstConfigurationBurstTriggerUnit.IsEnabled = false;


                    }
                    else if(index == 245)
                    {
                        readVariableClassification = 84;
                        readVariableUnit = 39;
                        mainWindow2Pointer.burstConfigurationBurstTriggerUnit.IsEnabled = false;

                    }
                    else if(index > 245 && index < 250)
                    {

                        Hart_Command_Handler.setCommandNumber(3);
                        int result2 = Hart_Command_Handler.sendCommand(0, "", true);
                        if(result2 == MacroType.COMMAND_CODE_NOK)
                        {
                            return;
                        }


                        if(index == 246)
                        {
                            readVariableUnit = Hart_Command_Handler.getInteger(4, 1);
                            readVariableClassification = listOfUnits.unitList[Convert.ToInt32(listOfUnits.unitToClass[readVariableUnit])].typeNumber;

                        }
                        else if(index == 247)
                        {
                            readVariableUnit = Hart_Command_Handler.getInteger(9, 1);
                            readVariableClassification = listOfUnits.unitList[Convert.ToInt32(listOfUnits.unitToClass[readVariableUnit])].typeNumber;

                        }
                        else if(index == 248)
                        {
                            readVariableUnit = Hart_Command_Handler.getInteger(14, 1);
                            readVariableClassification = listOfUnits.unitList[Convert.ToInt32(listOfUnits.unitToClass[readVariableUnit])].typeNumber;

                        }
                        else if(index == 249)
                        {
                            readVariableUnit = Hart_Command_Handler.getInteger(19, 1);
                            readVariableClassification = listOfUnits.unitList[Convert.ToInt32(listOfUnits.unitToClass[readVariableUnit])].typeNumber;

                        }
                    }
                    else if(index == 250)
                    {
                        readVariableClassification = 0;
                        readVariableUnit = 250;
                    }
                }
                else
                {
                    // When the code is not above maxNumberOfDeviceVariables and the trigger is not
                    // at position 0, the unit comes from byte 24 of the command 105 response.
                    if(mainWindow2Pointer.burstConfigBurstTrigger.SelectedIndex != 0)
                    {
                        readVariableUnit = unitID;
                    }
                }

            }

            // The classification box is selected by unit-list position, so its entries must follow
            // listOfUnits.unitList order. Position 0 is excluded from the unit search, matching
            // writeBurstTrigger, which treats position 0 as not defined and sends unit 250.
            int classificationPositionInUnitList = -1;
            for(int i = 0; i < listOfUnits.unitList.Count; i++)
            {
                if(listOfUnits.unitList[i].typeNumber == readVariableClassification)
                {
                    mainWindow2Pointer.burstConfigurationBurstTriggerClassification.SelectedIndex = i;
                    classificationPositionInUnitList = i;
                    break;
                }
            }

            if(classificationPositionInUnitList > 0)
            {
                for(int i = 0; i < listOfUnits.unitList[classificationPositionInUnitList].types.Count; i++)
                {
                    // The unit position assumes the unit box lists that classification's units in
                    // types order, as fillBurstTriggerUnit builds it.
                    if(listOfUnits.unitList[classificationPositionInUnitList].types[i].unitID == readVariableUnit)
                    {
                        mainWindow2Pointer.burstConfigurationBurstTriggerUnit.SelectedIndex = i;
                    }
                }
            }


        }


        /// <summary>
        /// Command 103 with the message index in byte 0 and both periods multiplied by 32 in bytes
        /// 1 to 4 and 5 to 8. Both boxes are parsed even when only one is Yellow, so both need
        /// valid numbers; entering 1000 sends 32000. Warning code 8 shows the adjustment note, and
        /// the echoed values are shown divided by 32.
        /// </summary>
        public void writeBurstUpdateTime()
        {
            if(mainWindow2Pointer.burstConfigUpdateTime.Background != Brushes.Yellow && mainWindow2Pointer.burstConfigMaxUpdateTime.Background != Brushes.Yellow)
            {
                return;
            }

            Hart_Command_Handler.setCommandNumber(103);

            if(mainWindow2Pointer.burstConfigurationBurstMessage.SelectedIndex > -1)
            {
                Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.burstConfigurationBurstMessage.SelectedIndex));
            }
            else
            {
                MessageBox.Show("Please Select Burst Message");
                return;
            }

            try
            {
                Hart_Command_Handler.setInteger(1, 4, Convert.ToUInt32(mainWindow2Pointer.burstConfigUpdateTime.Text) * 32);
                Hart_Command_Handler.setInteger(5, 4, Convert.ToUInt32(mainWindow2Pointer.burstConfigMaxUpdateTime.Text) * 32);
            }
            catch
            {
                MessageBox.Show("Invalid input Update Time");
                return;
            }

            int result = Hart_Command_Handler.sendCommand(9, "Write Burst Update Time", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }
            else if(result == MacroType.COMMAND_CODE_WARNING)
            {
                if(Hart_Command_Handler.getResponseCode() == 0x00000008)
                {
                    MessageBox.Show("Note: Update Period has been adjusted to comply with valid HART specified update times", "Warning");
                }

            }

            mainWindow2Pointer.burstConfigUpdateTime.Text = Convert.ToString(Hart_Command_Handler.getInteger(1, 4) / 32);
            mainWindow2Pointer.burstConfigMaxUpdateTime.Text = Convert.ToString(Hart_Command_Handler.getInteger(5, 4) / 32);
        }

        /// <summary>
        /// Command 108 with the command number from the box text in bytes 0 to 1 and the message
        /// index in byte 2. The echoed number is located in the box the same way
        /// readBurstConfiguration does it: the loop returns at the first match and leaves no
        /// selection otherwise.
        /// </summary>
        public void writeCommandNumber()
        {
            if(mainWindow2Pointer.burstConfigCommandNumber.BorderBrush != Brushes.Yellow)
            {
                return;
            }

            if(mainWindow2Pointer.burstConfigurationBurstMessage.SelectedIndex == -1)
            {
                MessageBox.Show("Please Select Burst Message");
                return ;
            }

            Hart_Command_Handler.setCommandNumber(108);

            if(mainWindow2Pointer.burstConfigCommandNumber.SelectedIndex > -1)
			{
				uint burstCommand = Convert.ToUInt32(mainWindow2Pointer.burstConfigCommandNumber.Text);
				Hart_Command_Handler.setInteger(0, 2, burstCommand);

                if(mainWindow2Pointer.burstConfigCommandNumber.SelectedIndex > -1)
                {
                    Hart_Command_Handler.setInteger(2, 1, Convert.ToUInt32(mainWindow2Pointer.burstConfigurationBurstMessage.SelectedIndex));
                }
                else
                {
                    MessageBox.Show("Please Select Burst Message");
                    return;
                }
            }
            else
            {
                MessageBox.Show("Please Select Command Number");
                return;
            }

            int result = Hart_Command_Handler.sendCommand(3, "Write Command Number. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            uint commandNo = Hart_Command_Handler.getInteger(0, 2);

            for(int i = 0; i < mainWindow2Pointer.burstConfigCommandNumber.Items.Count; i++)
            {
                mainWindow2Pointer.burstConfigCommandNumber.SelectedIndex = i;
                if(Convert.ToUInt32(mainWindow2Pointer.burstConfigCommandNumber.Text) == commandNo)
                {
                    return;
                }
                else
                {
                    mainWindow2Pointer.burstConfigCommandNumber.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// Appends eight labels to each burst slot box and selects the last one, "Not Used". The
        /// slot mapping in readBurstConfiguration and writeBurstDeviceVariables holds only if each
        /// box already holds exactly maxDeviceVariablesInternal index entries. Then the labels
        /// start at that position and stand for codes 243 to 250 in order.
        /// </summary>
        public void fillOutSlots()
        {
            ComboBox[] burstConfigBoxes = {mainWindow2Pointer.burstConfigSlotWrite0,
            mainWindow2Pointer.burstConfigSlotWrite1,
            mainWindow2Pointer.burstConfigSlotWrite2,
            mainWindow2Pointer.burstConfigSlotWrite3,
            mainWindow2Pointer.burstConfigSlotWrite4,
            mainWindow2Pointer.burstConfigSlotWrite5,
            mainWindow2Pointer.burstConfigSlotWrite6,
            mainWindow2Pointer.burstConfigSlotWrite7};

            for(int i = 0; i < 8; i++)
            {
                burstConfigBoxes[i].Items.Add("Battery life (Float in Days)");	
                burstConfigBoxes[i].Items.Add("Percent Range");	
                burstConfigBoxes[i].Items.Add("Loop Current");	
                burstConfigBoxes[i].Items.Add("Primary Variable");
                burstConfigBoxes[i].Items.Add("Secondary Variable");
                burstConfigBoxes[i].Items.Add("Tertiary Variable");
                burstConfigBoxes[i].Items.Add("Quanternary Variable");
                burstConfigBoxes[i].Items.Add("Not Used");
                burstConfigBoxes[i].SelectedIndex = burstConfigBoxes[i].Items.Count-1;
                burstConfigBoxes[i].BorderBrush = Brushes.Gray;
            }
        }

        /// <summary>
        /// Command 107 with slot codes in bytes 0 to 7 and the message index in byte 8. It is sent
        /// only if at least one slot box is Yellow, and every slot is sent, edited or not.
        /// </summary>
        public void writeBurstDeviceVariables()
        {
            Hart_Command_Handler.setCommandNumber(107);
            ComboBox[] burstConfigBoxes = {mainWindow2Pointer.burstConfigSlotWrite0,
            mainWindow2Pointer.burstConfigSlotWrite1,
            mainWindow2Pointer.burstConfigSlotWrite2,
            mainWindow2Pointer.burstConfigSlotWrite3,
            mainWindow2Pointer.burstConfigSlotWrite4,
            mainWindow2Pointer.burstConfigSlotWrite5,
            mainWindow2Pointer.burstConfigSlotWrite6,
            mainWindow2Pointer.burstConfigSlotWrite7};

            bool noBoxEdited = true;

            for(int i = 0; i < burstConfigBoxes.Length; i++) 
            { 
                if(burstConfigBoxes[i].BorderBrush == Brushes.Yellow)
                {
                    noBoxEdited = false;
                    break;
                }
            }

            if(noBoxEdited)
            {
                return;
            }

            // No selection sends 250, and a position below maxDeviceVariablesInternal is sent as
            // the variable index. A label position p sends p + 243 - maxDeviceVariablesInternal,
            // so with 8, position 11 sends 246 and position 15 sends 250.
            for(int i = 0; i < burstConfigBoxes.Length; i++)
            {
                if(burstConfigBoxes[i].SelectedIndex == -1)
                {
                    Hart_Command_Handler.setInteger(Convert.ToUInt32(i), 1, 250);
                }
                else if(burstConfigBoxes[i].SelectedIndex < maxDeviceVariablesInternal)
                {
                    Hart_Command_Handler.setInteger(Convert.ToUInt32(i), 1, Convert.ToUInt32(burstConfigBoxes[i].SelectedIndex));
                }
                else
                {
                    Hart_Command_Handler.setInteger(Convert.ToUInt32(i), 1, Convert.ToUInt32(burstConfigBoxes[i].SelectedIndex + 243 - maxDeviceVariablesInternal));
                }
            }

            if(mainWindow2Pointer.burstConfigurationBurstMessage.SelectedIndex > -1)
            {
                Hart_Command_Handler.setInteger(8, 1, Convert.ToUInt32(mainWindow2Pointer.burstConfigurationBurstMessage.SelectedIndex));
            }
            else
            {
                MessageBox.Show("Please Select Burst Message");
                return ;
            }
            
            Hart_Command_Handler.sendCommand(9, "Write Burst Device Variables", true);
        }

        /// <summary>
        /// Command 54 for the variable selected in deviceVarialbeUnitChooseDeviceVariable, and byte
        /// 21 of the response is the classification. The unit box gets that classification's unit
        /// names in unit-list order, and classificationPos is set to its position. The variable
        /// selection must be at least 0, as Convert.ToUInt32 throws on -1.
        /// </summary>
        public void fillDeviceVariableUnitList()
        {
            Hart_Command_Handler.setCommandNumber(54);
            uint deviceVariableIndex = Convert.ToUInt32(mainWindow2Pointer.deviceVarialbeUnitChooseDeviceVariable.SelectedIndex);

            Hart_Command_Handler.setInteger(0, 1, deviceVariableIndex);
            
            int returnvalue = Hart_Command_Handler.sendCommand(1, "Fill Device Variable Classification", true);

            if(returnvalue == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            int pos = -1;

            classification = Hart_Command_Handler.getInteger(21, 1);

            for(int i = 0; i < listOfUnits.unitList.Count; i++)
            {
                if(listOfUnits.unitList[i].typeNumber == classification)
                {
                    classificationPos = i;
                    mainWindow2Pointer.deviceVariablesSelectUnit.Text = listOfUnits.unitList[i].type;
                    pos = i;
                }
            }

            if(pos > -1)
            {
                mainWindow2Pointer.deviceVariablesSelectUnit.Items.Clear();

                for(int i = 0; i < listOfUnits.unitList[pos].types.Count; i++)
                {
                    mainWindow2Pointer.deviceVariablesSelectUnit.Items.Add(listOfUnits.unitList[pos].types[i].unitType);
                }
            }

        }

        /// <summary>
        /// Command 54 again: the classification at byte 21 gives classIndex, and the unit at byte 4
        /// is selected by its position in that classification's types list. Without a
        /// classification match, classIndex keeps its old value while pos falls back to 0, so the
        /// search then runs in the first unit-list entry.
        /// </summary>
        public void readDeviceVariableUnit()
        {
            Hart_Command_Handler.setCommandNumber(54);

            Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.deviceVarialbeUnitChooseDeviceVariable.SelectedIndex));

            int resultRequest = Hart_Command_Handler.sendCommand(1, "Read Device Variable Unit. ", true);
            if(resultRequest == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            uint _classification = Hart_Command_Handler.getInteger(21, 1);

            int pos = 0;

            for(int i = 0; i < listOfUnits.unitList.Count; i++)
            {
                if(listOfUnits.unitList[i].typeNumber == _classification)
                {
                    classIndex = i;
                    pos = i;
                }
            }

            uint deviceVariableUnit = Hart_Command_Handler.getInteger(4, 1);

            for(int i = 0; i < listOfUnits.unitList[pos].types.Count; i++)
            {
                if(deviceVariableUnit == listOfUnits.unitList[pos].types[i].unitID)
                {
                    mainWindow2Pointer.deviceVariablesSelectUnit.SelectedIndex = i;
                }
            }



        }

        /// <summary>
        /// Command 53 with the variable index in byte 0 and the unit code in byte 1, sent only when
        /// the unit box border is Yellow. On success the border returns to Gray and the unit is
        /// read back.
        /// </summary>
        public void writeDeviceVariableUnit()
        {
            
            if(mainWindow2Pointer.deviceVariablesSelectUnit.BorderBrush != Brushes.Yellow)
            {
                return;
            }

            Hart_Command_Handler.setCommandNumber(53);

            Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.deviceVarialbeUnitChooseDeviceVariable.SelectedIndex));
            // The selected unit position is resolved through classIndex, which
            // readDeviceVariableUnit sets. The unit box must therefore have been filled for the
            // same classification by fillDeviceVariableUnitList.
            uint uintDeviceVariableUnit = listOfUnits.unitList[classIndex].types[mainWindow2Pointer.deviceVariablesSelectUnit.SelectedIndex].unitID;
            Hart_Command_Handler.setInteger(1, 1, uintDeviceVariableUnit);

            int result = Hart_Command_Handler.sendCommand(2, "Write Device Variable Unit. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }
            mainWindow2Pointer.deviceVariablesSelectUnit.BorderBrush = Brushes.Gray;
            readDeviceVariableUnit();

        }


        /// <summary>
        /// Command 109 with the burst mode in byte 0 and the message index in byte 1. Position 0
        /// sends 0 and position 1 sends 2, and the echoed mode is mapped back the same way.
        /// </summary>
        public void writeBurstModeControll()
        {

            if(mainWindow2Pointer.BurstConfigurationBurstControll.BorderBrush != Brushes.Yellow)
            {
                return;
            }

            Hart_Command_Handler.setCommandNumber(109);

            if(mainWindow2Pointer.burstConfigurationBurstMessage.SelectedIndex == -1)
            {
                MessageBox.Show("Please Select Burst Message");
                return;
            }

            Hart_Command_Handler.setInteger(1, 1, Convert.ToUInt32(mainWindow2Pointer.burstConfigurationBurstMessage.SelectedIndex));

            int burstMode = mainWindow2Pointer.BurstConfigurationBurstControll.SelectedIndex;

            if(burstMode == -1)
            {
                MessageBox.Show("Please Select Burst Mode");
                return;
            }
            else if(burstMode == 0x00)
            {
                Hart_Command_Handler.setInteger(0, 1, 0x00);
            }
            else if(burstMode == 0x01)
            {
                Hart_Command_Handler.setInteger(0, 1, 0x02);
            }

            int result = Hart_Command_Handler.sendCommand(2, "Write Burst Mode Controll. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }

            uint burstControll = Hart_Command_Handler.getInteger(0, 1);

            if(burstControll == 0)
            {
                mainWindow2Pointer.BurstConfigurationBurstControll.SelectedIndex = 0;
            }
            else if(burstControll == 2)
            {
                mainWindow2Pointer.BurstConfigurationBurstControll.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Command 104: message index in byte 0, trigger mode in byte 1, classification in byte 2,
        /// unit in byte 3 and level float in bytes 4 to 7. The trigger box positions mean different
        /// modes depending on currentTriggerCommand, so readBurstConfigurationTirgger must have run
        /// for this message first. It runs again at the end to show the result.
        /// </summary>
        public void writeBurstTrigger()
        {
            Hart_Command_Handler.setCommandNumber(104);

            if(mainWindow2Pointer.burstConfigurationBurstMessageTrigger.SelectedIndex == -1)
            {
                MessageBox.Show("Please Select Burst Message(trigger)");
                return;
            }

            if(mainWindow2Pointer.burstConfigBurstTrigger.SelectedIndex == -1)
            {
                MessageBox.Show("Please Select Burst Trigger");
                return;
            }
            Hart_Command_Handler.setInteger(0, 1, Convert.ToUInt32(mainWindow2Pointer.burstConfigurationBurstMessageTrigger.SelectedIndex));

            // For command 48, position 1 is On-Change and goes out as mode 4; otherwise the
            // position itself is the mode.
            if(currentTriggerCommand == 48)
            {
                if(mainWindow2Pointer.burstConfigBurstTrigger.SelectedIndex == 0)
                {
                    Hart_Command_Handler.setInteger(1, 1, Convert.ToUInt32(mainWindow2Pointer.burstConfigBurstTrigger.SelectedIndex));
                }
                else if(mainWindow2Pointer.burstConfigBurstTrigger.SelectedIndex == 1)
                {
                    Hart_Command_Handler.setInteger(1, 1, 4);
                }
            }
            else
            {
                Hart_Command_Handler.setInteger(1, 1, Convert.ToUInt32(mainWindow2Pointer.burstConfigBurstTrigger.SelectedIndex));
            }

            // For position 0 or command 48, a fixed classification, unit and level are sent
            // instead of the page values.
            if(mainWindow2Pointer.burstConfigBurstTrigger.SelectedIndex == 0 || currentTriggerCommand == 48)
            {
                Hart_Command_Handler.setInteger(2, 1, 0x00);
                Hart_Command_Handler.setInteger(3, 1, 0xFA);
                Hart_Command_Handler.setFloat(4, 2141192200);
            }
            else if(mainWindow2Pointer.burstConfigBurstTrigger.SelectedIndex == 4)
            {
                Hart_Command_Handler.setInteger(2, 1, 0x04);
                Hart_Command_Handler.setInteger(3, 1, 0xFA);
                Hart_Command_Handler.setFloat(4, 2141192200);
            }
            else
            {
                // Otherwise the classification and unit come from unit-list positions, and the
                // trigger level text must parse as a float in the current culture.
                if(mainWindow2Pointer.burstConfigurationBurstTriggerClassification.SelectedIndex > -1)
                {
                    Hart_Command_Handler.setInteger(2, 1, listOfUnits.unitList[mainWindow2Pointer.burstConfigurationBurstTriggerClassification.SelectedIndex].typeNumber);
                }
                else
                {
                    MessageBox.Show("Please Select a Class");
                    return;
                }

                if(mainWindow2Pointer.burstConfigurationBurstTriggerClassification.SelectedIndex > 0)
                {
                    if(mainWindow2Pointer.burstConfigurationBurstTriggerUnit.SelectedIndex > -1)
                    {
                        Hart_Command_Handler.setInteger(3, 1, listOfUnits.unitList[mainWindow2Pointer.burstConfigurationBurstTriggerClassification.SelectedIndex].types[mainWindow2Pointer.burstConfigurationBurstTriggerUnit.SelectedIndex].unitID);
                    }
                    else
                    {
                        MessageBox.Show("Please Select Unit");
                        return;
                    }
                }

                if(mainWindow2Pointer.burstConfigurationBurstTriggerClassification.SelectedIndex == 0) // N.A., means Not defined
                {
                    Hart_Command_Handler.setInteger(3, 1, 250);
                }

                float triggerLevel;

                try
                {
                    triggerLevel = Convert.ToSingle(mainWindow2Pointer.burstConfiguratoinTriggerLevel.Text);
                    Hart_Command_Handler.setFloat(4, triggerLevel);
                }
                catch
                {
                    MessageBox.Show("Invalid input Trigger Level");
                    return;
                }
            }

            int result = Hart_Command_Handler.sendCommand(8, "Write Burst Trigger. ", true);

            if(result == MacroType.COMMAND_CODE_NOK)
            {
                return;
            }
            else if(result == MacroType.COMMAND_CODE_WARNING)
            {            
                MessageBox.Show(Hart_Command_Handler.getResponseCode().ToString());
                MessageBox.Show("Warning");
            }
            readBurstConfigurationTirgger();
        }

        /// <summary>
        /// Rebuilds the trigger unit box from the unit names of the unit-list entry at the
        /// classification box's position. A selection of -1 makes the list index throw, so a
        /// classification must be selected.
        /// </summary>
        public void fillBurstTriggerUnit()
        {
            mainWindow2Pointer.burstConfigurationBurstTriggerUnit.Items.Clear();

            int index = mainWindow2Pointer.burstConfigurationBurstTriggerClassification.SelectedIndex;

            for(int i = 0;i < listOfUnits.unitList[index].types.Count;i++)
            {
                mainWindow2Pointer.burstConfigurationBurstTriggerUnit.Items.Add(listOfUnits.unitList[index].types[i].unitType);
            }
        }

        /// <summary>
        /// Command 126 with byte 0 set to 1. Only a NOK result gives false; OK, warning and any
        /// other result give true.
        /// </summary>
        public bool factoryReset()
        {
            Hart_Command_Handler.setCommandNumber(126);

            Hart_Command_Handler.setInteger(0, 1, 1);
            int result = Hart_Command_Handler.sendCommand(1, "Factory Reset", true);

            if(result == MacroType.COMMAND_CODE_OK)
            {
                return true;
            }
            else if(result == MacroType.COMMAND_CODE_NOK)
            {
                return false;
            }
            else if(result == MacroType.COMMAND_CODE_WARNING)
            {
                return true;
            }

            return true;
        }

        /// <summary>
        /// Command 200 without request bytes, with sendCommand's last argument false. Any result
        /// other than OK, warnings included, leaves the boxes as they were. Byte 0 counts the
        /// Modbus variables and byte 1 the status variables, and each box is refilled with indices
        /// from 0. statusEditing is raised while the status box is refilled and its first entry
        /// selected.
        /// </summary>
        public void readDeviceCapabilities()
        {
            Hart_Command_Handler.setCommandNumber(200);

            int returnvalue = Hart_Command_Handler.sendCommand(0, "ReadDeviceCapabilities: ", false);

            if(returnvalue != MacroType.COMMAND_CODE_OK)
            {
                return;
            }
            uint NumberOfModbusVariables = Hart_Command_Handler.getInteger(0, 1);
            uint NumberOfStatusVariables = Hart_Command_Handler.getInteger(1, 1);

            mainWindow2Pointer.t810ModbusIndex.Items.Clear();

            for(int i = 0; i < NumberOfModbusVariables; i++)
            {
                mainWindow2Pointer.t810ModbusIndex.Items.Add(i);
            }

            mainWindow2Pointer.statusEditing = true;

            mainWindow2Pointer.t810StatusVariableSetup.Items.Clear();

            for(int i = 0; i < NumberOfStatusVariables; i++)
            {
                mainWindow2Pointer.t810StatusVariableSetup.Items.Add(i);
            }

            mainWindow2Pointer.t810StatusVariableSetup.SelectedIndex = 0;
            mainWindow2Pointer.statusEditing = false;

            
        }


        /// <summary>
        /// For device IDs 200 to 249, appends five extra units to the first unit-list entry and
        /// shows the pre-configuration controls. Each call appends them again.
        /// </summary>
        public void checkSerialNo()
        {
            if(mainWindow2Pointer.deviceID >= 200 && mainWindow2Pointer.deviceID < 250)
            {
                listOfUnits.unitList[0].add(new Units("Kilovolt-Ampere (KVA)", 240));
                listOfUnits.unitList[0].add(new Units("Kilovolt-Ampere hours (KVAh)", 241));
                listOfUnits.unitList[0].add(new Units("Kilovolt-Ampere Reactive (KVAR)", 242));
                listOfUnits.unitList[0].add(new Units("Kilovolt-Ampere Reactive hours(KVARh)", 243));
                listOfUnits.unitList[0].add(new Units("Power Factor (PF)", 244));
                mainWindow2Pointer.LoadPreConfig.Visibility = Visibility.Visible;
                mainWindow2Pointer.loadPreConfigButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Lets the user pick a file, reads all its lines and counts the lines whose first token is
        /// "&amp;". It then opens the progress window with that count, the lines and this object.
        /// Cancelling the dialog or a read failure returns before any state other than
        /// writingTagsDone changes.
        /// </summary>
        public void loadPreConfigThread()
        {
            GlobalVar.writingTagsDone = false;
            string path = "";
            OpenFileDialog openFileDialog = new OpenFileDialog();

            if(openFileDialog.ShowDialog() == true)
            {
                path = openFileDialog.FileName;
            }
            else
            {
                return;
            }

            string sw02Folder = GlobalVar.sw02Folder;

            try
            {
                lines = System.IO.File.ReadAllLines(path);
            }
            catch
            {
                MessageBox.Show("File not found");
                return;
            }

            numberOfCommands = 0;
            for(int j = 0; j < lines.Length; j++)
            {
                // Splitting on whitespace gives an empty first token for indented lines, so a
                // header counts only when "&" starts the line.
                string[] words = Regex.Split(lines[j], "\\s+");
                if(words[0].Equals("&"))
                {
                    numberOfCommands++;
                }
            }

            pw = new ProgressWindow(numberOfCommands,lines, this);
            pw.Show();
        }

        /// <summary>
        /// Runs the script held in lines. A header line "&amp; command count length" sets the
        /// command number, the next count lines fill request bytes, and the command is sent with
        /// the given length. Body lines start with f for a float at an index, u for an unsigned
        /// value of a given byte size at an index, or s for text of a given size; other body lines
        /// are passed over. Lines outside a block are skipped.
        /// </summary>
        public void loadPreConfig()
        {


            uint commandNumber = 0;
            uint byteCount=0;

            uint nToRead;
            uint commandsLoaded = 0;
            uint k = 0;

            while(k < lines.Length)
            {
                string[] words = Regex.Split(lines[k], "\\s+");
                if(words[0].Equals("&"))
                {
                    commandsLoaded++;
                    try
                    {
                        commandNumber = Convert.ToUInt32(words[1]);
                        Hart_Command_Handler.setCommandNumber(commandNumber);

                        nToRead = Convert.ToUInt32(words[2]);
                        byteCount = Convert.ToUInt32(words[3]);
                        k++;
                        // For example, "& 6 1 1" followed by "u 0 1 3" puts 3 in byte 0 and sends
                        // command 6 with one request byte. Text values for s are single tokens,
                        // because the split stops each token at whitespace.
                        for(uint i = k; i < k + nToRead; i++)
                        {
                            string[] commandWords = Regex.Split(lines[i], "\\s+");
                            if(commandWords[0].Equals("f"))
                            {
                                uint index = Convert.ToUInt32(commandWords[1]);
                                float writeValue = Convert.ToSingle(commandWords[2]);
                                Hart_Command_Handler.setFloat(index, writeValue);
                            }
                            else if(commandWords[0].Equals("u"))
                            {
                                uint index = Convert.ToUInt32(commandWords[1]);
                                uint numberOfBytes = Convert.ToUInt32(commandWords[2]);
                                uint writeValue = Convert.ToUInt32(commandWords[3]);
                                Hart_Command_Handler.setInteger(index, numberOfBytes, writeValue);
                            }
                            else if(commandWords[0].Equals("s"))
                            {
                                uint index = Convert.ToUInt32(commandWords[1]);
                                uint numberOfBytes = Convert.ToUInt32(commandWords[2]);
                                string writeValue = commandWords[3];

                                Hart_Command_Handler.setString(index, numberOfBytes, writeValue);
                            }

                        }
                        k = k + nToRead;

                        // The script continues with the next block whatever sendCommand returns.
                        Hart_Command_Handler.sendCommand(byteCount, "HART Response not OK: CMD number: "+commandNumber+" ", true);
                    }
                    catch
                    {
                        // A parse error, too few tokens, or a block running past the last line
                        // lands here. The run stops and the window closes, and commands already
                        // sent are not undone.
                        MessageBox.Show("Unable to read command. Aborting at delimiter no: " + commandsLoaded + ", line no: " + k);
                        pw.Close();
                        return;
                    }
                }
                else
                {
                    k++;
                }

            }
            MessageBox.Show("Sucessfully read " + commandsLoaded + " commands");
            
            pw.Close();
        }

        /// <summary>
        /// For device IDs 200 to 249, reads the short tag with command 13 as a check, then writes a
        /// short tag and a long tag; device ID 207 gives the short tag "T810_7". The long tag ends
        /// in macAddress.Text, so getMacAddress must have filled that box before this runs.
        /// </summary>
        public void checkSerialNumber()
        {
            if(mainWindow2Pointer.deviceID >= 200 && mainWindow2Pointer.deviceID < 250)
            {
                Hart_Command_Handler.setCommandNumber(13);
                int result = Hart_Command_Handler.sendCommand(0, "Read Short Tag", true);
                if(result == MacroType.COMMAND_CODE_NOK)
                {
                    MessageBox.Show("Failed to write Tags");
                    return;
                }

                Hart_Command_Handler.setCommandNumber(18);
                string shortTag = "T810_" + Convert.ToString(mainWindow2Pointer.deviceID-200);
                Hart_Command_Handler.setString(0,6, shortTag);
                result = Hart_Command_Handler.sendCommand(21, "Set Short Tag", true);

                Hart_Command_Handler.setCommandNumber(22);
                
                string longTag = "BRAVIRIO T810_" + mainWindow2Pointer.macAddress.Text;
                byte[] btytes = System.Text.Encoding.Default.GetBytes(longTag); // For C-type, not UTF8, UTF8 string is 3 chars per byte

                // The long tag goes out as exactly 32 bytes: bytes past the string are zero, and
                // anything beyond 32 bytes is dropped.
                for(uint i = 0; i < 32; i++)
                {
                    if(i < btytes.Length)
                    {
                        Hart_Command_Handler.setInteger(i, 1, btytes[i]);
                    }
                    else 
                    { 
                        Hart_Command_Handler.setInteger(i, 1, 0);
                    }
                }
                result = Hart_Command_Handler.sendCommand(32, "Write Long Tag", true);

            }
        }


        /// <summary>
        /// For T910 variants, reads the pages again in a fixed order, skipping the reads that need
        /// a selection when none is made, then closes pw. T210 variants hand off to
        /// refreshT210Tabs. For any other card type nothing is read and pw stays open.
        /// </summary>
        public void refreshTabs(ProgressWindow pw)
        {
            if(mainWindow2Pointer.cardType == CardType.T910 || mainWindow2Pointer.cardType == CardType.T910_CTRL || mainWindow2Pointer.cardType == CardType.T910_WC)
            {
                mainWindow2Pointer.updateFrontPage();
                // This reads only when at least one of the four dynamic-variable borders is not
                // White.
                readDynamicVariableAssignment();
                if(mainWindow2Pointer.deviceVarialbeUnitChooseDeviceVariable.SelectedIndex > -1)
                {
                    this.fillDeviceVariableUnitList();
                    readDeviceVariableUnit();
                    mainWindow2Pointer.deviceVariablesSelectUnit.BorderBrush = Brushes.Gray;

                }
                if(mainWindow2Pointer.burstConfigurationBurstMessage.SelectedIndex > -1)
                {
                    readBurstConfiguration();
                }
                if(mainWindow2Pointer.burstConfigurationBurstMessageTrigger.SelectedIndex > -1)
                {
                    readBurstConfigurationTirgger();
                }
                mainWindow2Pointer.getDeviceConfigInfo();
                mainWindow2Pointer.readLongTag();
                mainWindow2Pointer.getDeviceInfo();
                getMacAddress();
                readModbusConfig();
                if(mainWindow2Pointer.t810ModbusIndex.SelectedIndex > -1)
                {
                    readModbusDeviceVariableSetup();
                }
                if(mainWindow2Pointer.t810StatusVariableSetup.SelectedIndex > -1)
                {
                    ReadStatusVariableSetup();
                }
                readTransducerControllMode();
                fillWirelessSetupPage();
                pw.Close();
            }
            else if(mainWindow2Pointer.cardType == CardType.T210 || mainWindow2Pointer.cardType == CardType.T210_CTRL || mainWindow2Pointer.cardType == CardType.T210_WC)
            {
                mainWindow2Pointer.refreshT210Tabs();  
                pw.Close();
            }
        }
    }
}

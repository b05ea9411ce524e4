/*
 * Builds the device window for one interface card: it reads the connected device's identity,
 * dynamic variables, range, configuration and transfer function, then shapes the tabs and controls
 * to the card type. Every device exchange follows the same pattern. A numbered command goes to
 * MyDll for cardNumber, the code waits for the response, success means GetErrorCode returns 0, and
 * fields are then read from the response by byte offset. Universal revision 5 labels units with
 * the device's own unit strings. Other revisions first read the variable classes and look unit
 * text up in the shared listOfUnits table. The same reads refresh the screen after writes, and the
 * closing handlers use the burstUpdate, exitFromClick and changeWindow flags to decide whether the
 * application ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.IO.Ports;
using OxyPlot;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace BrivaNia
{
    public partial class MainWindow2 : Window
    {
        //global list for Unit Types
        List<UnitClass> unitList = new List<UnitClass>();

        Button my = new Button();
        /// <summary>
        /// Unit table passed to T210Class and T810Class and used by every unit lookup here. Each
        /// entry has a typeNumber (unit class), and its types list pairs a unitID with display text
        /// in unitType.
        /// </summary>
        ListOfUnitsClass listOfUnits = new ListOfUnitsClass();

        Stopwatch stopwatch = new Stopwatch();

        /// <summary>
        /// The call order matters: identity and revision reads come first, then the
        /// revision-specific variable and range reads, the general setup, and finally the
        /// card-specific setup chosen by cardType.
        /// </summary>
        public MainWindow2(uint cardNumber, MainWindow oldWindow)
        {
            this.oldWindow = oldWindow;
            this.cardNumber = cardNumber;
            // The card number goes to Hart_Command_Handler before any command is sent.
            Hart_Command_Handler.setHandle(cardNumber);
            // readValues stays true through every setup read below and is cleared only at the end
            // of the constructor.
            readValues = true;

            InitializeComponent();

            // Both helpers get this window and the shared unit table. They are created after
            // InitializeComponent, so the controls they may reach through this window already
            // exist.
            t210Class = new T210Class(this, listOfUnits);
            t810Class = new T810Class(this, listOfUnits);

            // The view model becomes the DataContext, so XAML bindings resolve against it rather
            // than against the window.
            this.viewModel = new BrivaNia.ViewModel.MainWindowModel();
            this.DataContext = this.viewModel;


            //read fra kort
            getDeviceInfo();

            //Get info used for screen setup
            getInfo();

            //revison depended program setup
            if (universalCmdRevision == 5)
            {
                // Only revision 5 takes this path. Its labels come from unit strings the device
                // returns, and the PV unit combo is filled by fillInUnitForPVRange.
                getVariablesAndCurrent();
                getPercentOfRange();
                getUpperAndLower();
                GlobalVar.set_units();
                getSensorLimit();

                //fill in Unit For PVRange
                fillInUnitForPVRange();

            }
            else
            {
                // Every revision other than 5 lands here. getVariablesClasses must come first
                // because the _H7 reads look unit text up by the class fields it sets.
                // getUpperAndLower_H7 must precede the combo fill because it stores
                // primaryVariableRangeUnit.
                getVariablesClasses();
                getVariablesAndCurrent_H7();
                getPercentOfRange();
                getUpperAndLower_H7();
                GlobalVar.set_units();
                getSensorLimit_H7();

                //fill in Unit For PVRange
                fillInUnitForPVRange_H7(primaryVariableRangeUnit);
            }

            //general setup program
            setReRangeAndApplication();
            setTrimInfo();
            getDeviceConfigInfo();
            getTransferFunction();
            // Modbus error flags are switched off for every card. They are switched back on only
            // for T910 and T910_CTRL, and for T210_CTRL at revision 7.
            DisableModbusErrorFlagsForT910();
           
            //Card spesific program setup.
            if (cardType == CardType.T910_CTRL || cardType == CardType.T910)
            {
                // The wireless cards with Modbus get the full T910 setup: MAC address, Modbus,
                // burst messages and status masks.
                t810ProgramSetup();

                //Marvel 810 and Nuvo 810 					  
                EnableModbusErrorFlagsForT910();
            }
            else if (cardType == CardType.T910_WC)
            {
                t810_Noah_ProgramSetup();
            }
            else if (cardType == CardType.T210 || cardType == CardType.T210_CTRL)
            {
                t210_t310ProgramSetup();
                // Among the T210 types, only the controller variant at revision 7 re-enables the
                // Modbus error flags.
                if(universalCmdRevision == 7 && cardType == CardType.T210_CTRL)
                {
                    EnableModbusErrorFlagsForT910();
                }
            }
            else if (cardType == CardType.T210_WC)
            {
                // T210_WC uses the T210 setup, then shows the special card panel and reads the
                // device-specific critical parameters.
                t210_t310ProgramSetup();
                SpecialKort.Visibility = Visibility.Visible;
                //Read the Critical Parameters to check if an E21 or an E21+
                t210Class.deviceSpecificReadCommand220();
                // For this card the range cannot be edited here. The URV and LRV boxes, the unit
                // choice, the sensor limits and apply2 are all disabled.
                UpperRangeValueText.IsEnabled = false;
                SelectedUnit.IsEnabled = false;
                LowerRangeValueText.IsEnabled = false;
                UpperSensorLimit.IsEnabled = false;
                LowerSensorLimit.IsEnabled = false;
                apply2.IsEnabled = false;
                

            }
            // Unknown cardType 
            else if (cardType == 50)
            {
                //Stand alone variables
                DeviceConfigLongTag.Visibility = Visibility.Hidden;
                // The literal card type 50 repeats the visible-control part of
                // t210_t310ProgramSetup, with the card tab disabled and headed Unknown. It skips
                // that method's Modbus, unit-class and variable-page reads. A card type matching
                // no branch gets only the general setup.
                longtaglabel.Visibility = Visibility.Hidden;

                dissAbleWirelessPage();
                enableRangeWindow();
                
                KortTab.IsEnabled = true;
                KortTab.Visibility = Visibility.Visible;
                KortTab.IsEnabled = false;
                KortTab.Header = "Unknown";

                KortT810.Visibility = Visibility.Hidden;

                RangeTab.Header = "Range";

                enableLoopSettings();

                BurstConfigurationTab.IsEnabled = false;

                checkVersion();
                setStatus();
                dissableStatusMask();
            }

            // These two calls run for every card type, after the card-specific setup has set up
            // the tabs they update.
            deviceUniversalRevison();
            updateStatus();
            
            readValues = false;
           
            // Resets the cursor once setup is done.
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Shared setup for T910 and T910_CTRL: it shows the long tag, MAC address and T810 tab,
        /// hides the card tab, and turns the loop page into the wireless setup page. It then has
        /// t810Class read Modbus, dynamic variable, burst and capability data in a fixed order.
        /// </summary>
        public void t810ProgramSetup()
        {
            // Only the controller variant checks the serial number.
            if (cardType == CardType.T910_CTRL)
                t810Class.checkSerialNo();

            DeviceConfigLongTag.Visibility = Visibility.Visible;
            longtaglabel.Visibility = Visibility.Visible;

            readLongTag();

            // Access level handling runs after the long tag is read and before any tab is enabled.
            Hart_Command_Handler.AccessLevelControl();


            KortTab.IsEnabled = false;
            enableDynamicDeviceVariabelWindow();
            KortTab.Visibility = Visibility.Hidden;
            KortT810.Visibility = Visibility.Visible;

            macAddressName.Visibility = Visibility.Visible;
            macAddress.Visibility = Visibility.Visible;

            KortT810.IsEnabled = true;
            BurstUpdateButton.IsEnabled = false;
            enableWirelessSetupPage();

            t810Class.getMacAddress();
            t810Class.readModbusConfig();

            t810Class.setInternalMaxDevVarT910();
            t810Class.fillHartDevVarCodeListForT910();

            // The status variable selector is reset to its first entry before the dynamic variable
            // assignment is read.
            t810StatusVariableSetup.SelectedIndex = 0;
            t810Class.readDynamicVariableAssignment();
            t810Class.readTransducerControllMode();

            //Loop Settings Page
            LoopSettingsAndWireLessSetup.Header = "WirelessSetup";
            dissableLoopSettings();

            //fylle fyllt p_ WirelessSetup siden
            t810Class.fillWirelessSetupPage();

            // The number of burst messages is read before the burst message list and slots are
            // filled.
            t810Class.readNumberOfBurstMessages();
            t810Class.fillOutBurstMessageList();

            t810Class.fillOutSlots();

            fillBurstClassList();

            t810Class.readDeviceCapabilities();

            // readMaskValues is true only while the additional status mask is read and the status
            // is refreshed, then it is cleared again.
            readMaskValues = true;
            ReadAdditionalStatusMask();
            updateStatus();
            readMaskValues = false;
        }

        /// <summary>
        /// Setup for T910_WC. It follows t810ProgramSetup but hides the MAC address and T810 tab,
        /// and disables the Range and burst configuration tabs. It skips Modbus, burst message and
        /// serial number reads, and disables the status mask instead of reading it.
        /// </summary>
        public void t810_Noah_ProgramSetup()
        {
            DeviceConfigLongTag.Visibility = Visibility.Visible;
            longtaglabel.Visibility = Visibility.Visible;

            readLongTag();

            KortTab.IsEnabled = false;
            RangeTab.IsEnabled = false;
            enableDynamicDeviceVariabelWindow();
            KortTab.Visibility = Visibility.Hidden;
            KortT810.Visibility = Visibility.Hidden;

            macAddressName.Visibility = Visibility.Hidden;
            macAddress.Visibility = Visibility.Hidden;

            KortT810.IsEnabled = true;
            BurstUpdateButton.IsEnabled = false;
            BurstConfigurationTab.IsEnabled = false;
            enableWirelessSetupPage();

            t810Class.readDynamicVariableAssignment();

            //Loop Settings Page
            LoopSettingsAndWireLessSetup.Header = "WirelessSetup";
            dissableLoopSettings();

            //fylle fyllt p_ WirelessSetup siden
            t810Class.fillWirelessSetupPage();

            t810Class.readDeviceCapabilities();

            dissableStatusMask();

            // Unlike the T910 setup, only updateStatus runs while readMaskValues is set, because
            // no additional status mask is read here.
            readMaskValues = true;
            updateStatus();
            readMaskValues = false;
        }

        /// <summary>
        /// Setup for T210, T210_CTRL and T210_WC. It hides the long tag and wireless page and shows
        /// the card and range tabs with loop settings. It then reads Modbus configuration, unit
        /// classes, device variables, CRC order and range configurations through t210Class.
        /// </summary>
        public void t210_t310ProgramSetup()
        {
            DeviceConfigLongTag.Visibility = Visibility.Hidden;
            longtaglabel.Visibility = Visibility.Hidden;

            dissAbleWirelessPage();
            enableRangeWindow();

            KortTab.IsEnabled = true;
            KortTab.Visibility = Visibility.Visible;
            KortT810.Visibility = Visibility.Hidden;

            RangeTab.Header = "Range";

            enableLoopSettings();

            BurstConfigurationTab.IsEnabled = false;

            checkVersion();
            setStatus();
            dissableStatusMask();

            getModbusConfigInfo();

            // getUnitClass runs before the device variable page is filled.
            getUnitClass();
            t210Class.fillDeviceVariablePage();

            t210Class.fillDeviceVariables();
            t210Class.readCRCOrder();

            t210Class.readModbusSettings();

            t210Class.getRangeConfigurations();
        }

        /// <summary>
        /// Re-reads the front page for revisions other than 5, following the constructor's order
        /// for the class, variable, percent and range reads. Unlike the constructor, it calls
        /// getSensorLimit rather than getSensorLimit_H7, and runs setReRangeAndApplication before
        /// the sensor limit read.
        /// </summary>
        public void getFrontPageInfo_H7()
        {
            getVariablesClasses();
            getVariablesAndCurrent_H7();
            getPercentOfRange();
            getUpperAndLower_H7();
            GlobalVar.set_units();
            setReRangeAndApplication();
            getSensorLimit();
            setTrimInfo();
            getDeviceConfigInfo();
            getTransferFunction();

            //fill In Unit For PVRange
            fillInUnitForPVRange_H7(primaryVariableRangeUnit);
        }

        public void defaultProgramSetup()
        {

        }

        #region PropertyChanged
        /// <summary>
        /// Raised by the PlotModel setter so bindings to PlotModel pick up a newly assigned model.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // No event is raised when nothing has subscribed.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// exitFromClick is set only by the quit button after it has already asked about burst
        /// mode, so that path closes without a second prompt and the flag is reset. Any other close
        /// asks first. Yes shuts the application down, unless changeWindow is set (change device,
        /// factory reset), and No or Cancel keeps the window open.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (exitFromClick)
            {
                exitFromClick = false;
            }
            else
            {
                if (AreReadyToExit_CheckBurstMode())
                {
                    if (!changeWindow)
                        Application.Current.Shutdown();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// After the window has closed, changeWindow decides whether the application keeps running.
        /// It does when the previous MainWindow has been shown again; otherwise the whole
        /// application shuts down.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            if (changeWindow)
            {
                this.Close();
            }
            else
            {
                Application.Current.Shutdown();
            }
        }
        //property for handleing active model
        public PlotModel PlotModel
        {
            get
            {
                return this.plotModel;
            }
            set
            {
                this.plotModel = value;
                this.OnPropertyChanged("PlotModel");
            }
        }

        /// <summary>
        /// Styles the legend of the current PlotModel, so a model must already be assigned. The
        /// legend is horizontal, outside the plot area, top right, with a black border and a white
        /// background at alpha 200 of 255.
        /// </summary>
        private void SetUpModel()
        {
            this.PlotModel.LegendTitle = "Legend";
            this.PlotModel.LegendOrientation = LegendOrientation.Horizontal;
            this.PlotModel.LegendPlacement = LegendPlacement.Outside;
            this.PlotModel.LegendPosition = LegendPosition.TopRight;
            this.PlotModel.LegendBackground = OxyColor.FromAColor(200, OxyColors.White);
            this.PlotModel.LegendBorder = OxyColors.Black;
        }

      

        /// <summary>
        /// Reads the identity response (command 0) and turns its byte 1 into the manufacturer name
        /// through GlobalVar.manufactorList. The tag is then taken from the tag response (command
        /// 13), bytes 0 to 5, into the same buffer.
        /// </summary>
        public void getInfo()
        {
            MyDll.SendLongCommand(0, cardNumber);
            MyDll.WaitForResponse();
            // If the first read fails, no manufacturer is set and the tag shows ???.
            if (MyDll.GetErrorCode() == 0)
            {
                System.Text.StringBuilder s = new System.Text.StringBuilder("", 256);
                DeviceMan.Text = GlobalVar.manufactorList(Convert.ToInt32(MyDll.GetInteger(1, 1)));
                MyDll.GetString(0, 6, s);
                MyDll.SendLongCommand(13, cardNumber);
                MyDll.WaitForResponse();
                MyDll.GetString(0, 6, s);
                DeviceTag.Text = "" + s;
            }
            else
            {
                DeviceTag.Text = "???";
            }
        }

        /// <summary>
        /// Command 8 gives one class byte per dynamic variable at offsets 0 to 3. These class
        /// fields pick the unit class in every _H7 unit lookup, so this must run before them. On
        /// error the previous class values stay.
        /// </summary>
        public void getVariablesClasses()
        {
            MyDll.SendLongCommand(8, cardNumber);
            MyDll.WaitForResponse();

            if (MyDll.GetErrorCode() == 0)
            {
                primaryVariableClassH7 = MyDll.GetInteger(0, 1);
                secondaryVariableClassH7 = MyDll.GetInteger(1, 1);
                thirdVariableClassH7 = MyDll.GetInteger(2, 1);
                fourthVariableClassH7 = MyDll.GetInteger(3, 1);
            }
        }

        //used if version is 5
        public void getVariablesAndCurrent()
        {
            // The response length is read first. It decides how many of the four variables are
            // present.
            MyDll.SendLongCommand(3, cardNumber);
            MyDll.WaitForResponse();
            uint len = MyDll.GetMessageLength();

            if (MyDll.GetErrorCode() == 0)
            {
                // Loop current is the float at offset 0. Each variable then takes 5 bytes: a unit
                // byte followed by a 4-byte float at offsets 4/5, 9/10, 14/15 and 19/20.
                AnalogOutput.Text = "" + MyDll.GetFloat(0);
                AnalogOutputLabel.Content = "mA";

                // The length checks decide which variables are shown. A 24-byte response fills all
                // four, while a 9-byte one fills only the primary variable and leaves the others
                // unchanged.
                if (len > 4)
                {
                    // Only the primary unit code is kept, because revision 5 maps it to a unit
                    // class when writing the range.
                    primaryVariableType = MyDll.GetInteger(4, 1);
                    System.Text.StringBuilder s = new System.Text.StringBuilder("", 256);
                    MyDll.GetUnitString(4, s);
                    PrimaryVariable.Text = "" + MyDll.GetFloat(5) + " ";
                    PrimaryVariableLabel.Content = s;
                    // At revision 5 the PV unit string also labels the range and sensor limit
                    // fields.
                    UpperRangeValueLabel.Content = s;
                    LowerRangeValueLabel.Content = s;
                    UpperSensorLimitLabel.Content = s;
                    LowerSensorLimitLabel.Content = s;

                }
                if (len > 9)
                {
                    System.Text.StringBuilder s = new System.Text.StringBuilder("", 256);
                    MyDll.GetUnitString(9, s);
                    SecondaryVariable.Text = "" + MyDll.GetFloat(10) + " ";
                    SecondaryVariableLabel.Content = s;
                }
                if (len > 14)
                {
                    System.Text.StringBuilder s = new System.Text.StringBuilder("", 256);
                    MyDll.GetUnitString(14, s);
                    ThirdVariable.Text = "" + MyDll.GetFloat(15) + " ";
                    ThirdVariableLabel.Content = s;
                }
                if (len > 19)
                {
                    System.Text.StringBuilder s = new System.Text.StringBuilder("", 256);
                    MyDll.GetUnitString(19, s);
                    FourthVariable.Text = "" + MyDll.GetFloat(20) + " ";
                    FourthVariableLabel.Content = s;
                }
            }
            else
            {
                PrimaryVariable.Text = "???";
                SecondaryVariable.Text = "???";
                ThirdVariable.Text = "???";
                FourthVariable.Text = "???";
            }
        }

        /// <summary>
        /// Finds the unit text for a class and unit code. It finds the class entry whose typeNumber
        /// equals varClass, then scans its types in order for unitID equal to varUnit and returns
        /// the first match's unitType. Example: class 5 missing gives null; class present but no
        /// unit 12 also gives null. Callers show ??? or fall back to the device's own unit string
        /// on null.
        /// </summary>
        public string getUnitTextFromSW02UnitList(uint varClass, uint varUnit)
        {
            int indexClass, indexType;

            try
            {
                // Any exception from the search is treated as not found and returns null.
                indexClass = listOfUnits.unitList.FindIndex(a => a.typeNumber == varClass);
            }
            catch
            {
                return null;
            }

            if (indexClass < 0)
            {
                return null;
            }

            for (indexType = 0; indexType < listOfUnits.unitList[indexClass].types.Count; indexType++)
            {

                if (listOfUnits.unitList[indexClass].types[indexType].unitID == varUnit)
                {
                    return listOfUnits.unitList[indexClass].types[indexType].unitType;
                }
            }

            return null;
        }

        /// <summary>
        /// Lists the PV class's units in SelectedUnit and selects the one whose unitID equals
        /// PVRangeUnit. The combo position of each unit equals its position in that class's types
        /// list, which selectedUnitCode and writeRangeValues rely on when mapping the selection
        /// back to a unit code.
        /// </summary>
        private void fillInUnitForPVRange_H7(uint PVRangeUnit)
        {
            int indexClass, indexType;

            // If FindIndex throws, indexClass keeps this 0 and the first class in the table is
            // listed. If no class matches, the result is -1 and the combo keeps its old items.
            indexClass = 0;
            //PV  RANGE UNIT +  
            try
            {
                indexClass = listOfUnits.unitList.FindIndex(a => a.typeNumber == primaryVariableClassH7);
            }
            catch
            {
            }

            if (indexClass >= 0)
            {
                SelectedUnit.Items.Clear();
                // Selection starts cleared, so it stays at -1 when PVRangeUnit is not in the
                // class. If several entries share the ID, the last one stays selected.
                SelectedUnit.SelectedIndex = -1;

                //sett til valget som passer (equals 
                for (indexType = 0; indexType < listOfUnits.unitList[indexClass].types.Count; indexType++)
                {
                    SelectedUnit.Items.Add(listOfUnits.unitList[indexClass].types[indexType].unitType);

                    if (listOfUnits.unitList[indexClass].types[indexType].unitID == PVRangeUnit)
                    {
                        SelectedUnit.SelectedIndex = indexType;
                    }
                }
            }
        }

        //used if version is 7
        public void getVariablesAndCurrent_H7()
        {
            // Uses the same response layout and length checks as getVariablesAndCurrent. The unit
            // codes are looked up in the unit table by each variable's class, so
            // getVariablesClasses must have run first.
            MyDll.SendLongCommand(3, cardNumber);
            MyDll.WaitForResponse();
            uint len = MyDll.GetMessageLength();

            if (MyDll.GetErrorCode() == 0)
            {
                AnalogOutput.Text = "" + MyDll.GetFloat(0);
                AnalogOutputLabel.Content = "mA";

                if (len > 4)
                {
                    // All four unit codes are stored at this revision; the primary one is also
                    // used when writing the range.
                    primaryVariableType = MyDll.GetInteger(4, 1);

                    String s = getUnitTextFromSW02UnitList(primaryVariableClassH7, primaryVariableType);

                    PrimaryVariable.Text = "" + MyDll.GetFloat(5) + " ";

                    // An unknown unit shows ???. The PV unit also labels the range value fields,
                    // but here it does not label the sensor limits.
                    if (s == null)
                    {
                        PrimaryVariableLabel.Content = "???";
                        UpperRangeValueLabel.Content = "???";
                        LowerRangeValueLabel.Content = "???";

                    }
                    else
                    {
                        PrimaryVariableLabel.Content = s;
                        UpperRangeValueLabel.Content = s;
                        LowerRangeValueLabel.Content = s;
                    }
                }

                if (len > 9)
                {

                    secondaryVariableType = MyDll.GetInteger(9, 1);
                    String s = getUnitTextFromSW02UnitList(secondaryVariableClassH7, secondaryVariableType);

                    SecondaryVariable.Text = "" + MyDll.GetFloat(10) + " ";

                    if (s == null)
                    {
                        SecondaryVariableLabel.Content = "???";
                    }
                    else
                    {
                        SecondaryVariableLabel.Content = s;
                    }
                }

                if (len > 14)
                {
                    thirdVariableType = MyDll.GetInteger(14, 1);
                    String s = getUnitTextFromSW02UnitList(thirdVariableClassH7, thirdVariableType);

                    ThirdVariable.Text = "" + MyDll.GetFloat(15) + " ";

                    if (s == null)
                    {
                        ThirdVariableLabel.Content = "???";
                    }
                    else
                    {
                        ThirdVariableLabel.Content = s;
                    }
                }

                if (len > 19)
                {
                    fourthVariableType = MyDll.GetInteger(19, 1);
                    String s = getUnitTextFromSW02UnitList(fourthVariableClassH7, fourthVariableType);

                    FourthVariable.Text = "" + MyDll.GetFloat(20) + " ";

                    if (s == null)
                    {
                        FourthVariableLabel.Content = "???";
                    }
                    else
                    {
                        FourthVariableLabel.Content = s;
                    }
                }
            }
            else
            {
                PrimaryVariable.Text = "???";
                SecondaryVariable.Text = "???";
                ThirdVariable.Text = "???";
                FourthVariable.Text = "???";
            }
        }


        /// <summary>
        /// Command 2 puts percent of range in the float at offset 4, after the loop current float
        /// at offset 0.
        /// </summary>
        public void getPercentOfRange()
        {
            MyDll.SendLongCommand(2, cardNumber);
            MyDll.WaitForResponse();
            if (MyDll.GetErrorCode() == 0)
            {
                PercentOfRange.Text = "" + MyDll.GetFloat(4);
                PercentOfRangeLabel.Content = " %";
            }
            else
            {
                PercentOfRange.Text = "???";
            }
        }

        /// <summary>
        /// Command 15 holds the range unit at byte 2, URV as a float at 3 and LRV as a float at 7.
        /// The values fill both the read-only range display and the editable boxes, and are kept in
        /// URV and LRV for later single-sided writes.
        /// </summary>
        public void getUpperAndLower()
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder("", 256);
            MyDll.SendLongCommand(15, cardNumber);
            MyDll.WaitForResponse();
            if (MyDll.GetErrorCode() == 0)
            {
                MyDll.GetUnitString(2, s);
                URV = MyDll.GetFloat(3);
                LRV = MyDll.GetFloat(7);
                UpperRangeValue.Text = "" + URV + " ";
                UpperRangeLabel.Content = s;
                LowerRangeValue.Text = "" + LRV + " ";
                LowerRangeLabel.Content = s;
                UpperRangeValueText.Text = "" + URV;
                LowerRangeValueText.Text = "" + LRV;
                UpperRangeValueLabel.Content = s;
                LowerRangeValueLabel.Content = s;
                UpperSensorLimitLabel.Content = s;
                LowerSensorLimitLabel.Content = s;

                //MARK as not modified
                UpperRangeValueText.Background = Brushes.White;
                LowerRangeValueText.Background = Brushes.White;
            }
            else
            {
                UpperRangeValue.Text = "???";
                LowerRangeValue.Text = "???";
            }
        }

        /// <summary>
        /// Same read as getUpperAndLower, but it stores the unit code at byte 2 in
        /// primaryVariableRangeUnit for the combo fill. The label comes from the unit table when
        /// the PV class lists that code, otherwise from the device's own unit string.
        /// </summary>
        public void getUpperAndLower_H7()
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder("", 256);
            MyDll.SendLongCommand(15, cardNumber);
            MyDll.WaitForResponse();
            if (MyDll.GetErrorCode() == 0)
            {
                primaryVariableRangeUnit = MyDll.GetInteger(2, 1);

                String unitText = getUnitTextFromSW02UnitList(primaryVariableClassH7, primaryVariableRangeUnit);

                if (unitText == null)
                {
                    MyDll.GetUnitString(2, s);
                    UpperRangeLabel.Content = s;
                    LowerRangeLabel.Content = s;
                    UpperRangeValueLabel.Content = s;
                    LowerRangeValueLabel.Content = s;
                }
                else
                {

                    UpperRangeLabel.Content = unitText;
                    LowerRangeLabel.Content = unitText;
                    UpperRangeValueLabel.Content = unitText;
                    LowerRangeValueLabel.Content = unitText;
                }

                URV = MyDll.GetFloat(3);
                LRV = MyDll.GetFloat(7);

                UpperRangeValue.Text = "" + URV + " ";

                LowerRangeValue.Text = "" + LRV + " ";

                UpperRangeValueText.Text = "" + URV;

                LowerRangeValueText.Text = "" + LRV;

                //MARK as not modified
                UpperRangeValueText.Background = Brushes.White;
                LowerRangeValueText.Background = Brushes.White;
            }
            else
            {
                UpperRangeValue.Text = "???";
                LowerRangeValue.Text = "???";
            }
        }

        /// <summary>
        /// Reads three commands in turn: tag, descriptor and date from 13, the message from 12, and
        /// the final assembly number from 16. Each shows ??? on its own failure, and each edit
        /// field's background is reset to white.
        /// </summary>
        public void getDeviceConfigInfo()
        {
            MyDll.SendLongCommand(13, cardNumber);
            MyDll.WaitForResponse();
            System.Text.StringBuilder s = new System.Text.StringBuilder("", 256);
            if (MyDll.GetErrorCode() == 0)
            {
                //Getting Device Config Tag
                MyDll.GetString(0, 6, s);
                // The tag is 6 bytes at offset 0 and the descriptor 12 bytes at offset 6.
                DeviceConfigTag.Text = "" + s;
                DeviceConfigTag.Background = Brushes.White;

                //Getting Device Config Descriptor
                MyDll.GetString(6, 12, s);
                DeviceConfigDescriptor.Text = "" + s;
                DeviceConfigDescriptor.Background = Brushes.White;

                //Getting Day
                DeviceConfigDay.Text = "" + MyDll.GetInteger(18, 1);
                DeviceConfigDay.Background = Brushes.White;

                //Getting Month
                DeviceConfigMonth.Text = "" + MyDll.GetInteger(19, 1);
                DeviceConfigMonth.Background = Brushes.White;

                //Getting Year
                DeviceConfigYear.Text = "" + (MyDll.GetInteger(20, 1) + 1900);
                DeviceConfigYear.Background = Brushes.White;
            }
            else
            {
                DeviceConfigTag.Text = "???";
                DeviceConfigDescriptor.Text = "???";
                DeviceConfigDay.Text = "???";
                DeviceConfigMonth.Text = "???";
                DeviceConfigYear.Text = "???";
                DeviceConfigTag.Background = Brushes.White;
                DeviceConfigDescriptor.Background = Brushes.White;
                DeviceConfigDay.Background = Brushes.White;
                DeviceConfigMonth.Background = Brushes.White;
                DeviceConfigYear.Background = Brushes.White;
            }

            MyDll.SendLongCommand(12, cardNumber);
            MyDll.WaitForResponse();
            if (MyDll.GetErrorCode() == 0)
            {
                // The message is 24 bytes at offset 0.
                MyDll.GetString(0, 24, s);
                DeviceConfigMessage.Text = "" + s;
            }
            else
            {
                DeviceConfigMessage.Text = "???";
            }

            MyDll.SendLongCommand(16, cardNumber);
            MyDll.WaitForResponse();
            if (MyDll.GetErrorCode() == 0)
            {
                // The final assembly number is a 3-byte integer at offset 0.
                DeviceConfigFinalAssembly.Text = "" + MyDll.GetInteger(0, 3);
            }
            else
            {
                DeviceConfigFinalAssembly.Text = "???";
            }

            DeviceConfigMessage.Background = Brushes.White;
            DeviceConfigFinalAssembly.Background = Brushes.White;
        }

        /// <summary>
        /// Command 15 is read again here for its transfer function code at byte 1 and its damping
        /// float at offset 11. The code is used directly as the combo index, so the combo order
        /// must follow the device's code values.
        /// </summary>
        public void getTransferFunction()
        {
            MyDll.SendLongCommand(15, cardNumber);
            MyDll.WaitForResponse();

            if (MyDll.GetErrorCode() == 0)
            {
                // Any exception, including one from the index assignment, is swallowed. The
                // damping field and the UpperDeviceConfigChange flag then keep their earlier
                // state.
                try
                {
                    DeviceConfigTransferFunction.SelectedIndex = Convert.ToInt32(MyDll.GetInteger(1, 1));
                    DeviceConfigDampingValue.Text = "" + MyDll.GetFloat(11);
                    DeviceConfigDampingValue.Background = Brushes.White;
                    UpperDeviceConfigChange = false;
                }
                catch
                {

                }
            }
            else
            {
                DeviceConfigDampingValue.Text = "???";
            }
        }   

        /// <summary>
        /// Opens the protocol information page in the system's default handler.
        /// </summary>
        private void infoOnTheHartProtocol_Click_1(object sender, RoutedEventArgs e)
        {
            Process.Start("https://www.fieldcommgroup.org/technologies/hart");
        }

        /// <summary>
        /// Opens the product information page in the system's default handler.
        /// </summary>
        private void infoOnBravirioAs_Click_1(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.bravirio.example");
        }

        private void aboutHartMaster_Click_1(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Apply for the range or variable page. The T910 family writes its dynamic variable
        /// assignment and device variable unit, then re-reads the variables and range to show the
        /// new PV unit. Other cards write the range and, above revision 5, refresh the range and
        /// unit combo; revision 5 refreshes only the status.
        /// </summary>
        private void apply1_Click_1(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            if (cardType == CardType.T910_CTRL || cardType == CardType.T910 || cardType == CardType.T910_WC)
            {
                t810Class.WriteDynamicVariableAssignment();

                // The unit is written only when a device variable is chosen in the combo.
                if (deviceVarialbeUnitChooseDeviceVariable.SelectedIndex > -1)
                {
                    t810Class.writeDeviceVariableUnit();
                }


                //FILLING IN VARIABLES, only possibly change is unit for PV 
                getVariablesClasses();
                getVariablesAndCurrent_H7();
                // Reads primaryVariableRangeUnit, which the unit list fill after it needs.
                getUpperAndLower_H7();
                fillInUnitForPVRange_H7(primaryVariableRangeUnit);



                updateStatus();
            }
            else
            {
                // writeRangeValues may return early on bad input or a failed command, and the
                // refresh below still runs.
                writeRangeValues();
                if (universalCmdRevision > 5)
                {
                    getVariablesClasses();
                    getUpperAndLower_H7();
                    fillInUnitForPVRange_H7(primaryVariableRangeUnit);
                }

                updateStatus();
            }
            this.Cursor = Cursors.Arrow;
        }

        //Setup reRange
        private void writeRangeValues()
        {
            float newUpper, newLower;
            int pvClassIndex;

            // Only writes when the PV range source is the first entry, or the second entry with
            // the first register option. Any other choice leaves the range untouched.
            if ((PVRangeSource.SelectedIndex == 0) || ((PVRangeSource.SelectedIndex == 1) && (PVRegisterOption.SelectedIndex == 0)))
            {
                try
                {
                    // Parsing uses the current culture, so the decimal separator must match the
                    // system locale. Any parse failure stops before anything is sent.
                    newUpper = Convert.ToSingle(UpperRangeValueText.Text);
                    newLower = Convert.ToSingle(LowerRangeValueText.Text);
                }
                catch
                {
                    MessageBox.Show("Invalid input");
                    return;
                }
                try
                {
                    if (universalCmdRevision == 5)
                    {
                        // Revision 5 maps the PV unit code to its class through unitToClass. Other
                        // revisions find the class by primaryVariableClassH7. With no unit
                        // selected, types[-1] throws and the catch reports it.
                        MyDll.SetInteger(0, 1, listOfUnits.unitList[Convert.ToInt32(listOfUnits.unitToClass[primaryVariableType])].types[SelectedUnit.SelectedIndex].unitID);
                    }
                    else
                    {
                        pvClassIndex = listOfUnits.unitList.FindIndex(a => a.typeNumber == primaryVariableClassH7);
                        if (pvClassIndex >= 0)
                        {
                            MyDll.SetInteger(0, 1, listOfUnits.unitList[pvClassIndex].types[SelectedUnit.SelectedIndex].unitID);
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("No Unit selected");
                    return;
                }
                // Request layout: unit byte at 0, upper float at 1 to 4 and lower float at 5 to 8.
                // That makes 9 bytes, matching the length passed to SendLongCommand.
                MyDll.SetFloat(1, newUpper);
                MyDll.SetFloat(5, newLower);
                MyDll.SendLongCommand(35, cardNumber, 9);
                // handleError returns true on success. A send failure returns at once, and a
                // failed response leaves the boxes as typed.
                if (!handleError("Unable to send command. Write range. "))
                    return;
                MyDll.WaitForResponse();
                if (handleError("Unable to fetch variables. Write range. "))
                {
                    UpperRangeValueText.Text = "" + MyDll.GetFloat(1);   //Oppdatere tekstvindues
                    LowerRangeValueText.Text = "" + MyDll.GetFloat(5);
                    URV = MyDll.GetFloat(1);    //Oppdatere gjeldende med faktiske skala
                    LRV = MyDll.GetFloat(5);
                    UpperRangeValueText.Background = Brushes.White;
                    LowerRangeValueText.Background = Brushes.White;
                }
            }
        }

        //Checking is ready to exit
        private bool AreReadyToExit_CheckBurstMode()
        {
            bool readyToExit = false;
            if (burstUpdate)
            {
                MessageBoxResult result = MessageBox.Show("The Burst Mode is On. Exit the program?", "Confirm Exit", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    readyToExit = true;
                }
            }
            else
            {
                readyToExit = true;
            }
            return readyToExit;
        }

        //Quit button and close up 
        private void quit2_Click_1(object sender, RoutedEventArgs e)
        {
            // exitFromClick must be set before Shutdown, because shutting down closes this window
            // and reaches OnClosing, which would otherwise ask a second time.
            if (AreReadyToExit_CheckBurstMode())
            {
                exitFromClick = true;
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// changeWindow is set before Close, so neither OnClosing nor OnClosed shuts the
        /// application down while the device selection window is shown again.
        /// </summary>
        private void Change_Device_Click(object sender, RoutedEventArgs e)
        {
            changeWindow = true;
            oldWindow.Show();
            
            Close();
        }

        /// <summary>
        /// Writes only the upper range value. It sends the selected unit code, the new upper value
        /// and the last known LRV together in one command 35 request. Example: with LRV 0 and 250
        /// typed, it sends the unit, 250 and 0.
        /// </summary>
        private void WriteUpperRange_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            try
            {
                float newUpper;
                newUpper = Convert.ToSingle(UpperRangeValueText.Text);

                if (SelectedUnit.SelectedIndex >= 0)
                {
                    

                    
                    // selectedUnitCode throws when the PV class is missing. That exception lands
                    // in the catch below and shows the same message as a parse error.
                    MyDll.SetInteger(0, 1, selectedUnitCode());
                    MyDll.SetFloat(1, newUpper);
                    MyDll.SetFloat(5, LRV);
                    MyDll.SendLongCommand(35, cardNumber, 9);
                    // On a failed send or response the box is restored to the last known URV, and
                    // the cursor is reset before returning.
                    if (!handleError("Unable to send command. Upper Range Value. "))
                    {
                        UpperRangeValueText.Text = "" + URV;
                        this.Cursor = Cursors.Arrow;
                        return;
                    }
                    MyDll.WaitForResponse();
                    if (!handleError("Unable to fetch variables. Upper Range Value. "))
                    {
                        UpperRangeValueText.Text = "" + URV;
                        this.Cursor = Cursors.Arrow;
                        return;
                    }
                    // Only URV and LRV take the device's echoed values. The text box keeps what
                    // was typed.
                    URV = MyDll.GetFloat(1);
                    LRV = MyDll.GetFloat(5);


                }
                else
                {
                    MessageBox.Show("Please select unit type");
                }
            }
            catch
            {
                MessageBox.Show("Upper Range: Only numbers");
            }
            this.Cursor = Cursors.Arrow;
            
        }

        /// <summary>
        /// The HART unit code of the unit chosen in SelectedUnit, looked up in the class that
        /// SelectedUnit lists, as writeRangeValues does.
        /// </summary>
        private uint selectedUnitCode()
        {
            if (universalCmdRevision == 5)
                return listOfUnits.unitList[Convert.ToInt32(listOfUnits.unitToClass[primaryVariableType])].types[SelectedUnit.SelectedIndex].unitID;
            // FindIndex returns -1 when primaryVariableClassH7 is not in the table, so the indexer
            // throws. Callers must catch this, as WriteUpperRange_Click does.
            return listOfUnits.unitList[listOfUnits.unitList.FindIndex(a => a.typeNumber == primaryVariableClassH7)].types[SelectedUnit.SelectedIndex].unitID;
        }
    }
}

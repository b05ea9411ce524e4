using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using OxyPlot.Wpf;
using OxyPlot;
using System.Windows.Threading;
using Microsoft.Win32;
using BrivaNia.ViewModel;


namespace BrivaNia
{
    /// <summary>
    /// Interaction logic for MainWindow2.xaml
    /// </summary>
    /// 

    public partial class MainWindow2 : Window
    {
        #region private field variables
        /// <summary>
        /// Public, so code outside this window can read or set it; it starts at 0.
        /// </summary>
        public uint cardNumber = 0; //card number int the main 


        //private field variables
        private MainWindow oldWindow;           //The window localed under the new window 
        /// <summary>
        /// Public and starting at 0 along with LRV, so both range values read as zero until
        /// assigned.
        /// </summary>
        public float URV;                         //URV  value in combo box
        public float LRV;                        //LRv value in combo box
        private Boolean changeWindow;           //bool to close the window or send it to the hidden pile
        /// <summary>
        /// Like every Boolean flag here without an initializer, this starts false, so nothing
        /// counts as changed when the window is created.
        /// </summary>
        private Boolean lowerRangeChanged;      //true if lower rnage has been changed
        private Boolean upperRangeChanged;      // true if upper range has been changed
        private Boolean DeviceConfigChange;
        private Boolean UpperDeviceConfigChange;
        private Boolean pollingChanged;         //true if the polling addess has been changed
        private Boolean numberofrequestpreamlesChanged; //true if of request preamles ahs been changed
        private Boolean numberofresponsepreamlesChanged;// true if number of reponse preamels has been changed
        private Boolean statusChange;           //true if the status has been changed
        private uint pvUnitClassIndex;          // position in listOfUnits.unitList of the PV unit's class
        /// <summary>
        /// These type and unit codes are unsigned and start at 0 until something assigns them.
        /// </summary>
        private uint primaryVariableType;  //PVT
        private uint secondaryVariableType; //SVT
        private uint thirdVariableType; //TVT
        private uint fourthVariableType; //QVT
        private uint primaryVariableRangeUnit;  //PVRU
        private uint primaryVarSensorLimitUnit;     //PVSLU
        /// <summary>
        /// Only the last declarator has an initializer, but C# zeroes fields anyway, so all four
        /// class codes start at 0.
        /// </summary>
        private uint primaryVariableClassH7, secondaryVariableClassH7, thirdVariableClassH7, fourthVariableClassH7 = 0; //H7 class codes for the dynamicvaraibls
        public uint deviceID;     //divice ID of a instrument
        private uint manufactorID;  //manufaucturing ID
        private uint MfrDeviceType; //manufoturing divice type  
        PlotModel plotModel;                //plotModel that displayes the graph
        public uint maxNumberOfDeviceVariables;//max number of deivce specific variables
        public uint maxNumberOfBurstMessages; //max number of the burst messages
        /// <summary>
        /// Starts true, unlike statusPageFocused and the Boolean flags without initializers, which
        /// all start false.
        /// </summary>
        private Boolean wireLessSettingsFocused = true;   //if wireless setting are focused it will be true if not it is false
        private Boolean revertingBurstSlot;                // true while a burst slot handler sets its own box back
        private Boolean slotChange;                     //true if a slot has been changed in wrieless setrtings
        private Boolean onFactoryReset;                 // true if it is pressed for the loop settings reset
        public Boolean statusEditing;                  //true if stat bit cehckboxes can be edited
        private Boolean monitorWirelessStatusTurnedOff; //true if the status monitoring is turned off
        private Boolean statusPageFocused = false;      // true if t this page is open
        private Boolean rangeSource;                    //true if the PV range source is the Modbus registers
        public uint softwareRevision; //software revision of the divice
        private uint universalCmdRevision; //Univesal ocmmand revision for the first divice
        private Boolean readValues; // true while values are read and filled in
        private Boolean fillingRangeRegisters; // true while the PV range source handler fills the register boxes
        private Boolean readMaskValues;
        private Boolean deviceVariable0Changed; //true if any of te vartibles has been changed
        private Boolean deviceVariable1Changed;
        private Boolean deviceVariable2Changed;
        private Boolean deviceVariable3Changed;
        private Boolean functionCodeDeviceVariableChanged; //true if the function code has been changed for the variables
        private Boolean classUnitDeviceVariable0Changed;    //if the class and queue combox has been changed then we need to update the filter before sending it off
        private Boolean classUnitDeviceVariable1Changed;
        private Boolean classUnitDeviceVariable2Changed;
        private Boolean classUnitDeviceVariable3Changed;
        private Boolean functionCodeChanged; // true if the Modbus function code (Code3Button/Code4Button) has been changed
        private Boolean updateVariablePages; //if any variable has been update
        private Boolean transmitterVariableCodesChanged; //if an transimitter variable has been changed
        private Boolean burstUpdate;  //true while burst mode is on
        private Boolean continousUpdate; //true while continuous update runs
        /// <summary>
        /// Set to 2 at construction, so the card type is already the loop card value before
        /// anything else assigns it.
        /// </summary>
        public int cardType = CardType.T210_CTRL; //intitial type is loop card
        private uint pollingAddress; //polling addres to the current device
        private Boolean transducerReset; //if reset package has been sent
        #endregion

        //public update field varialbes
        public bool warningflag = true; //this flag is set of when a warning commes. the program will give no more warningd

        /// <summary>
        /// Starts false and is public, so code outside this window can set it.
        /// </summary>
        public bool exitFromClick = false;

        private T210Class t210Class;
        private T810Class t810Class;


        private MainWindowModel viewModel;

        private PropertyChangedEventHandler l;  //list of the different value changing
        /// <summary>
        /// A long holds a millisecond count well past 2,147,483,647 ms (about 24.8 days), the point
        /// where an int would overflow.
        /// </summary>
        private long lastUpdateMilliSeconds; //the lastupdate in milliSec from the viewmodel (thte comunication manager)
    }
}

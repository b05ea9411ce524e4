/*
 * Loads a text file of command blocks into the card on a background worker while a progress bar
 * tracks how many blocks have been sent. The constructor starts the worker at once. The worker's
 * first report (105) lets the UI thread check the serial number for T910_CTRL cards and set
 * GlobalVar.writingTagsDone, and the worker spins on that flag before it reads any line. Reports
 * come back on the UI thread as codes: -1 closes the window, 0 shows the loading label, 100
 * switches to "Refreshing Tabs" and 120 refreshes the tabs.
 */
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Controls;


namespace BrivaNia
{
    /// <summary>
    /// Interaction logic for ProgressWindow.xaml
    /// </summary>
    public partial class ProgressWindow : Window
    {
        /// <summary>
        /// DoWork runs on a pool thread. ProgressChanged runs each report on the UI thread, which
        /// owns the label and the bar.
        /// </summary>
        private BackgroundWorker backgroundWorker1;

        // The start report (0) also steps the bar, so it starts one below 0 and is full after
        // the last command block.
        private int currentValue = -1;
        /// <summary>
        /// Number of command blocks expected. It is the bar's Maximum and the divisor of the
        /// percentage report.
        /// </summary>
        private int size;
        private uint byteCount;

        

        /// <summary>
        /// Number of value lines in the current block, taken from the header's third token.
        /// </summary>
        private uint lenght;
        /// <summary>
        /// Index into lines. Only the worker advances it, and it ends up past the last line.
        /// </summary>
        private uint counter;
        /// <summary>
        /// Number of "&amp;" headers seen so far. It counts the failing block too, so the abort
        /// message names it.
        /// </summary>
        private uint commandCounter;

        string[] lines;
        T810Class t810Pointer;

 
        /// <summary>
        /// readCommands needs the bar created by InitializeComponent, so it runs last and loading
        /// starts as soon as the window is built.
        /// </summary>
        public ProgressWindow(int size, string[] lines, T810Class t810Pointer)
        {
            this.size = size;
            InitializeComponent();
      
            this.lines = lines;
            this.t810Pointer = t810Pointer;
            readCommands();
            
        }

        public void readCommands()
        {
            setup();

            backgroundWorker1 = new BackgroundWorker();

           
            backgroundWorker1.WorkerReportsProgress = true;
            InitializeBackgroundWorker();
            
            backgroundWorker1.RunWorkerAsync();
         
            
            
        }

        private void InitializeBackgroundWorker()
        {
            backgroundWorker1.DoWork +=
                new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.ProgressChanged +=
                new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Only the abort path sends -1. Because -1 is not 105, the increment below also runs
            // after Close.
            if (e.ProgressPercentage == -1)
            {
                this.Close();
              
            }

            if(e.ProgressPercentage == 0 )
            {
                progressWindowLabel1.Content = "Loading config from file";
                progressBar.Visibility = Visibility.Visible;
            }

            // The worker's busy loop waits for writingTagsDone, so this branch is what releases
            // the read loop. It is the only code that does not step the bar.
            if(e.ProgressPercentage == 105)
            {
                if (t810Pointer.mainWindow2Pointer.cardType == CardType.T910_CTRL)
                {
                    t810Pointer.checkSerialNumber();
                   
                }

                GlobalVar.writingTagsDone = true;
            }

            else
            {
                // Every other code, including 100 and 120, steps the bar once.
                increment();
            }

               
            
            // Reached only when commandCounter equals size, because of the integer division in the
            // worker's report.
            if (e.ProgressPercentage == 100)
            {
               
                progressWindowLabel1.Content = "Refreshing Tabs";
                progressBar.Visibility = Visibility.Hidden;
            }
            if(e.ProgressPercentage == 120)
            {
               
                t810Pointer.refreshTabs(this);
            }
        }

        private void backgroundWorker1_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e)
        {
          
        }

        private void backgroundWorker1_DoWork( object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            worker.ReportProgress(105);
            
            do
            {

            } while (!(GlobalVar.writingTagsDone));

            // Shows the loading label and steps the bar from -1 to 0.
            worker.ReportProgress(0);

            // Only lines whose first token is "&" start a block: "& command length byteCount". The
            // next length lines set values. Other lines outside a block are skipped.
            while (counter < lines.Length)
            {
                // Whitespace runs split the line, so a line with leading whitespace gives an empty
                // first token and is never a header.
                String[] resultString = System.Text.RegularExpressions.Regex.Split(lines[counter], @"\s+");

                if (resultString[0].Equals("&"))
                {

                    commandCounter++;
                    try
                    {

                        // A missing or non-numeric token in the header or in a value line throws
                        // into the catch below and ends the whole run. So does a block whose
                        // length reaches past the last line.
                        uint tempCommand = Convert.ToUInt32(resultString[1]);


                        Hart_Command_Handler.setCommandNumber(tempCommand);

                        lenght = Convert.ToUInt32(resultString[2]);
                        byteCount = Convert.ToUInt32(resultString[3]);
                        counter++;

                        for (uint i = counter; i < ( counter + lenght); i++ )
                        {

                            String[] tempString = System.Text.RegularExpressions.Regex.Split(lines[i], @"\s+");

                            if (tempString[0].Equals("f"))
                            {
                                uint tempByteIndex = Convert.ToUInt32(tempString[1]);
                                float tempFloatValue = Convert.ToSingle(tempString[2]);
                                Hart_Command_Handler.setFloat(tempByteIndex, tempFloatValue);
                            }

                            else if (tempString[0].Equals("u"))
                            {
                                uint tempByteIndex = Convert.ToUInt32(tempString[1]);
                                uint tempByteSize = Convert.ToUInt32(tempString[2]);
                                uint tempByteValue = Convert.ToUInt32(tempString[3]);
                                Hart_Command_Handler.setInteger(tempByteIndex, tempByteSize, tempByteValue);

                            }

                            else if (tempString[0].Equals("s"))
                            {

                                uint tempByteIndex = Convert.ToUInt32(tempString[1]);
                                uint tempByteSize = Convert.ToUInt32(tempString[2]);
                                String tempStringValue = "";
                                for (int j = 3; j < tempString.Length; j++)
                                {
                                    // Tokens are rejoined with one space each plus a trailing one,
                                    // so "s 4 8 ab   cd" gives "ab cd ".
                                    tempStringValue += tempString[j] + " ";
                                }
                                Hart_Command_Handler.setString(tempByteIndex, tempByteSize, tempStringValue);
                            }
                           

                        }

                        counter += lenght;
                       
                        // Sent once per block, after all of its values are set.
                        Hart_Command_Handler.sendCommand(byteCount, "HART Response not OK: CMD number: " + tempCommand + " ", true);
                    }

                    catch (Exception)
                    {
                        MessageBox.Show(lines[counter]);
                        MessageBox.Show("Unable to read command. Aborting at delimiter no: " + commandCounter + ", line no: " + counter);
                        e.Cancel = true;
                        // -1 closes the window, and the tabs are not refreshed after an abort.
                        worker.ReportProgress(-1);
                        return;
                    }

                    // Integer division: with size 4, blocks 1 to 3 report 0 and block 4 reports
                    // 100. Each block therefore steps the bar, and only the last one switches the
                    // label.
                    backgroundWorker1.ReportProgress(Convert.ToInt32(commandCounter / size * 100));
                   
                }

                else
                {
                    counter++;
                }
                        
            }

            System.Threading.Thread.Sleep(50);
         
            // 120 refreshes the tabs through t810Pointer on the UI thread and steps the bar once
            // more.
            backgroundWorker1.ReportProgress(120);
            

         
        }

        public void increment()
        {
            // Caps the bar at size, so extra reports leave it full. Example with size 3: the start
            // report gives 0, three blocks give 3, and the 120 report leaves it at 3.
            if (currentValue != size)
            {
                this.progressBar.Value = ++currentValue;
            }
        }

       
       public void setup()
        {
            this.progressBar.Maximum = size;
            this.progressBar.BeginInit();
        
        }
    }
}

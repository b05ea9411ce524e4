/*
 * Main window of the application: it picks a COM port, a primary or secondary master and how to
 * find an instrument, then opens a MainWindow2 for it and hides itself. All device work goes
 * through the shared startUpWindow helper and the MyDll calls, with settings held in GlobalVar.
 * Option 0 detects one instrument directly, while the other options scan short addresses into a
 * linked card list that CardTags selects from. Before any detection or scan, the HART session is
 * shut down and re-initialised with startUpWindowInit(false).
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BrivaNia;

namespace BrivaNia
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Settings are read from file before startUpWindowInit(true), so the first initialisation
        /// uses the stored values.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            this.startWindow = new startUpWindow(this);
            this.startWindow.readFromFile();
            this.startWindow.startUpWindowInit(true);
        }

        private void runProg1_Click(object sender, RoutedEventArgs e)
        {
            // A comport of 0 means none has been chosen yet.
            if (GlobalVar.comport == 0u)
            {
                MessageBox.Show("No comport chosen.");
            }
            else
            {
                if (this.comportList.SelectedItem.Equals("No comport available"))
                {
                    MessageBox.Show("No comport chosen");
                    return;
                }
                this.Cursor = Cursors.Wait;
                // Index 0 detects a single instrument directly; any other option uses the card
                // list filled by SearchAddress_click.
                if (this.Options.SelectedIndex != 0)
                {
                    if (this.startWindow.cardList != null)
                    {
                        bool found = false;
                        // Walks the linked list through next and stops at the first card whose tag
                        // matches, so only one MainWindow2 is opened.
                        for (CardInfo cardInfo = this.startWindow.cardList; cardInfo != null; cardInfo = cardInfo.next)
                        {
                            // The card's tag is turned into a string and compared with the text
                            // shown in CardTags.
                            if (string.Concat(cardInfo.tag).Equals(this.CardTags.Text))
                            {
                                found = true;
                                MainWindow2 mainWindow = new MainWindow2(cardInfo.number, this);
                                mainWindow.Show();
                                // This window is hidden, not closed, because it is passed to
                                // MainWindow2.
                                base.Hide();
                                GlobalVar.tag = null;
                                break;
                            }
                        }
                        if (!found)
                        {
                            MessageBox.Show("Device not found or not chosen");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Device not found or not chosen. Go to settings to select address and/ or device");
                    }
                }
                else
                {
                    // Overwrites data.txt with one line holding master and comport separated by a
                    // space; for example, master 1 and comport 3 give "1 3".
                    TextWriter textWriter = new StreamWriter(Path.Combine(GlobalVar.sw02Folder, "data.txt"));
                    textWriter.WriteLine(string.Concat(GlobalVar.master, " ", GlobalVar.comport));
                    textWriter.Close();
                    // Shut down, then re-initialise, then detect: the same order
                    // SearchAddress_click uses before scanning.
                    MyDll.ShutDownHart();
                    this.startWindow.startUpWindowInit(false);
                    uint handle = MyDll.DetectInstrument();
                    // A handle of 0 means no instrument was found; any other value is passed on to
                    // MainWindow2.
                    if (handle == 0u)
                    {
                        MessageBox.Show("Error: Could not detect instrument");
                    }
                    else
                    {
                        if (handle > 0u)
                        {
                            MainWindow2 mainWindow = new MainWindow2(handle, this);
                            mainWindow.Show();
                            base.Hide();
                        }
                        else
                        {
                            MessageBox.Show("Error: Error detecting instrument.");
                        }
                    }
                }
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// The HART session is shut down before the application exits.
        /// </summary>
        private void exitMenu_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            MyDll.ShutDownHart();
            Application.Current.Shutdown();
            base.Close();
        }

        /// <summary>
        /// Show returns without waiting, so the wait cursor is only shown while the window is
        /// created.
        /// </summary>
        private void selAddressing_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            SelectAddress selectAddress = new SelectAddress(this.startWindow);
            selectAddress.Show();
            this.Cursor = Cursors.Arrow;
        }
        
        private void diffComPort_Click_1(object sender, RoutedEventArgs e)
        {
        }

        private void setMaster_Click_1(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            Window window = new Set_master_button(this.startWindow);
            window.Show();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// The old card list and tag items are cleared first, so results from an earlier scan don't
        /// mix with the new ones.
        /// </summary>
        private void SearchAddress_click(object sender, RoutedEventArgs e)
        {
            this.CardTags.Visibility = Visibility.Visible;
            this.Cursor = Cursors.Wait;
            this.startWindow.cardList = null;
            this.CardTags.Items.Clear();
            MyDll.ShutDownHart();
            this.startWindow.startUpWindowInit(false);
            // Scanning only runs when re-initialisation reported error code 0; the highest short
            // address is 15 or 63, depending on the option text, and any other text scans nothing.
            if (MyDll.GetErrorCode() == 0u)
            {
                if (this.Options.Text == "Scan short address 1-15")
                {
                    this.startWindow.select_Addressing(15);
                }
                else
                {
                    if (this.Options.Text == "Scan short address 1-63")
                    {
                        this.startWindow.select_Addressing(63);
                    }
                }
            }
            this.Cursor = Cursors.Arrow;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
        }
        
        private void scanForComports(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            this.startWindow.formComPort_Load();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Any exception from converting the selection or from different_com is swallowed, so a
        /// non-numeric entry such as the placeholder text changes nothing.
        /// </summary>
        private void comportList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                uint selectedPort = Convert.ToUInt32(this.comportList.SelectedValue);
                this.startWindow.different_com(selectedPort);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The primary choice passes 1 and the secondary choice passes 0 to masterChange.
        /// </summary>
        private void PrimaryButton_Checked(object sender, RoutedEventArgs e)
        {
            GlobalVar.masterChange(1u);
        }

        private void SecondaryButton_Checked(object sender, RoutedEventArgs e)
        {
            GlobalVar.masterChange(0u);
        }

        private void CardTags_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    
        /// <summary>
        /// The scan button is enabled only for the address-scan options; index 0 (direct detection)
        /// and -1 (no selection) disable it.
        /// </summary>
        private void Options_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.Options.SelectedIndex > 0)
            {
                this.ScanForDevices.IsEnabled = true;
            }
            else
            {
                this.ScanForDevices.IsEnabled = false;
            }
        }
    }
}

using System;
using System.IO;
using System.Text;

namespace BrivaNia
{
    /// <summary>
    /// The start window's logic: saved settings, COM ports, master mode and the short address scan.
    /// </summary>
    public class startUpWindow
    {
        private MainWindow mainWindow;
        public CardInfo cardList;           // head of the last scan's list

        public startUpWindow(MainWindow mainWindow)
        {
            this.mainWindow = mainWindow;
        }

        /// <summary>
        /// Reads "master comport" from data.txt. A missing or unreadable file keeps the defaults.
        /// </summary>
        public void readFromFile()
        {
            try
            {
                string[] values = File.ReadAllText(Path.Combine(GlobalVar.sw02Folder, "data.txt")).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                uint master = Convert.ToUInt32(values[0]);
                uint comport = Convert.ToUInt32(values[1]);
                GlobalVar.masterChange(master);
                GlobalVar.comport = comport;
            }
            catch
            {
            }
        }

        public void startUpWindowInit(bool startUp)
        {
            if (startUp)
            {
                formComPort_Load();
                if (GlobalVar.master == 1)
                    mainWindow.PrimaryButton.IsChecked = true;
                else
                    mainWindow.SecondaryButton.IsChecked = true;
            }
            MyDll.InitHartEx(GlobalVar.comport, GlobalVar.master);
        }

        /// <summary>
        /// Lists the COM ports the modem library reports, selecting the saved one, else the first.
        /// </summary>
        public void formComPort_Load()
        {
            uint savedPort = GlobalVar.comport;
            mainWindow.comportList.Items.Clear();
            for (uint port = 1; port <= 255; port++)
            {
                if (MyDll.ComAvailable(port))
                    mainWindow.comportList.Items.Add(port);
            }
            if (mainWindow.comportList.Items.Count == 0)
            {
                mainWindow.comportList.Items.Add("No comport available");
                mainWindow.comportList.SelectedIndex = 0;
                GlobalVar.comport = 0;
            }
            else if (mainWindow.comportList.Items.Contains(savedPort))
            {
                mainWindow.comportList.SelectedItem = savedPort;
            }
            else
            {
                mainWindow.comportList.SelectedIndex = 0;
            }
        }

        public void different_com(uint port)
        {
            GlobalVar.comport = port;
        }

        /// <summary>
        /// Polls short addresses 1..last and lists each device found by its tag.
        /// </summary>
        public void select_Addressing(int last)
        {
            CardInfo lastCard = null;
            for (uint address = 1; address <= last; address++)
            {
                uint handle = MyDll.DetectInstrumentWithShortAddress(address);
                if (handle == 0)
                    continue;
                StringBuilder tag = new StringBuilder("", 256);
                MyDll.SendLongCommand(13, handle);
                MyDll.WaitForResponse();
                MyDll.GetString(0, 6, tag);
                CardInfo card = new CardInfo(handle, tag);
                if (lastCard == null)
                    cardList = card;
                else
                    lastCard.next = card;
                lastCard = card;
                mainWindow.CardTags.Items.Add(tag.ToString());
            }
        }
    }
}

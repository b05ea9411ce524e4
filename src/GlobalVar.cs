using System;
using System.IO;
using System.Text;

namespace BrivaNia
{
    /// <summary>
    /// Settings and state shared by the start window and the device window.
    /// </summary>
    public static class GlobalVar
    {
        public static uint comport = 0;                 // 0 = no port chosen
        public static uint master = 1;                  // 1 = primary master, 0 = secondary
        public static StringBuilder tag;
        public static volatile bool writingTagsDone;
        public static uint HARTuniversalCmdRevision;
        public static readonly byte[] HART_ACCESS_LEVEL_OEM_PASSWORD = { (byte)'X', (byte)'X', (byte)'X', (byte)'X', (byte)'X', (byte)'X', (byte)'X', (byte)'X' };

        /// <summary>Folder of data.txt, made if missing.</summary>
        public static string sw02Folder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SW02");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static void masterChange(uint masterMode)
        {
            master = masterMode;
        }

        /// <summary>Name of a HART manufacturer code; unknown codes are shown as their number.</summary>
        public static string manufactorList(int code)
        {
            if (code == 0xA0)
                return "BRAVIRIO";
            return Convert.ToString(code);
        }

        public static void set_units()
        {
            // Nothing reads unit settings from here: the device window keeps its own unit list.
        }
    }

    /// <summary>Return values of Hart_Command_Handler.sendCommand.</summary>
    public static class MacroType
    {
        public const int COMMAND_CODE_OK = 0;
        public const int COMMAND_CODE_NOK = 1;
        public const int COMMAND_CODE_WARNING = 2;
    }

    /// <summary>The cardType values MainWindow2.deviceType assigns.</summary>
    public static class CardType
    {
        public const int T910_CTRL = 1;
        public const int T210_CTRL = 2;
        public const int T210 = 3;
        public const int T210_WC = 4;
        public const int T910 = 5;
        public const int T910_WC = 6;
    }
}

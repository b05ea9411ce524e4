using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BrivaNia
{
    /// <summary>
    /// Hart Command Handler Class
    /// 
    /// Handles the interface with the HartDll.dll and handles sending and reciving data to the Hart Device
    /// </summary>
    public static class Hart_Command_Handler
    {
        /* Variables for the Hart Command Handler */
        private static uint commandNumber;                      // Current command
        private static uint handle = 0;                         // Current handle for the HartDll DLL
        public static uint lastResponseCode = 0;                // Last value of the staus byte 
        /// <summary>
        /// All state is static and shared. setCommandNumber must run before the set and get calls
        /// of a command, because it decides their offsets.
        /// </summary>
        private static bool extended = false;                   // Is the command extended: True = Extended, False = not Extended
        public static StringBuilder errorMessage = new StringBuilder();

        /// <summary>Byte counts of request kinds; a read sends no data bytes.</summary>
        public enum MessageType
        {
            READ = 0
        }

        /// <summary>Set the Handle
        /// Set the handle for the Hart Command Handler and DLL
        /// </summary>
        public static void setHandle(uint handleInput)
        {
            handle = handleInput;
        }

        /// <summary>Set the CommandNumber
        /// Set the command number, indicating if the command is an extended command (above command 255)
        /// the Extended flag is automatically updated to match the command type
        /// </summary>
        public static void setCommandNumber(uint commandNumb)
        {
            commandNumber = commandNumb;
            // Above 255 the command goes out as command 31, with the real number in the first two
            // buffer bytes, e.g. 768 is sent extended.
            if(commandNumber > 255)
            {
                extended = true;
            }
            else
            {
                extended = false;
            }
        }

        /// <summary>Set Integer 
        /// Puts an integer in the output buffer
        /// </summary>
        /// <param name="offset">Bytes to offset in buffer</param>
        /// <param name="lenght">Number of Bytes to write</param>
        /// <param name="value">Value to write</param>
        public static void setInteger(uint offset, uint lenght, uint value)
        {
            // In extended mode every data offset moves up by two bytes to skip the embedded
            // command number, so offset 0 lands at byte 2.
            if (extended)
            {
                MyDll.SetInteger(offset + 2, lenght, value);
            }
            else
            {
                MyDll.SetInteger(offset, lenght, value);
            }
        }

        /// <summary>Set Float
        /// Puts a float in the output buffer
        /// </summary>
        /// <param name="offset">Bytes to offset</param>
        /// <param name="value">Float to put</param>
        public static void setFloat(uint offset, float value)
        {
            if(extended)
            {
                MyDll.SetFloat(offset + 2, value);
            }
            else
            {
                MyDll.SetFloat(offset, value);
            }
        }

        /// <summary>Set String
        /// Puts a string in the output buffer
        /// </summary>
        /// <param name="offset">Bytes to offset</param>
        /// <param name="lenght">Number of Bytes to write</param>
        /// <param name="value">String to put</param>
        public static void setString(uint offset, uint lenght, string value)
        {
            StringBuilder data = new StringBuilder(256);
            data.Append(value);
            if (extended)
            {
                MyDll.SetString(offset + 2, lenght, data);
            }
            else
            {
                MyDll.SetString(offset, lenght, data);
            }
        }

        /// <summary>Gets Integer 
        /// Reads an integer from the response buffer
        /// </summary>
        /// <param name="offset">Bytes to offset in buffer</param>
        /// <param name="lenght">Number of Bytes to read</param>
        /// <returns>Integer read from buffer</returns>
        public static uint getInteger(uint offset, uint lenght)
        {
            uint ret;
            // Reads use the same two-byte shift, so the command number set for the sent command
            // must still be current when the reply is read.
            if (extended)
            {
                ret = MyDll.GetInteger(offset + 2, lenght);
            }
            else
            {
                ret = MyDll.GetInteger(offset, lenght);
            }
            return ret;
        }

        /// <summary>Gets Float
        /// Reads a float from the response buffer
        /// </summary>
        /// <param name="offset">Bytes to offset</param>
        /// <returns>Float read from Buffer</returns>
        public static float getFloat(uint offset)
        {
            float ret;
            if (extended)
            {
                ret = MyDll.GetFloat(offset + 2);
            }
            else
            {
                ret = MyDll.GetFloat(offset);
            }
            return ret;
        }

        /// <summary>Get String
        /// Reads a string from the response buffer
        /// </summary>
        /// <param name="offset">Bytes to offset</param>
        /// <param name="lenght">Number of Bytes to read</param>
        /// <returns>String read from buffer</returns>
        public static string getString(uint offset, uint lenght)
        {
            StringBuilder ret = new StringBuilder(256);
            if (extended)
            {
                MyDll.GetString(offset + 2, lenght, ret);
            }
            else
            {
                MyDll.GetString(offset, lenght, ret);
            }
            return ret.ToString();
        }

        /// <summary>Write the command to the HART device and reads the response
        /// Writes the command to the HART Device and reads the response. Displaying Error messages if something goes wrong.
        /// Handling automatic logout from Access Level 2 (Password = XXXXXXXX)
        /// </summary>
        /// <param name="lenght">Number of bytes to write</param>
        /// <param name="function">The function that calls the send command</param>
        /// <returns>1 = error, 2 = warning, 0 = succes</returns>
        public static int sendCommand(uint lenght, string function, bool outputError = true)
        {
            if (extended)
            {
                // Bytes 0 and 1 get the real command number while the data sits from byte 2 on.
                // The length grows by those two bytes, e.g. 3 data bytes send 5.
                MyDll.SetInteger(0, 2, commandNumber);
                MyDll.SendLongCommand(31, handle, (lenght + 2));
            }
            else
            {
                MyDll.SendLongCommand(commandNumber, handle, lenght);
            }
            // A warning from the send step does not stop the exchange. Only an error returns
            // before waiting for the reply.
            if (ErrorHandler.handleError("Uanble to send command: " + function, outputError) == MacroType.COMMAND_CODE_NOK)
                return MacroType.COMMAND_CODE_NOK;
            MyDll.WaitForResponse();
            int returnValResponse = ErrorHandler.handleError("Unable to fetch variables" + function, outputError);
            if (returnValResponse == MacroType.COMMAND_CODE_NOK)
            {      
                // Response code 16 is handled by command range: 122 to 253 triggers a re-login,
                // except for the re-login command 162 itself, and 768 shows the join key note.
                uint responseCode = ErrorHandler.getResponseCode();
                // Detect Acces Level Logout and update User inferface to indicate that this has happened
                if (responseCode == 16)
                {
                    if (commandNumber > 121 && commandNumber < 254 && commandNumber != 162)
                    {
                        MessageBox.Show("Note: The Device has logged out. Please retry the last operation. ");
                        // This sends command 162 through this same method, leaving commandNumber
                        // and extended set for command 162. Callers must set their command again
                        // before retrying, and this call still returns 1.
                        AccessLevelControl();
                    }
                    else if (commandNumber == 768)
                    {
                        MessageBox.Show("The Join Key Cannot be written while the device is logged on a wireless network!");
                    }

                }              
                return MacroType.COMMAND_CODE_NOK;
            }                
            else if (returnValResponse == MacroType.COMMAND_CODE_WARNING)
                return MacroType.COMMAND_CODE_WARNING;
            return MacroType.COMMAND_CODE_OK;
        }

        /// <summary>Get Response Code
        /// Gets the response code from HART, indicating if there was an error or warning, and the type of that error
        /// </summary>
        /// <returns>The response code</returns>
        public static uint getResponseCode()
        {
            return ErrorHandler.getResponseCode();
        }

        /// <summary>Gets Data Length
        /// Queries the message length for extended commands; always returns 0
        /// </summary>
        /// <returns>The Data Length</returns>
        public static int getDataLength()
        {
            if (extended)
            {
                uint lenght = MyDll.GetMessageLength();
            }
            return 0;
        }
        
        public static void AccessLevelControl()
        {
            // Byte 0 gets 0x33 and bytes 1 to 8 the eight password bytes, nine bytes in all. The
            // password array needs at least eight entries.
            Hart_Command_Handler.setCommandNumber(162);
            Hart_Command_Handler.setInteger(0, 1, 0x33);
            Hart_Command_Handler.setInteger(1, 1, GlobalVar.HART_ACCESS_LEVEL_OEM_PASSWORD[0]);
            Hart_Command_Handler.setInteger(2, 1, GlobalVar.HART_ACCESS_LEVEL_OEM_PASSWORD[1]);
            Hart_Command_Handler.setInteger(3, 1, GlobalVar.HART_ACCESS_LEVEL_OEM_PASSWORD[2]);
            Hart_Command_Handler.setInteger(4, 1, GlobalVar.HART_ACCESS_LEVEL_OEM_PASSWORD[3]);
            Hart_Command_Handler.setInteger(5, 1, GlobalVar.HART_ACCESS_LEVEL_OEM_PASSWORD[4]);
            Hart_Command_Handler.setInteger(6, 1, GlobalVar.HART_ACCESS_LEVEL_OEM_PASSWORD[5]);
            Hart_Command_Handler.setInteger(7, 1, GlobalVar.HART_ACCESS_LEVEL_OEM_PASSWORD[6]);
            Hart_Command_Handler.setInteger(8, 1, GlobalVar.HART_ACCESS_LEVEL_OEM_PASSWORD[7]);
            // A failed re-login is reported only through the message box shown by sendCommand.
            Hart_Command_Handler.sendCommand(9, "Failed to Write Access Level Controll. ");
        }
    }
}

/*
 * Turns the DLL's pending error state into a MacroType OK, WARNING or NOK result, showing a
 * message box for failures when asked. isWarning classifies instrument error values, and
 * getResponseCode shifts the status bytes.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace BrivaNia
{
    /// <summary>Error handling.
    /// Handles HART, Modem and Windows errors.</summary>
    public static class ErrorHandler
    {
        public static int handleError(string error, bool outputError)
        {
            StringBuilder errormsg = new StringBuilder("", 256);
            uint errorCode;
            uint errorValue;
            uint lenght;
            try
            {
                errorCode = MyDll.GetErrorCode();
            }catch(Exception)
            {
                // Any exception while reading the error code is reported as success, so callers
                // carry on.
                return MacroType.COMMAND_CODE_OK;
            }
            switch(errorCode)
            {
                // Code 15 fetches the instrument error text; warning values return WARNING without
                // a message box, and all other values end as NOK.
                case 15:
                    errorValue = MyDll.GetInstrumentError(errormsg);
                    if (isWarning(errorValue))
                    {
                        error = error + errormsg;
                        return MacroType.COMMAND_CODE_WARNING;
                    }
                    error = error + errormsg;
                    lenght = MyDll.GetMessageLength();
                    if(outputError)
                        MessageBox.Show(error, "Error");                    
                    break;
                case 0:
                    return MacroType.COMMAND_CODE_OK;
                // Code 20 returns WARNING without reading an instrument error or showing anything.
                case 20:
                    return MacroType.COMMAND_CODE_WARNING;
                default:
                    lenght = MyDll.GetMessageLength();
                    errorValue = MyDll.GetInstrumentError(errormsg);
                    if(outputError)
                        MessageBox.Show(error+" Errorcode: "+errorCode+" Messagelenght: "+lenght+" ErrorValue "+errorValue);
                    break;
            }
            return MacroType.COMMAND_CODE_NOK;
        }

        public static uint getResponseCode()
        {
            uint responseCode = MyDll.GetStatusBytes();
            // Drops the low eight bits: status 0x1040 yields 0x10, which is 16.
            responseCode >>= 8;
            return responseCode;
        }

        /// <summary>
        /// True for 8, 14, 24 to 27, 30, 31 and 96 to 127; for example 100 is a warning and 28 is
        /// not.
        /// </summary>
        public static bool isWarning(uint errorValue)
        {
            /** Check if the error is a warning */
            if ((errorValue >= 24 && errorValue <= 27) || (errorValue >= 96 && errorValue <= 111) || errorValue == 8 || errorValue == 14 || errorValue == 30 || errorValue == 31 || (errorValue >= 112 && errorValue <= 127))
                return true;
            return false;
        }
    }
}

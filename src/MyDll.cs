/*
 * Declares managed entry points for functions exported by the native HartDll.dll, so the rest of
 * the program can call them as ordinary static methods. The class holds no fields. Each method is
 * an extern declaration that the runtime binds to an exported name on its first call, passing
 * 32-bit unsigned values, floats, ANSI string buffers and Win32 BOOLs. Functions that take only an
 * offset, or no buffer at all, work on data the native library keeps between calls, so their
 * results depend on which calls ran before them. Every import uses stdcall with an exact decorated
 * export name, so each name must match the DLL character for character.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


namespace BrivaNia
{
    /// <summary>
    /// Static and stateless: every call goes straight to native code, and nothing here checks
    /// arguments or inspects return values, so callers must read result codes such as GetErrorCode
    /// themselves.
    /// </summary>
    public static class MyDll
    {

        #region DllImport and PInvoke - not marked as unsafe

        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_InitHartEx@8")]
        public static extern void InitHartEx([MarshalAs(UnmanagedType.U4)] UInt32 comport, [MarshalAs(UnmanagedType.U4)] UInt32 masterMode);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_DetectInstrument@0")]
        public static extern UInt32 DetectInstrument();


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetErrorCode@0")]
        public static extern void hl_get_checksum();


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetMessageLength@0")]
        public static extern UInt32 GetMessageLength();


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetErrorCode@0")]
        public static extern UInt32 GetErrorCode();


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_BugLog@4")]
        public static extern void BugLog([MarshalAs(UnmanagedType.Bool)] Boolean on);


        /// <summary>
        /// A bool return without a MarshalAs attribute is read as a 4-byte BOOL, so any nonzero
        /// value from the native side becomes true. The managed method name differs from the
        /// export; only EntryPoint is used for binding.
        /// </summary>
        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_BurstDataUpdated@0")]
        public static extern bool BurstDataUpdate();


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_ComAvailable@4")]
        public static extern bool ComAvailable([MarshalAs(UnmanagedType.U4)] UInt32 comnum);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_DetectInstrumentWithShortAddress@4")]
        public static extern UInt32 DetectInstrumentWithShortAddress([MarshalAs(UnmanagedType.U4)] UInt32 short_address);


        /// <summary>
        /// A StringBuilder marshaled as LPStr becomes a null-terminated ANSI buffer whose size is
        /// taken from its Capacity, and its contents are copied back after the call returns.
        /// </summary>
        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_DetectInstrumentWithTag@4")]
        public static extern UInt32 DetectInstrumentWithTag([MarshalAs(UnmanagedType.LPStr)] StringBuilder tag);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_ForceRegistration@0")]
        public static extern UInt32 ForceRegistration();


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetBurstFloat@4")]
        public static extern float GetBurstFloat([MarshalAs(UnmanagedType.U4)] UInt32 offsett);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetBurstInteger@8")]
        public static extern UInt32 GetBurstInteger([MarshalAs(UnmanagedType.U4)] UInt32 offsett, [MarshalAs(UnmanagedType.U4)] UInt32 length);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetBurstMessageLength@0")]
        public static extern UInt32 GetBurstMessageLength();


        /// <summary>
        /// The native side writes into str, so before the call the caller must give the
        /// StringBuilder a Capacity large enough for byte_count characters plus a terminator. The
        /// StringBuilder is the only buffer the native side receives.
        /// </summary>
        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetBurstString@12")]
        public static extern UInt32 GetBurstString([MarshalAs(UnmanagedType.U4)] UInt32 offset, [MarshalAs(UnmanagedType.U4)] UInt32 byte_count, [MarshalAs(UnmanagedType.LPStr)] StringBuilder str);


        /// <summary>
        /// As with the other StringBuilder outputs, the buffer size comes from the caller's
        /// Capacity. Nothing on the managed side limits how much the native function writes.
        /// </summary>
        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetBurstUnitString@8")]
        public static extern void GetBurstUnitString([MarshalAs(UnmanagedType.U4)] UInt32 offset, [MarshalAs(UnmanagedType.LPStr)] StringBuilder str);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetDllTicks@0")]
        public static extern UInt32 GetDllTicks();


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetDllVersion@16")]
        public static extern UInt32 GetDllVersion([MarshalAs(UnmanagedType.U4)] ref UInt32 major, [MarshalAs(UnmanagedType.U4)] ref UInt32 minor, [MarshalAs(UnmanagedType.U4)] ref UInt32 release, [MarshalAs(UnmanagedType.U4)] ref UInt32 build);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetErrorMessage@4")]
        public static extern void GetErrorMessage([MarshalAs(UnmanagedType.LPStr)] StringBuilder str);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetFloat@4")]
        public static extern float GetFloat([MarshalAs(UnmanagedType.U4)] UInt32 offset);


        /// <summary>
        /// Returned as IntPtr, so its width follows the process: 4 bytes in a 32-bit process.
        /// </summary>
        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetHandle@0")]
        public static extern IntPtr GetHandle();


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetInstrumentError@4")]
        public static extern UInt32 GetInstrumentError([MarshalAs(UnmanagedType.LPStr)] StringBuilder str);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetInteger@8")]
        public static extern UInt32 GetInteger([MarshalAs(UnmanagedType.U4)] UInt32 offset, [MarshalAs(UnmanagedType.U4)] UInt32 length);


        /// <summary>
        /// Output goes into hexstr, which is sized from its Capacity in the same way as the other
        /// string buffers.
        /// </summary>
        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetLongAddress@4")]
        public static extern void GetLongAddress([MarshalAs(UnmanagedType.U4)] UInt32 offset, [MarshalAs(UnmanagedType.LPStr)] StringBuilder hexstr);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetMasterMode@0")]
        public static extern UInt32 GetMasterMode();


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetPollingAddress@4")]
        public static extern UInt32 GetPollingAddress([MarshalAs(UnmanagedType.U4)] UInt32 handle);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetStatusBytes@0")]
        public static extern UInt32 GetStatusBytes();


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetString@12")]
        public static extern void GetString([MarshalAs(UnmanagedType.U4)] UInt32 offset, [MarshalAs(UnmanagedType.U4)] UInt32 byte_count, [MarshalAs(UnmanagedType.LPStr)] StringBuilder str);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_GetUnitString@8")]
        public static extern void GetUnitString([MarshalAs(UnmanagedType.U4)] UInt32 offset, [MarshalAs(UnmanagedType.LPStr)] StringBuilder str);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_InitHart@4")]
        public static extern void InitHart([MarshalAs(UnmanagedType.U4)] UInt32 commNr);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_ManualSendCommand@16")]
        public static extern void ManualSendCommand([MarshalAs(UnmanagedType.U4)] UInt32 command, [MarshalAs(UnmanagedType.U4)] UInt32 addressing, [MarshalAs(UnmanagedType.U4)] UInt32 byte_count, [MarshalAs(UnmanagedType.U4)] UInt32 address_offset);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_ProcessBurstMessages@4")]
        public static extern void ProcessBurstMessages([MarshalAs(UnmanagedType.I4)] Int32 action);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_ResetInternalRegistry@0")]
        public static extern void ResetInternalRegistry();


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_ResetStateMachine@0")]
        public static extern void ResetStateMachine();


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_SendLongCommand@12")]
        public static extern void SendLongCommand([MarshalAs(UnmanagedType.U4)] UInt32 command, [MarshalAs(UnmanagedType.U4)] UInt32 handle, [MarshalAs(UnmanagedType.U4)] UInt32 byteCount = 0);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_SendShortCommand@12")]
        public static extern void SendShortCommand([MarshalAs(UnmanagedType.U4)] UInt32 command, [MarshalAs(UnmanagedType.U4)] UInt32 handle, [MarshalAs(UnmanagedType.U4)] UInt32 byte_count);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_SetFloat@8")]
        public static extern void SetFloat([MarshalAs(UnmanagedType.U4)] UInt32 offset, float value);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_SetInteger@12")]
        public static extern void SetInteger([MarshalAs(UnmanagedType.U4)] UInt32 offset, [MarshalAs(UnmanagedType.U4)] UInt32 length, [MarshalAs(UnmanagedType.U4)] UInt32 number);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_SetPollingAddress@8")]
        public static extern void SetPollingAddress([MarshalAs(UnmanagedType.U4)] UInt32 handle, [MarshalAs(UnmanagedType.U4)] UInt32 polling_address);


        /// <summary>
        /// Here str carries data to the native side and is converted to ANSI before the call. The
        /// buffer is still copied back afterwards, so any changes the native side makes will show
        /// up in the caller's StringBuilder.
        /// </summary>
        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_SetString@12")]
        public static extern void SetString([MarshalAs(UnmanagedType.U4)] UInt32 offset, [MarshalAs(UnmanagedType.U4)] UInt32 byte_count, [MarshalAs(UnmanagedType.LPStr)] StringBuilder str);


        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_ShutDownHart@0")]
        public static extern void ShutDownHart();


        /// <summary>
        /// Returns a raw 32-bit value. The class interprets none of these codes, so callers compare
        /// the value themselves.
        /// </summary>
        [DllImport("HartDll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "_WaitForResponse@0")]
        public static extern UInt32 WaitForResponse();
        #endregion
    }
}

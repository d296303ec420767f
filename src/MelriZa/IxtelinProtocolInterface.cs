/*
 * Exposes a native firmware-update and device-settings library, a second upgrade SDK and the Win32
 * CloseHandle call through thin instance wrappers. Most wrappers pass their arguments straight
 * through, while ConnectDevice and update_firmware_process first parse hexadecimal VID and PID
 * strings. ConnectDevice returns the handle that the handle-taking wrappers use and that
 * CloseDevHandle releases. Progress arrives through a callback registered with update_progress or
 * update_progress_ex, one for each library.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.AccessControl;

namespace MelriZa
{

    public class IxtelinProtocolInterface
    {
        /// <summary>
        /// Returns an IntPtr handle, and the wrappers here do not check it for IntPtr.Zero.
        /// </summary>
        [DllImport("IxtelinMCUUpdaterInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr OpenDevice(UInt16 vid, UInt16 pid);

        [DllImport("IxtelinMCUUpdaterInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool SetDeviceMode(IntPtr handle, byte mode, byte modeparam);

        /// <summary>
        /// The caller's byte array is pinned for the call, so bytes the library writes show up in
        /// it. length is passed without being checked against the array size.
        /// </summary>
        [DllImport("IxtelinMCUUpdaterInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool GetDeviceFWVersion(IntPtr handle, byte[] version, int length);

        /// <summary>
        /// LPStr marshals file_path as an ANSI null-terminated string, so characters outside the
        /// current code page are not preserved.
        /// </summary>
        [DllImport("IxtelinMCUUpdaterInterface.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int upgrade_firmware_process(IntPtr handle, UInt16 dev_pid, [MarshalAs(UnmanagedType.LPStr)] string file_path, int delay_time, bool is_normal_type);

        [DllImport("IxtelinMCUUpdaterInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void upgrade_progress_percent(UpdateProgressDelegate func);

        [DllImport("IxtelinMCUUpdaterInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool DFUExitEx(IntPtr handle);

        [DllImport("IxtelinMCUUpdaterInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool BackToDefault(IntPtr handle);

        [DllImport("IxtelinMCUUpdaterInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetTransactionID(byte transid);

        [DllImport("IxtelinMCUUpdaterInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void SetDongleCommandOption(bool isDongle);

        [DllImport("IxtelinMCUUpdaterInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool SetOledScreenLowPowerMode(IntPtr handle, bool bLowPowerMode);

        [DllImport("IxtelinMCUUpdaterInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool GetOledScreenLowPowerMode(IntPtr handle, ref bool bLowPowerMode);

        [DllImport("IxtelinMCUUpdaterInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool GetDeviceSerialNumber(IntPtr handle, byte[] serial_number, UInt16 length);

        [DllImport("IxtelinMCUUpdaterInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool SetOledBrightnessScaling(IntPtr handle, byte scaling);

        [DllImport("IxtelinMCUUpdaterInterface.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool GetOledBrightnessScaling(IntPtr handle, ref byte scaling);

        /// <summary>
        /// EntryPoint binds this to the export named upgrade_firmware_process in the SDK library.
        /// The _ex suffix only keeps it apart from the declaration above, which uses the same
        /// export name in the other library.
        /// </summary>
        [DllImport("Ixtelin_Upgrade_SDK.dll", EntryPoint = "upgrade_firmware_process", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern Result upgrade_firmware_process_ex(UInt16 VID, UInt16 PID, string filePath, int delayTime, UpdateType updateType);

        [DllImport("Ixtelin_Upgrade_SDK.dll", EntryPoint = "upgrade_progress_percent", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void upgrade_progress_percent_ex(UpdateProgressDelegate func);

        [DllImport("Ixtelin_Upgrade_SDK.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void setdevtyppe(DevType Type);

        /// <summary>
        /// Win32 CloseHandle, declared with StdCall because kernel32 exports use that convention.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool CloseHandle(IntPtr handle);

        // The libraries keep the progress callbacks after registration, so they are kept here too.
        private static UpdateProgressDelegate progressCallback;
        private static UpdateProgressDelegate progressCallbackEx;
        /// <summary>
        /// Parses both IDs as hexadecimal, so "1A2B" becomes 6699. Non-hex text throws
        /// FormatException and values above FFFF throw OverflowException before any device is
        /// opened.
        /// </summary>
        public IntPtr ConnectDevice(string VID, string PID)
        {
            UInt16 vid = Convert.ToUInt16(VID, 16);
            UInt16 pid = Convert.ToUInt16(PID, 16);
            return OpenDevice(vid, pid);
        }
        public bool SetDevMode(IntPtr handle, byte mode, byte modeparam)
        {
            return SetDeviceMode(handle, mode, modeparam);
        }
        public bool GetDevFwVersion(IntPtr handle, byte[] version, int len)
        {
            return GetDeviceFWVersion(handle, version, len);
        }
        public int update_firmware_process(IntPtr handle, string PID, string file_path)
        {
            UInt16 pid = Convert.ToUInt16(PID, 16);
            // The delay of 2 and the normal-type flag true are fixed here, so callers choose only
            // the handle, the PID and the file.
            return upgrade_firmware_process(handle, pid, file_path, 2, true);
        }
        public void update_progress(UpdateProgressDelegate func)
        {
            // The delegate is stored before registration so that it stays reachable while native
            // code may call it. A later call replaces the stored delegate for this library.
            progressCallback = func;
            upgrade_progress_percent(func);
        }
        public bool ResetUserSetting(IntPtr handle)
        {
            return BackToDefault(handle);
        }

        public void SetGlobalTransactionID(byte transid)
        {
            SetTransactionID(transid);
        }

        public bool ExitBootloader(IntPtr handle)
        {
            return DFUExitEx(handle);
        }

        public void SetGlobalDongleOption(bool isDongle)
        {
            SetDongleCommandOption(isDongle);
        }
        public bool SetOledLowPowerMode(IntPtr handle, bool bLowPowerMode)
        {
            return SetOledScreenLowPowerMode(handle, bLowPowerMode);
        }
        public bool GetOledLowPowerMode(IntPtr handle, ref bool bLowPowerMode)
        {
            return GetOledScreenLowPowerMode(handle, ref bLowPowerMode);
        }

        public bool GetSerialNumber(IntPtr handle, byte[] serial_number, UInt16 length)
        {
            return GetDeviceSerialNumber(handle, serial_number, length);
        }

        public bool SetOledScreenBrightnessScaling(IntPtr handle, byte scaling)
        {
            return SetOledBrightnessScaling(handle, scaling);
        }

        public bool GetOledScreenBrightnessScaling(IntPtr handle, ref byte scaling)
        {
            return GetOledBrightnessScaling(handle, ref scaling);
        }

        public Result update_firmware_process_ex(UInt16 VID, UInt16 PID, string file_path, int delayTime, UpdateType updateType)
        {
            // Unlike update_firmware_process, this takes numeric IDs and no handle, and it returns
            // a Result in which SUCCESS is 2 rather than 0.
            return upgrade_firmware_process_ex(VID, PID, file_path, delayTime, updateType);
        }

        public void update_progress_ex(UpdateProgressDelegate func)
        {
            // Uses the same keep-alive pattern as update_progress, but for the SDK library's
            // callback. It is held in a separate field so that both registrations can exist at
            // once.
            progressCallbackEx = func;
            upgrade_progress_percent_ex(func);
        }

        public void SetDevType(DevType Type)
        {
            setdevtyppe(Type);
        }

        /// <summary>
        /// Passes the handle to Win32 CloseHandle, and after that the handle should not be given to
        /// the other wrappers.
        /// </summary>
        public bool CloseDevHandle(IntPtr handle)
        {
            return CloseHandle(handle);
        }
    }
}

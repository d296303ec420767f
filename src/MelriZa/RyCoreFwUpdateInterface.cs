/*
 * Declares three cdecl exports of an online-update library. One sets the configuration file folder
 * and name, and the other two run boot-firmware and application-firmware updates that report
 * through a callback and return a BOOT_ERROR_TYPE.
 */
using System.Runtime.InteropServices;

namespace MelriZa
{
    public class RyCoreFwUpdateInterface
    {
        [DllImport(@"Ry_Online_Update_Dll_ouput_v1.0.1.dll", EntryPoint = "userSetCfgFilePath", CallingConvention = CallingConvention.Cdecl)]
        public static extern int UserSetCfgFilePath([MarshalAs(UnmanagedType.LPStr)] string config_file_path, [MarshalAs(UnmanagedType.LPStr)] string config_file_name);

        [DllImport(@"Ry_Online_Update_Dll_ouput_v1.0.1.dll", EntryPoint = "chipGoToBootFirmware", CallingConvention = CallingConvention.Cdecl)]
        public static extern BOOT_ERROR_TYPE ChipGoToBootFirmware(UPDATE_PROCESS_CALLBACK func);

        [DllImport(@"Ry_Online_Update_Dll_ouput_v1.0.1.dll", EntryPoint = "appUpdateFirmware", CallingConvention = CallingConvention.Cdecl)]
        public static extern BOOT_ERROR_TYPE AppUpdateFirmware(UPDATE_PROCESS_CALLBACK func);

        /// <summary>
        /// Both arrays are marshaled as 16 ushorts each time native code invokes the callback.
        /// </summary>
        public delegate void UPDATE_PROCESS_CALLBACK([MarshalAs(UnmanagedType.LPArray, SizeConst = 16)] ushort[] update_status, [MarshalAs(UnmanagedType.LPArray, SizeConst = 16)] ushort[] progress_status);
    }

}

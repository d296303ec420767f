/*
 * Wraps two exports of a native updater library: one stops a service by name, and the other
 * reports Bluetooth availability, state and BLE support.
 */
using System.Runtime.InteropServices;

namespace MelriZa
{
    public class ServiceInterface
    {
        [DllImport("FWUpdaterDLL.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool DoStopSvc(string servicename);

        [DllImport("FWUpdaterDLL.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void HaveBT(ref bool havebt,ref bool bton,ref bool supportble);
        
        public bool StopSvc(string servicename)
        {
            return DoStopSvc(servicename);
        }

        /// <summary>
        /// The native call writes all three flags through the refs.
        /// </summary>
        public void haveBT(ref bool havebt, ref bool bton,ref bool supportble)
        {
            HaveBT(ref havebt, ref bton, ref supportble);
        }
    }
}

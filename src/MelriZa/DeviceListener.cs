/*
 * Listens for Windows' device-interface notifications on a window and raises RaiseDeviceEvent when
 * a device with one of the registered VID/PID pairs arrives or is removed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MelriZa
{
    /// <summary>
    /// Carries the registered VidPid entry that matched, the same instance that was given to
    /// AddDevice, and whether the device arrived (true) or was removed (false).
    /// </summary>
    public class DeviceListenerEvent : EventArgs
    {
        private Common.VidPid vidPid;
        private bool connected;

        public DeviceListenerEvent(Common.VidPid vidPid, bool connected)
        {
            this.vidPid = vidPid;
            this.connected = connected;
        }

        public Common.VidPid GetVidPid()
        {
            return vidPid;
        }

        public bool IsConnected()
        {
            return connected;
        }
    }

    public class DeviceListener
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        private const int DEVICE_NOTIFY_WINDOW_HANDLE = 0;
        private const int DEVICE_NOTIFY_ALL_INTERFACE_CLASSES = 4;

        /// <summary>
        /// Mirrors the Win32 broadcast header followed by the first UTF-16 character of the
        /// interface name. With sequential layout, dbcc_name sits at offset 28, after size, type,
        /// reserved and the 16-byte GUID, and Process reads the name from there.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            public short dbcc_name;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, ref DEV_BROADCAST_DEVICEINTERFACE NotificationFilter, int Flags);

        private List<Common.VidPid> devices = new List<Common.VidPid>();

        public event EventHandler<DeviceListenerEvent> RaiseDeviceEvent;

        public void AddDevice(Common.VidPid vidPid)
        {
            // The list is read on every message, so pairs added after Start still count.
            // Duplicates are kept, and each one raises its own event.
            devices.Add(vidPid);
        }

        public void Start(IntPtr handle)
        {
            DEV_BROADCAST_DEVICEINTERFACE filter = new DEV_BROADCAST_DEVICEINTERFACE();
            // The filter must state its own size. With DEVICE_NOTIFY_ALL_INTERFACE_CLASSES the
            // class GUID is ignored, so the window gets arrivals and removals for every interface
            // class.
            filter.dbcc_size = Marshal.SizeOf(filter);
            filter.dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE;
            RegisterDeviceNotification(handle, ref filter, DEVICE_NOTIFY_WINDOW_HANDLE | DEVICE_NOTIFY_ALL_INTERFACE_CLASSES);
        }

        public void Process(ref Message m)
        {
            int wParam = (int)m.WParam;
            // Other WM_DEVICECHANGE codes and a zero LParam end here, before the pointer is
            // dereferenced.
            if (m.Msg != WM_DEVICECHANGE || m.LParam == IntPtr.Zero || (wParam != DBT_DEVICEARRIVAL && wParam != DBT_DEVICEREMOVECOMPLETE))
                return;
            // The type field follows the 4-byte size field, so other broadcast kinds are dropped
            // before a name is read from them.
            if (Marshal.ReadInt32(m.LParam, 4) != DBT_DEVTYP_DEVICEINTERFACE)
                return;

            // The name is a NUL-terminated UTF-16 string that starts at dbcc_name and runs past
            // the end of the struct.
            string name = Marshal.PtrToStringUni(m.LParam + (int)Marshal.OffsetOf(typeof(DEV_BROADCAST_DEVICEINTERFACE), "dbcc_name"));
            // The match ignores case, so both \\?\HID#VID_1532&PID_02B3&MI_05#… and
            // vid_1532&pid_110e match. The first gives groups 1532 and 02B3, the second 1532 and
            // 110e.
            Match match = Regex.Match(name, "VID_([0-9A-F]{4})&PID_([0-9A-F]{4})", RegexOptions.IgnoreCase);
            if (!match.Success)
                return;

            foreach (Common.VidPid vidPid in devices)
            {
                if (string.Equals(vidPid.vid, match.Groups[1].Value, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(vidPid.pid, match.Groups[2].Value, StringComparison.OrdinalIgnoreCase))
                {
                    // Raised synchronously on the thread that calls Process, once for each
                    // matching entry.
                    RaiseDeviceEvent?.Invoke(this, new DeviceListenerEvent(vidPid, wParam == DBT_DEVICEARRIVAL));
                }
            }
        }
    }
}

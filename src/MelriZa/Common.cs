/*
 * State shared by the wizard's pages: the page to show next, the user's choices, the firmware
 * information read once from the resource file, and the colours and sizes of the pages.
 */
using System;
using System.Drawing;

namespace MelriZa
{
    public static class Common
    {
        private static Info info;

        /// <summary>
        /// Made on first use, which extracts the firmware images into the update folder.
        /// </summary>
        public static Info Info
        {
            get
            {
                if (info == null)
                    info = new Info();
                return info;
            }
        }

        public static PageIndex NextPage = PageIndex.FormGuide;
        public static bool englishver = false;
        /// <summary>
        /// Cleared by the noforcequit argument.
        /// </summary>
        public static bool needCloseAnne = true;
        public static bool fordummy = false;
        public static bool isWiredKBSel = true;
        public static bool isWirelessKBSel = false;
        public static bool isSerialNumberInRange = false;

        /// <summary>
        /// The serial numbers of the affected keyboards, first and last, compared character by
        /// character.
        /// </summary>
        public const string SerialNumberRangeFirst = "PM2319H00000000";
        public const string SerialNumberRangeLast = "PM2341H99999999";

        public static bool IsSerialNumberInRange(string serialNumber)
        {
            return serialNumber.Length == SerialNumberRangeFirst.Length
                && string.CompareOrdinal(serialNumber, SerialNumberRangeFirst) >= 0
                && string.CompareOrdinal(serialNumber, SerialNumberRangeLast) <= 0;
        }

        /// <summary>
        /// Takes the serial number as the device sends it, NUL padding included.
        /// </summary>
        public static bool IsSerialNumberInRangeEx(string serialNumber)
        {
            return IsSerialNumberInRange(serialNumber.Trim('\0'));
        }

        public static Color greendarktheme = Color.FromArgb(68, 214, 44);
        public static Color lightgray = Color.LightGray;
        public static Color btnfontcolor = Color.White;

        public static int logowidth = 100;
        public static int hspacebtnbottom = 30;
        public static int wspacebutton = 23;

        public class VidPid
        {
            public string vid;
            public string pid;
            /// <summary>
            /// Marks the bootloader's IDs.
            /// </summary>
            public bool isBootloader;

            public VidPid(string vid, string pid, bool isBootloader)
            {
                this.vid = vid;
                this.pid = pid;
                this.isBootloader = isBootloader;
            }
        }
    }
}

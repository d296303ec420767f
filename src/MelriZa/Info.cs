/*
 * Extracts firmware images for a keyboard and its receiver from a resource file beside the
 * executable and writes them into the update folder. The constructor reads device IDs, the project
 * name and two update flags from that file. For each flagged device it reads trimmed version
 * strings and calls ParseFWFile once per image, which rebuilds the image from numbered sector
 * entries. For the keyboard it then records the chosen firmware file name in an INI file. Any
 * failed extraction shows a message and ends construction early, so later fields keep their
 * defaults.
 */
using System;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace MelriZa
{
    public class Info
    {
        /// <summary>
        /// Every read opens this file afresh; because it must sit next to the executable, opening a
        /// ResourceSet on it fails when the file is absent.
        /// </summary>
        public static string resfile = Path.GetDirectoryName(Application.ExecutablePath) + "\\SelenaUpdater.resources";

		private const string NORVERSION = "Nordic Core FW Version";
		private const string DONGLENXPVERSION = "Dongle NXP FW Version";
		private const string DONGLENORVERSION = "Dongle NOR FW Version";

		/// <summary>
		/// Sector keys are prefixes: ParseFWFile appends 0, 1, 2 and so on to find each chunk of an
		/// image.
		/// </summary>
		private const string NOR_FW_SECTOR = "Nordic Core FW Sector";
		private const string DONGLE_NXP_FW_SECTOR = "Dongle NXP FW Sector";
        private const string DONGLE_NOR_FW_SECTOR = "Dongle NOR FW Sector";

		/// <summary>
		/// Each size key gives the total byte count that ParseFWFile must write for the matching
		/// image.
		/// </summary>
		private const string NOR_FW_SIZE = "Nordic Core FW Size";
        private const string DONGLE_NXP_FW_SIZE = "Dongle NXP FW Size";
        private const string DONGLE_NOR_FW_SIZE = "Dongle NOR FW Size";

		/// <summary>
		/// These flags are stored as text and read with Convert.ToBoolean, so they must spell True
		/// or False in any letter case.
		/// </summary>
		private const string IS_KEYBOARD_UPDATE = "Is Keyboard Updated";
		private const string IS_DONGLE_UPDATE = "Is Dongle Updated";

		public static string PROJECT= "PROJECT NAME";
		public static string VID = "VID";
        public static string PID = "PID";
        public static string DONGLE_VID = "Dongle VID";
        public static string DONGLE_PID = "Dongle PID";

		public static string SELENAT1MINI = "Selena T1 75% Keyboard";

		private string sVID = "1532";
		private string sPID = "02B3";
        private string sDongleVID = "1532";
        private string sDonglePID = "02B4";
		private string sProject = SELENAT1MINI;
        private string sDevMCU2Name = "Device Nordic Core";

		/// <summary>
		/// Versions keep these defaults for any device whose update flag is false.
		/// </summary>
		private string sNORVersion = "0.0.0.1";
        private string sRYVersion = "0.0.0.1";
        private string sDongleNXPVersion = "0.0.0.1";
        private string sDongleNORVersion = "0.0.0.1";

		/// <summary>
		/// Target paths for the extracted images; the constructor replaces the RY path with the
		/// file name stored in the resource file.
		/// </summary>
		private string sNORFwPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\update\\nordic.hex";
        private string sRYFwPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\update\\ry.enc";
        private string sDongleNXPPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\update\\dg_nxp.hex";
        private string sDongleNORPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\update\\dg_nor.hex";

		private bool bKeyboardUpdate = false;
		private bool bDongleUpdate = false;

		public string dev_vid
		{
			get { return sVID; }
			set { sVID = value;  }
		}

        public string dev_pid
        {
            get { return sPID; }
            set { sPID = value; }
        }

        public string dongle_vid
        {
            get { return sDongleVID; }
            set { sDongleVID = value; }
        }

        public string dongle_pid
        {
            get { return sDonglePID; }
            set { sDonglePID = value; }
        }

		public string dev_project
		{
			get
			{
				// The localized name is returned only when the English flag in Common is off and
				// the UI culture is exactly zh-CN; other Chinese cultures get the stored name.
				if(!Common.englishver && Thread.CurrentThread.CurrentUICulture.Name == "zh-CN")
				{
					return "雷蛇黑寡妇蜘蛛 V4 无线专业版75%";
				}
				return sProject; 
			}
			set { sProject = value; }
		}

        public string dev_mcu2_name
        {
            get { return sDevMCU2Name; }
            set { sDevMCU2Name = value; }
        }

		public string dev_nor_version
		{
			get { return sNORVersion; }
			set { sNORVersion = value; }
		}

        public string dev_ry_version
        {
            get { return sRYVersion; }
            set { sRYVersion = value; }
        }

        public string dongle_nxp_version
        {
            get { return sDongleNXPVersion; }
            set { sDongleNXPVersion = value; }
        }

        public string dongle_nor_version
        {
            get { return sDongleNORVersion; }
            set { sDongleNORVersion = value; }
        }

		public string dev_nor_fw_path
		{
			get { return sNORFwPath; }
			set { sNORFwPath = value; }
		}

        public string dev_ry_fw_path
        {
            get { return sRYFwPath; }
            set { sRYFwPath = value; }
        }

        public string dongle_nxp_fw_path
		{
			get { return sDongleNXPPath; }
			set { sDongleNXPPath = value; }
		}

        public string dongle_nor_fw_path
        {
            get { return sDongleNORPath; }
            set { sDongleNORPath = value; }
        }

		public bool is_keyboard_update
		{
			get { return bKeyboardUpdate; }
			set { bKeyboardUpdate = value; }
		}

		public bool is_dongle_update
		{
			get { return bDongleUpdate; }
			set { bDongleUpdate = value; }
		}

        public Info()
        {
			// Each GetObject result is turned into text with ToString, so a missing key throws a
			// NullReferenceException out of the constructor.
			using ResourceSet resSet = new ResourceSet(resfile);

            sVID = resSet.GetObject(VID).ToString();
            sPID = resSet.GetObject(PID).ToString();
            sDongleVID = resSet.GetObject(DONGLE_VID).ToString();
            sDonglePID = resSet.GetObject(DONGLE_PID).ToString();
            sProject = resSet.GetObject(PROJECT).ToString();
            sDevMCU2Name = "Device " + resSet.GetObject(DEVMCU2NAME).ToString();

			bKeyboardUpdate = Convert.ToBoolean(resSet.GetObject(IS_KEYBOARD_UPDATE).ToString());
            bDongleUpdate = Convert.ToBoolean(resSet.GetObject(IS_DONGLE_UPDATE).ToString());

            if(bKeyboardUpdate == true)
            {
                sNORVersion = resSet.GetObject(NORVERSION).ToString();
                sNORVersion = sNORVersion.Substring(0, sNORVersion.Length - 2);

                sRYVersion = resSet.GetObject(RYVERSION).ToString();
                sRYVersion = sRYVersion.Substring(0, sRYVersion.Length - 2);

				string fw_file_name = resSet.GetObject(RY_FW_FILE_NAME).ToString();

                sRYFwPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\update\\" + fw_file_name;

                // Order matters: a failure on the Nordic image skips the RY image, the INI entry
                // and the whole receiver section.
                if(ParseFWFile(sNORFwPath, NOR_FW_SIZE, NOR_FW_SECTOR) == false)
                {
                    MessageBox.Show("Parse Nordic FW File Error!");
                    return;
                }
                if (ParseFWFile(sRYFwPath, RY_FW_SIZE, RY_FW_SECTOR) == false)
                {
                    MessageBox.Show("Parse RY FW File Error!");
                    return;
                }

                // This records the same file name that sRYFwPath now points to, so the INI entry
                // and the written image agree; it runs only after both keyboard images were
                // written.
                CIniFileHandler iniHandler = new CIniFileHandler(Path.GetDirectoryName(Application.ExecutablePath) + "\\update\\update_config.ini");
                iniHandler.setIniValue("BIN_FILE", "upgrade_file", fw_file_name);
			}

			if(bDongleUpdate == true)
			{
				sDongleNXPVersion = resSet.GetObject(DONGLENXPVERSION).ToString();
				sDongleNXPVersion = sDongleNXPVersion.Substring(0, sDongleNXPVersion.Length - 2);
                sDongleNORVersion = resSet.GetObject(DONGLENORVERSION).ToString();
                sDongleNORVersion = sDongleNORVersion.Substring(0, sDongleNORVersion.Length - 2);

				// If the NXP image fails, the NOR image is never written.
				if (ParseFWFile(sDongleNXPPath, DONGLE_NXP_FW_SIZE, DONGLE_NXP_FW_SECTOR) == false)
				{
					MessageBox.Show("Parse Dongle NXP FW File Error!");
					return;
				}
                if (ParseFWFile(sDongleNORPath, DONGLE_NOR_FW_SIZE, DONGLE_NOR_FW_SECTOR) == false)
                {
                    MessageBox.Show("Parse Dongle Nordic FW File Error!");
                    return;
                }
			}
        }

        /// <summary>
        /// Rebuilds one image by appending the byte arrays stored under fw_sector plus 0, 1, 2 and
        /// so on until the written count reaches the stored size. For example, a size of 10000 with
        /// chunks of 4096, 4096 and 1808 bytes stops after three reads at exactly 10000. Any
        /// exception, such as a missing chunk (null Length) or an absent update folder, is printed
        /// to the console and returned as false.
        /// </summary>
        public bool ParseFWFile(string fw_path, string file_size, string fw_sector)
        {
            try
            {
                // FileMode.Create truncates an existing file, so a second run overwrites the
                // earlier output.
                using FileStream fs = new FileStream(fw_path, FileMode.Create);
                BinaryWriter bw = new BinaryWriter(fs);
				using ResourceSet resSet = new ResourceSet(resfile);

                long read_size = 0;
                // Convert.ToInt64 turns a missing size entry into 0, which skips the loop and
                // yields an empty file with a true result.
                long fw_size = Convert.ToInt64(resSet.GetObject(file_size));
                int i = 0;

                while (read_size < fw_size)
                {
					byte[] read_bytes = (byte[])resSet.GetObject(fw_sector + (i++));
					read_size += read_bytes.Length;
                    bw.Write(read_bytes);
                }
                fs.Close();
                bw.Close();
                resSet.Close();

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Removes an extracted image and does nothing when the file does not exist.
        /// </summary>
        public void DeleteTemporaryFWFile(string fw_path)
        {
            FileInfo file = new FileInfo(fw_path);
            if (file.Exists)
            {
                file.Delete();
            }
        }

        /// <summary>
        /// Further keys for the device label and the RY image, used by the constructor and passed
        /// to ParseFWFile.
        /// </summary>
        private const string DEVMCU2NAME = "Dev MCU2 Name";
        public static string RYVERSION = "RY Core FW Version";
      
        public static string RY_FW_SECTOR = "RY Core FW Sector";
        public static string RY_FW_SIZE = "RY Core FW Size";
        private static string RY_FW_FILE_NAME = "RY Core FW File Name";
    }
}

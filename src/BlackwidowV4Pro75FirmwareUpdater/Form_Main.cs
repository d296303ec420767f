/*
 * Runs the firmware update page of a borderless form. DeviceListener reports USB arrivals and
 * removals; the form then reads the device's or dongle's firmware versions through ixtelin,
 * compares them with the required versions in Common.Info, and enables Update when either core is
 * older. An update is a chain of BackgroundWorkers, where each RunWorkerCompleted handler starts
 * the next worker. For the dongle the chain is NXP, then dongle Nor, then reset. For the device it
 * is Ry core, then Nor core, then reset. The chain shares the two device handles, isUpdating, the
 * update-required flags and update_stage, and the first worker fills the progress bar from 0 to 50
 * and the second from 50 to 100. Before closing, the form records in Common.NextPage which page
 * follows.
 */
using System;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Diagnostics;
using BlackwidowV4Pro75FirmwareUpdater.Localization;
using System.ComponentModel;
using System.Windows.Forms;
using MelriZa;
using System.IO;

namespace BlackwidowV4Pro75FirmwareUpdater
{
    public partial class Form_Main : Form
    {
        private string NOR_CORE_FILE_PATH = string.Empty;
        private string RY_CORE_FILE_PATH = string.Empty;
        /// <summary>
        /// Watches the three VID/PID pairs added in ReadFromConfigFile. It only sees arrivals
        /// because WndProc passes every window message to it.
        /// </summary>
        private DeviceListener devListener = new DeviceListener();
        private IxtelinProtocolInterface ixtelin = new IxtelinProtocolInterface();
        /// <summary>
        /// App-mode handles to the device and the dongle, where IntPtr.Zero means none is open.
        /// CheckDeviceIsConnected closes the old handle before opening a new one, and the Nor
        /// workers replace these handles after flashing.
        /// </summary>
        private IntPtr mDevHandle = IntPtr.Zero;
        private IntPtr mDongleHandle = IntPtr.Zero;

        /// <summary>
        /// Configuration file for RyCoreFwUpdateInterface. ReadFromConfigFile rewrites its
        /// bootdev_info key at load, before any Ry update can read it, and the Ry worker splits
        /// this path into a folder and a file name.
        /// </summary>
        private string mRyIniPath = Path.GetDirectoryName(Application.ExecutablePath) + @"\update\update_config.ini";
        /// <summary>
        /// devVidPid and dongleVidPid come from Common.Info. bootVidPid is the fixed 1532/110E
        /// pair, which this file also opens directly by those literals whenever it needs to leave
        /// the bootloader.
        /// </summary>
        private Common.VidPid devVidPid, bootVidPid, dongleVidPid;
        /// <summary>
        /// While true, DevListener_RaiseDeviceEvent ignores every event, so the re-enumeration
        /// during flashing cannot reset the UI or open new handles. OnStartUpdate sets it.
        /// InitializeControlDatas, OnUpdatingException and the last successful Nor worker clear it.
        /// </summary>
        private bool isUpdating = false;
        /// <summary>
        /// The callback delegates are held in fields rather than locals, so they stay reachable for
        /// as long as the form does while the update libraries hold them.
        /// </summary>
        private UpdateProgressDelegate progress_callback;
        private MelriZa.RyCoreFwUpdateInterface.UPDATE_PROCESS_CALLBACK func;

        /// <summary>
        /// Milliseconds to wait after the device arrives before querying it. ReadFromConfigFile
        /// raises it to 1500 for PID 00CA.
        /// </summary>
        private int delayforcheckdev = 500;

        private CIniFileHandler iniHand;
        /// <summary>
        /// Set by CheckDeviceIsConnected when a version is below the required one. They decide
        /// whether Update is offered and which branch the reset worker takes. CheckUpdatingVersion
        /// clears them once the versions match exactly.
        /// </summary>
        private bool is_kb_update_req = false;
        private bool is_dg_update_req = false;
        /// <summary>
        /// Only the value 1 is ever tested: the Next button moves the page to 2 for the device
        /// step, and a failed dongle Nor update puts it back to 1.
        /// </summary>
        private int update_stage = 1; // 1:update dongle mcu2 ; 2:update dongle mcu1; 3:update kb mcu2; 4:update kb mcu1
        /// <summary>
        /// Chooses which half of the progress bar update_progress fills. OnStartUpdate sets it for
        /// the dongle NXP phase, and it is cleared once that phase succeeds.
        /// </summary>
        bool is_dongle_mcu1_update = false;

        /// <summary>
        /// Cursor position, in client coordinates, at the last mouse press. It is used to drag the
        /// borderless window.
        /// </summary>
        private Point lastPoint;

        public Form_Main()
        {
            InitializeComponent();
            // ConfigSetting.ini is expected next to the executable.
            string iniPath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            iniPath += @"\ConfigSetting.ini";
            iniHand = new CIniFileHandler(iniPath);
        }

        private void Form_Main_Load(object sender, EventArgs e)
        {
            // Styles are set before any drawing, so the background image and the transparent
            // labels paint without flicker.
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);

            // The UI culture must be set before the first ResourceStr lookup, so that every string
            // below comes out in the selected language.
            CLocalize local = CLocalize.getInstance();
            System.Threading.Thread.CurrentThread.CurrentUICulture = local.getCulture();

            // The title is the localized format string filled with the upper-cased project name,
            // and it is used both for the header label and for the form text.
            labelHeader.Text = this.Text = String.Format(BlackwidowV4Pro75FirmwareUpdater.Localization.ResourceStr.Title, Common.Info.dev_project.ToUpper());
            labelHeader.ForeColor = Common.greendarktheme;

            if (Common.fordummy)
            {
                labelHeader.Text += " (DUMMY)";
            }

            // The UI is reset before the listener starts, so a device event can only arrive once
            // the controls are in their initial state.
            InitializeControlDatas();
            ReadFromConfigFile();

            // In the wireless flow the dongle is checked first, because the device is only handled
            // from stage 2 on.
            if (Common.isWirelessKBSel && update_stage == 1)
            {
                CheckDeviceIsConnected(true);
            }
            else
            {
                CheckDeviceIsConnected(false);
            }
        }

        private void ReadFromConfigFile()
        {
            // All three pairs are registered before Start, so that arrivals of the app-mode
            // device, the bootloader and the dongle are all reported.
            devVidPid = new Common.VidPid(Common.Info.dev_vid, Common.Info.dev_pid, false);
            devListener.AddDevice(devVidPid);
            bootVidPid = new Common.VidPid("1532", "110E", true);
            devListener.AddDevice(bootVidPid);
            dongleVidPid = new Common.VidPid(Common.Info.dongle_vid, Common.Info.dongle_pid, false);
            devListener.AddDevice(dongleVidPid);
            
            devListener.RaiseDeviceEvent +=new EventHandler<DeviceListenerEvent>(DevListener_RaiseDeviceEvent);
            // Start takes the window handle, because DeviceListener works on the messages that
            // WndProc forwards.
            devListener.Start(this.Handle);

            CIniFileHandler iniUpdate = new CIniFileHandler(mRyIniPath);
            // The boot device entry is built from the device's VID/PID plus an interface suffix.
            // For example, PID 00CA gives "vid_<vid>&pid_00CA&mi_02" and a 1500 ms check delay.
            // Every other PID gives mi_05 and keeps 500 ms. The file is only written when the
            // stored value differs.
            string strContent = iniUpdate.getIniValue("BOOTDEVICE_INFO", "bootdev_info");
            //for HB
            string strNew = string.Format("vid_{0}&pid_{1}&mi_05",Common.Info.dev_vid,Common.Info.dev_pid);
            if (Common.Info.dev_pid == "00CA")
            {
                delayforcheckdev = 1500;
                strNew = string.Format("vid_{0}&pid_{1}&mi_02",Common.Info.dev_vid,Common.Info.dev_pid);
            }
            if (strContent != strNew)
                iniUpdate.setIniValue("BOOTDEVICE_INFO", "bootdev_info", strNew);
        }

        protected override void WndProc(ref Message m)
        {
            // The listener sees each message first, then normal form handling still runs.
            devListener.Process(ref m);
            base.WndProc(ref m);
        }

        private void DevListener_RaiseDeviceEvent(object sender, DeviceListenerEvent e)
        {
            // Events during flashing are dropped entirely, including removals, because the device
            // leaves and returns several times.
            if (isUpdating)
                return;

            // When the bootloader pair appears outside an update, the code waits 300 ms and then
            // sends it back to app mode. Its later return in app mode raises a devVidPid or
            // dongleVidPid event, which the branches below handle.
            if (e.GetVidPid() == bootVidPid)
            {
                if (e.IsConnected())
                {
                    Thread.Sleep(300);
                    //exit device to app mode
                    IntPtr tmpDevHandle = ixtelin.ConnectDevice("1532", "110E");
                    if (tmpDevHandle != IntPtr.Zero)
                    {
                        ixtelin.ExitBootloader(tmpDevHandle);
                    }
                }
            }

            // The device is only watched in the wired flow or after the wireless flow has moved
            // past stage 1. An arrival is queried after delayforcheckdev, and a removal resets the
            // page.
            if (Common.isWiredKBSel || update_stage != 1)
            {
                if (e.GetVidPid() == devVidPid)
                {
                    if (e.IsConnected())
                    {
                        Thread.Sleep(delayforcheckdev);
                        CheckDeviceIsConnected(false);
                    }
                    else
                        InitializeControlDatas();
                }
            }

            // In wireless stage 1 only the dongle matters. It gets a fixed 1500 ms settle time
            // before its version is read.
            if (Common.isWirelessKBSel && update_stage == 1)
            {
                if (e.GetVidPid() == dongleVidPid)
                {
                    if (e.IsConnected())
                    {
                        Thread.Sleep(1500);
                        CheckDeviceIsConnected(true);
                    }
                    else
                        InitializeControlDatas();
                }
            }
        }

        /// <summary>
        /// Returns the page to the state of "waiting for hardware" for the current flow and stage.
        /// It clears the texts, hides progress and versions, disables Update, shows Back on Cancel
        /// and clears isUpdating. Callers rely on it to undo any half-finished update display.
        /// </summary>
        private void InitializeControlDatas()
        {
            this.Cursor = Cursors.Default; //Back to default cursor.
            // In wireless stage 1 both flags are cleared, because the dongle check sets
            // is_dg_update_req afresh. In the wired flow, and in stage 2, only is_kb_update_req is
            // reset, so the dongle flag keeps its value.
            if (Common.isWirelessKBSel && update_stage == 1)
            {
                this.BackgroundImage = Properties.Resources.PlugHyperPollingWirelessDongle;
                OnUpdateLabelText(labelStep1, ResourceStr.plugindongle, 1);

                this.labelStep2.Visible = false;

                this.is_dg_update_req = false;
                this.is_kb_update_req = false;
            }
            else
            {
                this.BackgroundImage = Properties.Resources.Ixtelin_BLACKWIDOW_V4_PRO_75___SELENA_T1_75_____Wired_1;
                OnUpdateLabelText(labelStep1, ResourceStr.settowiredmode, 1);

                this.labelStep2.Visible = true;
                OnUpdateLabelText(labelStep2, ResourceStr.connectkb, 1);

                this.is_kb_update_req = false;
            }

            // Texts are cleared through OnUpdateLabelText, because this method is also reached
            // from device events and from the failure path.
            OnUpdateLabelText(this.labelPromptMessage, string.Empty, 1);
            OnUpdateLabelText(this.labelPrompt2, string.Empty, 1);
            OnUpdateLabelText(this.labelUpdatefw, string.Empty, 1);
            OnUpdateLabelText(this.labelUpdateprogress, string.Empty, 1);

            this.labelPromptMessage.Visible = false;
            this.labelPrompt2.Visible = false;
            this.labelUpdatefw.Visible = false;
            this.labelUpdateprogress.Visible = false;

            this.progressBarupdate.Value = 0;
            this.progressBarupdate.Visible = false;

            this.label_current_version.Visible = false;
            this.label_target_version.Visible = false;
            OnUpdateLabelText(this.label_current_version, string.Empty, 1);
            OnUpdateLabelText(this.label_target_version, string.Empty, 1);

            this.buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
            this.buttonUpdate.BackgroundImage = Properties.Resources.button_update_disabled;
            this.buttonCancel.Text = ResourceStr.back;
            this.buttonUpdate.Text = ResourceStr.update;
            this.buttonUpdate.Enabled = false;
            this.buttonUpdate.ForeColor = Common.btnfontcolor;

            // Unblocks device events, so the next arrival can run a fresh check.
            this.isUpdating = false;
        }

        /// <summary>
        /// Opens a fresh handle, reads the firmware version, sets the matching update-required flag
        /// and shows Update or Next. It returns false when no handle opens or the version read
        /// fails, and leaves the UI as it was. If the app-mode device is absent but the bootloader
        /// pair answers, it sends that back to app mode and returns true without updating the UI.
        /// </summary>
        private bool CheckDeviceIsConnected(bool isDongle)
        {
            if (isDongle)
            {
                // An older handle is closed first, so repeated arrivals never keep two handles to
                // the same dongle.
                if (mDongleHandle != IntPtr.Zero)
                {
                    ixtelin.CloseDevHandle(mDongleHandle);
                }
                mDongleHandle = ixtelin.ConnectDevice(Common.Info.dongle_vid, Common.Info.dongle_pid);
                // The transaction ID is set to 0xe0 right after connecting, before the first
                // dongle command.
                if (mDongleHandle != IntPtr.Zero)
                {
                    //Init transaction ID.
                    ixtelin.SetGlobalTransactionID(0xe0);

                    //Connect dongle successfully, get firmware version.
                    byte[] versionData = new byte[8];
                    // sizeof(ulong) is 8, the size of versionData. Bytes 0 to 2 hold the NXP
                    // version and bytes 4 to 6 the Nor version, while bytes 3 and 7 are not read.
                    if (ixtelin.GetDevFwVersion(mDongleHandle, versionData, sizeof(ulong)))
                    {
                        // For example, bytes {1,2,3,_,0,9,1,_} give "1.2.3" for NXP and "0.9.1"
                        // for Nor. Each is parsed into a Version, so the comparison is numeric
                        // field by field, not textual.
                        string dongleNxpVersion = String.Format("{0:D}.{1:D}.{2:D}", versionData[0], versionData[1], versionData[2]);
                        string dongleNorVersion = String.Format("{0:D}.{1:D}.{2:D}", versionData[4], versionData[5], versionData[6]);
                        Version dongleNxpVersion_tmp = new Version(dongleNxpVersion);
                        Version dongleNorVersion_tmp = new Version(dongleNorVersion);
                        Version requireDongleNxpVersion_tmp = new Version(Common.Info.dongle_nxp_version);
                        Version requireDongleNorVersion_tmp = new Version(Common.Info.dongle_nor_version);
                        // An update is needed when either core is older. For example, "1.2.3"
                        // against a required "1.2.4" is lower, so the flag is set even when the
                        // Nor version is current.
                        if ((dongleNxpVersion_tmp < requireDongleNxpVersion_tmp) || (dongleNorVersion_tmp < requireDongleNorVersion_tmp))
                        {
                            is_dg_update_req = true;
                        }
                        else
                        {
                            is_dg_update_req = false;
                        }
                        label_current_version.Visible = true;
                        label_target_version.Visible = true;
                        // Convert.ToInt32 maps true to 1 and false to 0, so the current version is
                        // shown green when an update is needed and gray otherwise. Only the NXP
                        // version is displayed.
                        OnUpdateLabelText(label_current_version, ResourceStr.dongleversion + dongleNxpVersion, Convert.ToInt32(this.is_dg_update_req));
                        OnUpdateLabelText(label_target_version, ResourceStr.newver + Common.Info.dongle_nxp_version, 0);
                        this.labelStep1.ForeColor = Common.lightgray;

                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    //Dongle not found, switch to enter BT bootloader.
                    IntPtr tmpDevHandle = ixtelin.ConnectDevice("1532", "110E");
                    // The bootloader pair is tried only when the app-mode dongle did not open.
                    // ExitBootloader then returns it to app mode, and the caller gets true
                    // although no version was read.
                    if (tmpDevHandle != IntPtr.Zero)
                    {
                        //Found 110E need exit.
                        ixtelin.ExitBootloader(tmpDevHandle);
                        return true;
                    }
                    return false;
                }
            }
            else
            {
                if (mDevHandle != IntPtr.Zero)
                {
                    ixtelin.CloseDevHandle(mDevHandle);
                }
                mDevHandle = ixtelin.ConnectDevice(Common.Info.dev_vid, Common.Info.dev_pid);
                if (mDevHandle != IntPtr.Zero)
                {
                    // If the OLED reports low-power mode, it is switched off before the version
                    // query. A failed query leaves it unchanged.
                    bool lowPowerMode = false;
                    if (ixtelin.GetOledLowPowerMode(mDevHandle, ref lowPowerMode))
                    {
                        if (lowPowerMode)
                        {
                            Thread.Sleep(20);
                            ixtelin.SetOledLowPowerMode(mDevHandle, false);
                        }
                    }
                    // Short pauses separate consecutive commands to the same handle.
                    Thread.Sleep(20);

                    //Connect device successfully, get firmware version.
                    byte[] versionData = new byte[8];
                    // Same layout as the dongle read: bytes 0 to 2 hold the Nor version and bytes
                    // 4 to 6 the Ry version, and both are compared against Common.Info.
                    if (ixtelin.GetDevFwVersion(mDevHandle, versionData, sizeof(ulong)))
                    {
                        string devNorVersion = String.Format("{0:D}.{1:D}.{2:D}", versionData[0], versionData[1], versionData[2]);
                        string devRyVersion = String.Format("{0:D}.{1:D}.{2:D}", versionData[4], versionData[5], versionData[6]);
                        Version devNorVersion_tmp = new Version(devNorVersion);
                        Version devRyVersion_tmp = new Version(devRyVersion);
                        Version requireDevNorVersion_tmp = new Version(Common.Info.dev_nor_version);
                        Version requireDevRyVersion_tmp = new Version(Common.Info.dev_ry_version);
                        if ((devNorVersion_tmp < requireDevNorVersion_tmp) || (devRyVersion_tmp < requireDevRyVersion_tmp))
                        {
                            is_kb_update_req = true;
                        }
                        else
                        {
                            is_kb_update_req = false;
                        }
                        label_current_version.Visible = true;
                        label_target_version.Visible = true;
                        OnUpdateLabelText(label_current_version, ResourceStr.devicever + devNorVersion, Convert.ToInt32(is_kb_update_req));
                        OnUpdateLabelText(label_target_version, ResourceStr.newver + Common.Info.dev_nor_version, 0);
                        this.labelStep1.ForeColor = Common.lightgray;
                        this.labelStep2.ForeColor = Common.lightgray;

                        // The serial number is read only when Common.needCloseAnne is set. The
                        // 15-byte buffer matches the requested length of 2*8-1. Any exception from
                        // decoding it as ASCII or from the range test counts as out of range. The
                        // result later decides whether FixedScalingWhichNotInRange touches the
                        // OLED scaling.
                        if (Common.needCloseAnne)
                        {
                            Thread.Sleep(30);
                            byte[] serialNumberData = new byte[15];
                            if (ixtelin.GetSerialNumber(mDevHandle, serialNumberData, sizeof(ulong) * 2 - 1))
                            {
                                try
                                {
                                    Common.isSerialNumberInRange = Common.IsSerialNumberInRangeEx(Encoding.ASCII.GetString(serialNumberData));
                                }
                                catch
                                {
                                    Common.isSerialNumberInRange = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        Console.WriteLine("Read Device FW Version Failed.");
                        return false;
                    }
                }
                else
                {
                    //Device not found, switch to enter BT bootloader.
                    IntPtr tmpDevHandle = ixtelin.ConnectDevice("1532", "110E");
                    if (tmpDevHandle != IntPtr.Zero)
                    {
                        //Found 110E need exit.
                        ixtelin.ExitBootloader(tmpDevHandle);
                        return true;
                    }
                    return false;
                }
            }

            // The dongle flag counts only in stage 1, so a dongle flag left set from the first
            // step does not force an update on the device step.
            if ((update_stage == 1 && this.is_dg_update_req) || (this.is_kb_update_req))
            {
                this.labelPromptMessage.Visible = true;
                OnUpdateLabelText(this.labelPromptMessage, ResourceStr.anupdaterequired, 1);
                this.buttonUpdate.Enabled = true;
                this.buttonUpdate.BackgroundImage = Properties.Resources.button_update_normal;
                this.buttonCancel.Enabled = true;
                this.buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
            }
            else
            {
                this.labelPromptMessage.Visible = true;
                OnUpdateLabelText(this.labelPromptMessage, ResourceStr.noupdaterequired, 0);
                // In wireless stage 1 with a current dongle, Update becomes Next and Cancel is
                // hidden. The user can then only move on to the device step. In every other case
                // Cancel stays available as Back.
                if (Common.isWirelessKBSel & isDongle)
                {
                    this.buttonUpdate.Text = ResourceStr.next;
                    this.buttonUpdate.Enabled = true;
                    this.buttonUpdate.BackgroundImage = Properties.Resources.button_update_normal;

                    this.labelPrompt2.Visible = true;
                    OnUpdateLabelText(this.labelPrompt2, ResourceStr.havelatestfw, 0);
                    this.buttonCancel.Visible = false;
                }
                else
                {
                    this.labelPrompt2.Visible = true;
                    OnUpdateLabelText(this.labelPrompt2, ResourceStr.havelatestfw, 0);
                    this.buttonCancel.Enabled = true;
                    this.buttonCancel.Text = ResourceStr.back;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets a label's text and color from any thread by re-invoking itself on the UI thread
        /// when needed. State 0 gives light gray, 1 gives the dark theme green and any other value
        /// gives silver.
        /// </summary>
        private void OnUpdateLabelText(Label lab, string text, int state)
        {
            if (this.InvokeRequired)
            {
                Action<Label, string, int> d = new Action<Label, string, int>(OnUpdateLabelText);
                this.Invoke(d, new object[] { lab, text, state });
            }
            else
            {
                lab.Text = text;
                if (state == 0)
                    lab.ForeColor = Common.lightgray;
                else if (state == 1)
                    lab.ForeColor = Common.greendarktheme;
                else
                    lab.ForeColor = Color.Silver;
            }
        }

        /// <summary>
        /// The action is chosen by comparing the button text with the localized strings, so any
        /// code that sets buttonUpdate.Text also decides what the next click does.
        /// </summary>
        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            // Cancel and Update are both disabled before the workers start. The only way back is
            // the completion handlers or OnUpdatingException.
            if (this.buttonUpdate.Text == ResourceStr.update)
            {
                this.labelUpdatefw.Visible = true;
                this.labelUpdateprogress.Visible = true;
                this.progressBarupdate.Visible = true;
                OnUpdateLabelText(this.labelPromptMessage, ResourceStr.Nounplug, 1);
                OnUpdateLabelText(this.labelUpdatefw, ResourceStr.updatefw, 0);
                OnUpdateLabelText(this.labelUpdateprogress, "0%", 0);
                this.buttonCancel.Enabled = false;
                this.buttonCancel.BackgroundImage = Properties.Resources.button_cancel_disabled;
                this.buttonUpdate.Enabled = false;
                this.buttonUpdate.BackgroundImage = Properties.Resources.button_update_disabled;
                this.OnStartUpdate();
            }
            else if (this.buttonUpdate.Text == ResourceStr.next) //Next button is clicked.
            {
                // Next in wireless stage 1 moves to stage 2. The page is reset for the device and
                // the device is queried at once, in case it is already connected.
                if (Common.isWirelessKBSel && update_stage == 1)
                {
                    this.buttonCancel.Visible = true;
                    update_stage = 2;
                    InitializeControlDatas();
                    CheckDeviceIsConnected(false);
                }
                else
                {
                    // In every other case Next ends the wizard on the congratulation page.
                    Common.NextPage = PageIndex.FormCongratulation;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Shows the wait cursor, blocks device events and starts the first worker of the matching
        /// chain. An already running worker is not started a second time.
        /// </summary>
        private void OnStartUpdate()
        {
            this.Cursor = Cursors.WaitCursor; //Disable cursor, display Wait Cursor.
            this.isUpdating = true;

            // Only a wireless stage 1 with an outdated dongle flashes the dongle. Everything else
            // starts the device chain with the Ry core, whose completion starts the Nor core.
            if (Common.isWirelessKBSel && is_dg_update_req && update_stage == 1)
            {
                is_dongle_mcu1_update = true;
                if (!this.backgroundWorker_DongleNxpUpdate.IsBusy)
                {
                    this.backgroundWorker_DongleNxpUpdate.RunWorkerAsync();
                }
            }
            else
            {
                Console.WriteLine("Device RY core FW is updating...");
                if (!this.backgroundWorker_RyCoreUpdate.IsBusy)
                {
                    this.backgroundWorker_RyCoreUpdate.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Progress callback for the ixtelin updates. It is re-invoked on the UI thread, then
        /// scales the reported percent into one half of the bar. During the dongle NXP phase, 40
        /// becomes 20%. In the later phase, 40 becomes 50 + 20 = 70%.
        /// </summary>
        private void update_progress(int percent)
        {
            if (this.InvokeRequired)
            {
                Action<int> d = new Action<int>(update_progress);
                this.Invoke(d, new object[] { percent });
            }
            else
            {
                if (is_dongle_mcu1_update)
                    percent /= 2;
                else
                    percent = 50 + (percent / 2);

                this.labelUpdateprogress.Text = String.Format("{0}%", percent);
                this.progressBarupdate.Value = percent;
            }
        }

        /// <summary>
        /// Second half of the device update. It switches the app-mode device to boot with
        /// SetDevMode, opens the 1532/110E pair and flashes dev_nor_fw_path. Result 5 means the
        /// boot pair did not appear, and 6 means an exception was thrown. Any other value is what
        /// update_firmware_process returned, where 0 counts as success.
        /// </summary>
        private void backgroundWorker_NorCoreUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {             
                    Thread.Sleep(500);
                    // The 900 ms wait gives the device time to re-enumerate as the bootloader pair
                    // before it is opened.
                    ixtelin.SetDevMode(mDevHandle, 1, 0);
                    Thread.Sleep(900);
                    IntPtr tmpDevHandle = ixtelin.ConnectDevice("1532", "110E");
                    if (tmpDevHandle == IntPtr.Zero)
                    {
                        e.Result = 5;
                        return;
                    }
                    // Progress from this flash goes through update_progress, which puts it in the
                    // 50 to 100 range.
                    progress_callback = new UpdateProgressDelegate(update_progress);
                    ixtelin.update_progress(progress_callback);
                    e.Result = ixtelin.update_firmware_process(tmpDevHandle, Common.Info.dev_pid, Common.Info.dev_nor_fw_path);

                    // After flashing, both the boot handle and the old app handle are closed. The
                    // app-mode device is then reopened up to 10 times, 600 ms apart, so about 6
                    // seconds, leaving mDevHandle at IntPtr.Zero if it never returns. The flash
                    // result is kept either way.
                    Thread.Sleep(1500);
                    ixtelin.CloseDevHandle(tmpDevHandle);
                    ixtelin.CloseDevHandle(mDevHandle);
                    for (int i = 0; i < 10; ++i)
                    {
                        mDevHandle = ixtelin.ConnectDevice(Common.Info.dev_vid, Common.Info.dev_pid);
                        if (mDevHandle != IntPtr.Zero)
                        {
                            break;
                        }
                        Thread.Sleep(600);
                    }
            }
            catch (Exception exp)
            {
                e.Result = 6;
                Console.WriteLine(exp.ToString());
            }
        }

        private void backgroundWorker_NorCoreUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // 0 leads on to the reset worker. Any other code goes to the shared failure path.
            int ret = Convert.ToInt32(e.Result);
            if (ret == 0) //Update firmware successfully, exit from bootloader.
            {
                // isUpdating is cleared before the reset worker runs.
                this.isUpdating = false;     
                if (!this.backgroundWorker_reset_dev.IsBusy)
                {
                    this.backgroundWorker_reset_dev.RunWorkerAsync(); //Reset user settings.
                }
            }
            else
            {
                Console.WriteLine("Update " + Common.Info.dev_mcu2_name + " FW failed, error code: " + String.Format("{0:D}.", ret));
                this.OnUpdatingException();
            }
        }

        /// <summary>
        /// Progress callback for the Ry core update, re-invoked on the UI thread. Status 0 reports
        /// seconds spent waiting for the boot device. Status 1 reports the boot and app versions.
        /// Any other status carries a percentage that is halved onto the first half of the bar, so
        /// 80 shows 40%.
        /// </summary>
        private void update_process_callback(ushort[] update_status, ushort[] progress_status)
        {
            if (this.InvokeRequired)
            {
                Action<ushort[], ushort[]> d = new Action<ushort[], ushort[]>(update_process_callback);
                this.Invoke(d, new object[] { update_status, progress_status });
            }
            else
            {
                if (update_status[0] == 0)
                {
                    Console.WriteLine("Wait for boot mode device get in (" + String.Format("{0:D}", progress_status[0]) + "S...)");
                    return;
                }
                else if (update_status[0] == 1)
                {
                    // Each version is packed into the low 12 bits, one nibble per field and
                    // printed in hex. For example, 0x0123 prints as V1.2.3.
                    Console.WriteLine("Boot and App object version:" + String.Format("V{0:x}.{1:x}.{2:x}//V{3:x}.{4:x}.{5:x}", (progress_status[0] & 0x0F00) >> 8, (progress_status[0] & 0x00F0) >> 4, (progress_status[0] & 0x000F), ((progress_status[1] & 0x0F00) >> 8), ((progress_status[1] & 0x00F0) >> 4), (progress_status[1] & 0x000F)) + ".");
                    return;
                }
                else
                {
                    ushort percentage = progress_status[0];
                    percentage = (ushort)(percentage / 2);
                    this.progressBarupdate.Visible = true;
                    this.progressBarupdate.Value = percentage;
                    this.labelUpdateprogress.Text = String.Format("{0:D}%", percentage);
                }
            }
        }

        /// <summary>
        /// First half of the device update. It points the Ry library at update_config.ini, puts the
        /// chip into boot firmware and then flashes the app. The first nonzero return becomes the
        /// result, and an exception gives 6.
        /// </summary>
        private void backgroundWorker_RyCoreUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(500);
            try
            {
                int idx = mRyIniPath.LastIndexOf(@"\");
                string path_ = mRyIniPath.Substring(0, idx + 1);
                string filename_ = mRyIniPath.Substring(idx + 1, mRyIniPath.Length - (idx + 1));
                int ret = RyCoreFwUpdateInterface.UserSetCfgFilePath(path_, filename_);
                if (ret != 0)
                {
                    e.Result = ret;
                    return;
                }
                // The same callback serves both library calls, so boot waiting, version reports
                // and progress all arrive in update_process_callback.
                func = new RyCoreFwUpdateInterface.UPDATE_PROCESS_CALLBACK(update_process_callback);
                ret = (int)RyCoreFwUpdateInterface.ChipGoToBootFirmware(func);
                if (ret != 0)
                {
                    e.Result = ret;
                    return;
                }
                ret = (int)RyCoreFwUpdateInterface.AppUpdateFirmware(func);
                e.Result = ret;

                Thread.Sleep(500);
            }
            catch (Exception excep)
            {
                e.Result = 6;
                Console.WriteLine(excep.Message);
            }
        }

        /// <summary>
        /// A Ry core failure stops the chain. Success starts the Nor core worker after 100 ms.
        /// </summary>
        private void backgroundWorker_RyCoreUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int ret = Convert.ToInt32(e.Result);
            if (ret != 0)
            {
                Console.WriteLine("apply device RY core FW failed, error code: " + String.Format("{0:D}", ret) + ".");
                this.OnUpdatingException();
            }
            else
            {
                Thread.Sleep(100);
                Console.WriteLine(Common.Info.dev_mcu2_name + " FW is updating...");
                if (!this.backgroundWorker_NorCoreUpdate.IsBusy)
                {
                    this.backgroundWorker_NorCoreUpdate.RunWorkerAsync();
                }
            }
        }

        private void Form_Main_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// First half of the dongle update. It closes the app-mode dongle handle, marks ixtelin as
        /// working on a dongle, registers update_progress through update_progress_ex and flashes
        /// dongle_nxp_fw_path by VID/PID. The result is what update_firmware_process_ex returned.
        /// </summary>
        private void backgroundWorker_DongleUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                //Close dongle handle.
                ixtelin.CloseDevHandle(mDongleHandle);
                // The handle is released first and given 1 s, so the update routine can open the
                // dongle itself by VID/PID.
                Thread.Sleep(1000);

                ixtelin.SetDevType(DevType.DevType_Dongle);
                progress_callback = new UpdateProgressDelegate(update_progress);
                ixtelin.update_progress_ex(progress_callback);

                // The VID/PID strings are parsed as hexadecimal. For example, "00CA" becomes
                // 0x00CA, which is 202.
                ushort VID = Convert.ToUInt16(Common.Info.dongle_vid, 16);
                ushort PID = Convert.ToUInt16(Common.Info.dongle_pid, 16);
                // The call is passed the NXP image with UpdateType_110E. The Nor worker passes its
                // own image with UpdatetType_FLASH.
                e.Result = ixtelin.update_firmware_process_ex(VID, PID, Common.Info.dongle_nxp_fw_path, 3, UpdateType.UpdateType_110E);
                Thread.Sleep(2000);
            }
            catch (Exception ex)
            {
                e.Result = 0;
                Console.WriteLine(ex.Message);
            }
        }

        private void backgroundWorker_DongleUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int ret = Convert.ToInt32(e.Result);
            if (ret == (int)Result.SUCCESS)
            {
                // Clearing the flag before the next worker makes update_progress fill 50 to 100
                // for the Nor phase.
                is_dongle_mcu1_update = false;
                Console.WriteLine("Dongle Nordic core FW is updating...");
                if (!this.backgroundWorker_DongleNorUpdate.IsBusy)
                {
                    this.backgroundWorker_DongleNorUpdate.RunWorkerAsync();
                }
            }
            else
            {
                Console.WriteLine("Update Dongle NXP core FW failed, error code: " + String.Format("{0:D}", ret) + ".");
                this.OnUpdatingException();
            }
        }

        /// <summary>
        /// Second half of the dongle update. It flashes dongle_nor_fw_path and then waits for the
        /// dongle to come back in app mode, so that mDongleHandle is usable by the reset worker.
        /// Only an exception replaces the flash result, with Result.FAIL.
        /// </summary>
        private void backgroundWorker_DongleNorUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Thread.Sleep(800);
                ixtelin.SetDevType(DevType.DevType_Dongle);
                progress_callback = new UpdateProgressDelegate(update_progress);
                ixtelin.update_progress_ex(progress_callback);

                ushort VID = Convert.ToUInt16(Common.Info.dongle_vid, 16);
                ushort PID = Convert.ToUInt16(Common.Info.dongle_pid, 16);
                e.Result = ixtelin.update_firmware_process_ex(VID, PID, Common.Info.dongle_nor_fw_path, 3, UpdateType.UpdatetType_FLASH);

                Thread.Sleep(2000);
                // Polls every 300 ms for up to about 12 s. It stops as soon as a handle opens and
                // answers a version read. A handle that opens but does not answer is closed before
                // the next try.
                DateTime t1 = DateTime.Now;
                while (true)
                {
                    mDongleHandle = ixtelin.ConnectDevice(Common.Info.dongle_vid, Common.Info.dongle_pid);
                    if (mDongleHandle != IntPtr.Zero)
                    {
                        byte[] versionData = new byte[8];
                        if (ixtelin.GetDevFwVersion(mDongleHandle, versionData, sizeof(ulong)))
                        {
                            break;
                        }
                        ixtelin.CloseDevHandle(mDongleHandle);
                    }
                    Thread.Sleep(300);
                    TimeSpan tmr = DateTime.Now - t1;
                    // On timeout the loop just ends. The flash result is left as it was, and
                    // mDongleHandle may be zero.
                    if (tmr.TotalSeconds >= 12) //Timeout on 12 seconds.
                        break;
                }
            }
            catch (Exception ex)
            {
                e.Result = Result.FAIL;
                Console.WriteLine(ex.Message);
            }
        }

        private void backgroundWorker_DongleNorUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int ret = Convert.ToInt32(e.Result);
            if (ret == (int)Result.SUCCESS)
            {
                this.isUpdating = false;
                if (!this.backgroundWorker_reset_dev.IsBusy)
                {
                    this.backgroundWorker_reset_dev.RunWorkerAsync(); //Reset user settings.
                }
            }
            else
            {
                // A failure sends the wireless flow back to stage 1 before the failure path resets
                // the page, so the dongle is offered again.
                update_stage = 1;
                Console.WriteLine("Update Dongle Nordic core FW failed, error code: " + String.Format("{0:D}", ret) + ".");
                this.OnUpdatingException();
            }
        }

        /// <summary>
        /// Runs after a successful chain, on the UI thread through the reset worker. It reads the
        /// version again, shows it, clears the update flag when both cores equal the required
        /// versions exactly, and turns Update into Next with Cancel hidden. A failed read leaves
        /// the flag and the old label text as they were.
        /// </summary>
        private void CheckUpdatingVersion(bool isDongle)
        {
            this.Cursor = Cursors.Default;
            if (isDongle)
            {
                byte[] versionData = new byte[8];
                if (ixtelin.GetDevFwVersion(mDongleHandle, versionData, sizeof(ulong)))
                {
                    string dongleNxpVersion = String.Format("{0:D}.{1:D}.{2:D}", versionData[0], versionData[1], versionData[2]);
                    string dongleNorVersion = String.Format("{0:D}.{1:D}.{2:D}", versionData[4], versionData[5], versionData[6]);
                    Version dongleNxpVersion_tmp = new Version(dongleNxpVersion);
                    Version dongleNorVersion_tmp = new Version(dongleNorVersion);
                    Version requireDongleNxpVersion_tmp = new Version(Common.Info.dongle_nxp_version);
                    Version requireDongleNorVersion_tmp = new Version(Common.Info.dongle_nor_version);
                    this.label_current_version.Text = ResourceStr.dongleversion + dongleNxpVersion;
                    this.label_current_version.ForeColor = Common.greendarktheme;
                    // The label stays green unless both cores match exactly. A version newer than
                    // required also stays green and keeps the flag set.
                    if (dongleNxpVersion_tmp == requireDongleNxpVersion_tmp && dongleNorVersion_tmp == requireDongleNorVersion_tmp)
                    {
                        this.label_current_version.ForeColor = Common.lightgray;
                        is_dg_update_req = false;
                    }
                }

                // After the dongle step the page invites checking the device, and Next moves to
                // stage 2. After the device step the second prompt is hidden, and Next goes to the
                // congratulation page.
                OnUpdateLabelText(labelPromptMessage, ResourceStr.usbdongleupdatedtolatest, 0);
                this.labelPrompt2.Visible = true;
                OnUpdateLabelText(labelPrompt2, ResourceStr.letscheckkb, 1);
            }
            else
            {
                byte[] versionData = new byte[8];
                if (ixtelin.GetDevFwVersion(mDevHandle, versionData, sizeof(ulong)))
                {
                    string devNorVersion = String.Format("{0:D}.{1:D}.{2:D}", versionData[0], versionData[1], versionData[2]);
                    string devRyVersion = String.Format("{0:D}.{1:D}.{2:D}", versionData[4], versionData[5], versionData[6]);
                    Version devNorVersion_tmp = new Version(devNorVersion);
                    Version devRyVersion_tmp = new Version(devRyVersion);
                    Version requireDevNorVersion_tmp = new Version(Common.Info.dev_nor_version);
                    Version requireDevRyVersion_tmp = new Version(Common.Info.dev_ry_version);
                    this.label_current_version.Text = ResourceStr.devicever + devNorVersion;
                    this.label_current_version.ForeColor = Common.greendarktheme;
                    if (devNorVersion_tmp == requireDevNorVersion_tmp && devRyVersion_tmp == requireDevRyVersion_tmp)
                    {
                        this.label_current_version.ForeColor = Common.lightgray;
                        is_kb_update_req = false;
                    }
                }

                OnUpdateLabelText(labelPromptMessage, ResourceStr.kbupdatedthelatest, 0);
                OnUpdateLabelText(labelPrompt2, string.Empty, 1);
                this.labelPrompt2.Visible = false;
            }

            OnUpdateLabelText(labelUpdatefw, string.Empty, 1);
            OnUpdateLabelText(labelUpdateprogress, string.Empty, 1);
            this.labelUpdatefw.Visible = false;
            this.labelUpdateprogress.Visible = false;
            this.progressBarupdate.Value = 0;
            this.progressBarupdate.Visible = false;

            // Next is the only way forward from here. Its handler uses update_stage to decide
            // between the device step and the final page.
            this.buttonUpdate.Enabled = true;
            this.buttonUpdate.BackgroundImage = Properties.Resources.button_update_normal;
            this.buttonUpdate.Text = ResourceStr.next;
            this.buttonCancel.Visible = false;
        }

        /// <summary>
        /// Shared failure path for every worker. It unblocks device events, shows a modal failure
        /// box, resets the page and then tries to return the target to app mode. The same recovery
        /// follows whichever button is pressed.
        /// </summary>
        private void OnUpdatingException()
        {
            this.isUpdating = false;
            MessageBox.Show(ResourceStr.updatefail, this.labelHeader.Text, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            buttonCancel.Enabled = true;
            InitializeControlDatas();
            this.Cursor = Cursors.Default;
            Thread.Sleep(200);
            // The handle used depends on the flow: the dongle in wireless stage 1, the device
            // otherwise. It may be stale or zero after a failed flash.
            if (Common.isWirelessKBSel && update_stage == 1)
            {
                ixtelin.ExitBootloader(mDongleHandle);
            }
            else
            {
                ixtelin.ExitBootloader(mDevHandle);
            }
        }
        #region FormMain UI
        /// <summary>
        /// Close is the default next page, so closing the window by any path not shown here ends
        /// the program flow.
        /// </summary>
        private void Form_Main_Shown(object sender, EventArgs e)
        {
            Common.NextPage = PageIndex.Close;
            // The header font shrinks one point at a time until the label fits the form width
            // minus Common.logowidth. AutoSize makes the width follow each change.
            while (this.labelHeader.Width > (this.Width - Common.logowidth))//Length for align to right.
            {
                this.labelHeader.Font = new System.Drawing.Font(this.labelHeader.Font.FontFamily, this.labelHeader.Font.Size - 1);
            }

            // Buttons are anchored to the bottom right at runtime. With the 720x600 form and a
            // 90-pixel button, Update sits at x = 720-90-40 = 590. Cancel sits to its left,
            // separated by Common.wspacebutton, on the same y.
            this.buttonUpdate.Location = new Point(Size.Width - this.buttonUpdate.Width - 40, Size.Height - this.buttonUpdate.Height - Common.hspacebtnbottom);
            this.buttonCancel.Location = new Point(this.buttonUpdate.Location.X - Common.wspacebutton - this.buttonCancel.Width, this.buttonUpdate.Location.Y);
        }

        /// <summary>
        /// Drags the borderless window. The form moves by the cursor's offset from the press point.
        /// A press at (100,10) followed by a move to (110,15) shifts the form by +10 and +5, which
        /// brings the cursor back to the press point in client coordinates.
        /// </summary>
        private void Form_Main_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
        }

        private void Form_Main_MouseDown(object sender, MouseEventArgs e)
        {
            Trace.WriteLine(String.Format("MouseDown at: {0},{1}.", e.X, e.Y));
            // The press point is kept in client coordinates, which is what MouseMove compares
            // against.
            lastPoint = new Point(e.X, e.Y);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.buttonCancel.BackgroundImage = Properties.Resources.button_cancel_clicked;
            // The label decides the target. Back returns to mode selection, and any other text
            // closes with Close as the next page.
            if (this.buttonCancel.Text == ResourceStr.back) //Back button is clicked.
            {
                Common.NextPage = PageIndex.FormModeSelect;
                this.Close();
            }
            else //Cancel button is clicked.
            {
                Common.NextPage = PageIndex.Close;
                this.Close();
            }
        }

        private void buttonCancel_MouseEnter(object sender, EventArgs e)
        {
            this.buttonCancel.BackgroundImage = Properties.Resources.button_cancel_hover;
        }

        private void buttonCancel_MouseLeave(object sender, EventArgs e)
        {
            this.buttonCancel.BackgroundImage = Properties.Resources.button_cancel_normal;
        }

        private void buttonUpdate_MouseEnter(object sender, EventArgs e)
        {
            this.buttonUpdate.BackgroundImage = Properties.Resources.button_update_hover;
        }

        private void buttonUpdate_MouseLeave(object sender, EventArgs e)
        {
            this.buttonUpdate.BackgroundImage = Properties.Resources.button_update_normal;
        }
        #endregion

        /// <summary>
        /// The whole body runs on the UI thread through Invoke, because CheckUpdatingVersion
        /// changes controls. The sleeps inside therefore also pause the UI. The device branch is
        /// tried first. It gives result 0, which closes the form. The dongle branch gives 1, which
        /// keeps the page open with Next. An exception gives 5.
        /// </summary>
        private void backgroundWorker_reset_dev_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Invoke(new Action(() => {
                try
                {
                    // The branch needs both an open handle and the update flag. A handle left zero
                    // by a timed-out reconnect skips the reset.
                    if (mDevHandle != IntPtr.Zero && is_kb_update_req)
                    {
                        Thread.Sleep(50);
                        ixtelin.ResetUserSetting(mDevHandle);
                        Thread.Sleep(500);
                        // The device's user settings are reset first, then the OLED scaling is
                        // normalized, then the new version is shown.
                        FixedScalingWhichNotInRange();
                        Thread.Sleep(200);
                        CheckUpdatingVersion(false);
                        e.Result = 0;
                    }
                    else if(mDongleHandle != IntPtr.Zero && is_dg_update_req)
                    {
                        //Init transaction ID.
                        ixtelin.SetGlobalTransactionID(0xe0);
                        // The transaction ID is set to 0xe0 again, as on the first dongle connect,
                        // before the dongle reset.
                        ixtelin.ResetUserSetting(mDongleHandle);
                        Thread.Sleep(500);
                        CheckUpdatingVersion(true);
                        e.Result = 1;
                    }
                }
                catch (Exception excp)
                {
                    Console.WriteLine(excp.ToString());
                    e.Result = 5;
                }
                return;
            }));
        }

        private void backgroundWorker_reset_dev_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When neither branch ran, e.Result is null, which Convert.ToInt32 turns into 0. Only
            // 0 closes the form towards the congratulation page, while 1 and 5 keep the page open.
            int ret = Convert.ToInt32(e.Result);
            if (ret == 0)
            {
                Common.NextPage = PageIndex.FormCongratulation;
                this.Close();
            }
        }

        private void pictureBox_Close_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBox_Close.BackgroundImage = Properties.Resources.CloseHover;
        }

        private void pictureBox_Close_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBox_Close.BackgroundImage = Properties.Resources.Close;
        }

        /// <summary>
        /// Closing from the title bar icon ends the flow instead of going back to mode selection.
        /// </summary>
        private void pictureBox_Close_Click(object sender, EventArgs e)
        {
            Common.NextPage = PageIndex.Close;
            this.Close();
        }

        /// <summary>
        /// Only when the serial number was judged in range does the OLED brightness scaling get
        /// read and forced to 100 if it differs. The result is the outcome of that read or write,
        /// and out of range returns true without touching the device.
        /// </summary>
        private bool FixedScalingWhichNotInRange()
        {
            if (Common.isSerialNumberInRange)
            {
                byte scaling = 0;
                bool blRet = ixtelin.GetOledScreenBrightnessScaling(mDevHandle, ref scaling);
                if (blRet && (scaling != 100))
                {
                    blRet = ixtelin.SetOledScreenBrightnessScaling(mDevHandle, 100);
                }

                return blRet;
            }

            return true;
        }
    }
}

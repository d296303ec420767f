/*
 * Runs a chain of four wizard pages inside one application context, showing one form at a time and
 * moving to whichever page Common.NextPage names when the current one closes. Construction first
 * handles the command-line arguments. A noforcequit argument ends the process unless the keyboard
 * or dongle answers, reports firmware below 1.2.2 and has a serial number that
 * Common.IsSerialNumberInRange accepts. InitializeDevice then sets the UI culture, builds the page
 * list and shows the guide page. After each close, OnFormClosed reads Common.NextPage, rebuilds
 * that page if its instance was disposed and shows it where the previous page stood.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;

using System.Diagnostics;
using MelriZa;
using System.Threading;


namespace MelriZa
{
    class appContextDevice : ApplicationContext
    {
        /// <summary>
        /// Indexed by (int)PageIndex, so the order of the adds in InitializeDevice must match the
        /// enum values. The list keeps each instance even after it has been disposed.
        /// </summary>
        protected List<Form> deviceForms;
        /// <summary>
        /// The page on screen; OnFormClosed reads its Location and disposes it before picking the
        /// next page.
        /// </summary>
        protected Form currForm;
        protected IntPtr hDgHandle = IntPtr.Zero;
        protected IntPtr hKbHandle = IntPtr.Zero;
        protected IxtelinProtocolInterface rz = new IxtelinProtocolInterface();
        protected string[] args;
        public appContextDevice(string[] args)
        {
            this.args = args;
            // Arguments are checked before any form exists, so a failed check ends the process
            // without a window ever appearing.
            if(args.Length>0)
                ReceivedAnnesMessage(args);
            InitializeDevice();
        }
        private void ReceivedAnnesMessage(string[] args)
        {
            for (int i = 0; i < args.Length; ++i)
            {
                // Contains matches any argument that includes the text, so a longer argument such
                // as --noforcequit also triggers the checks.
                if(args[i].Contains("noforcequit"))
                {
                    try
                    {
                        Common.needCloseAnne = false;
                        IxtelinProtocolInterface ixtelin = new IxtelinProtocolInterface();
                        // The keyboard's own IDs are tried first and the dongle's only if that
                        // fails; IntPtr.Zero from both means no device, and the process exits with
                        // code 0.
                        IntPtr hDevice = ixtelin.ConnectDevice(Common.Info.dev_vid, Common.Info.dev_pid);
                        if (hDevice == IntPtr.Zero)
                        {
                            hDevice = ixtelin.ConnectDevice(Common.Info.dongle_vid, Common.Info.dongle_pid);
                            if (hDevice == IntPtr.Zero)
                            {
                                //Current device is unplugged!!!
                                Environment.Exit(0);
                                break;
                            }
                        }

                        byte[] data_buf_fw    = new byte[8];
                        if (!ixtelin.GetDevFwVersion(hDevice, data_buf_fw, 8))
                        {
                            Environment.Exit(0);
                            break;
                        }
                        // Bytes 4 to 6 of the reply are read as major, minor and build. For
                        // example 1, 2, 1 gives 1.2.1, which is below 1.2.2 and passes, while 1,
                        // 2, 2 or 1, 3, 0 ends the process.
                        Version fwVersion = new Version(string.Format("{0:D}.{1:D}.{2:D}", data_buf_fw[4], data_buf_fw[5], data_buf_fw[6]));
                        Version maxVersion = new Version("1.2.2");
                        if (fwVersion >= maxVersion)
                        {
                            Environment.Exit(0);
                            break;
                        }
                        byte[] listSN = new byte[15];
                        if (!ixtelin.GetSerialNumber(hDevice, listSN, 15))
                        {
                            //Current device is unplugged!!!
                            Environment.Exit(0);
                            break;
                        }
                        // The 15-byte reply is decoded as ASCII and NUL padding is trimmed from
                        // both ends before the range check.
                        if (!Common.IsSerialNumberInRange(Encoding.ASCII.GetString(listSN).Trim('\0')))
                        {
                            Environment.Exit(0);
                            break;
                        }
                        ixtelin.CloseDevHandle(hDevice);
                    }
                    catch
                    {
                        // Any exception from the device calls or from parsing the version is
                        // treated like a failed check and ends the process.
                        Environment.Exit(0);
                        break;
                    }


                }
            }
        }
        public virtual void InitializeDevice()
        {
            //prepare localized strings
            try
            {
                CLocalize localize = CLocalize.getInstance();
                // The culture is set before the pages are constructed, so any culture-dependent
                // resources they read during construction follow it.
                System.Threading.Thread.CurrentThread.CurrentUICulture = localize.getCulture();
            }
            catch (Exception exception)
            {
                // On failure no page is created, so the process ends here.
                MessageBox.Show(exception.Message);
                Environment.Exit(1);
                return;
            }

            deviceForms = new List<Form>();
            deviceForms.Add(new BlackwidowV4Pro75FirmwareUpdater.Form_Guide());
            deviceForms.Add(new BlackwidowV4Pro75FirmwareUpdater.Form_ModeSel());
            deviceForms.Add(new BlackwidowV4Pro75FirmwareUpdater.Form_Main());
            deviceForms.Add(new BlackwidowV4Pro75FirmwareUpdater.Form_Success());
            Common.NextPage = PageIndex.FormGuide;
            currForm = deviceForms.ElementAt((int)Common.NextPage);
            // Subscribing here starts the chain; every later page is subscribed in OnFormClosed.
            currForm.Closed += OnFormClosed;
            currForm.Show();
        }
        protected virtual Theme SetTheme()
        {
            Theme theme = new Theme();
            return theme;
        }
        protected void OnFormClosed(object sender, EventArgs e)
        {
            //Record the location of the form that is closed.
            Point location = currForm.Location;
            // The location is read first because the form is released here.
            currForm.Dispose();

            // Any page index past the success page ends the process at once through Kill, which
            // skips normal shutdown.
            if (Common.NextPage > PageIndex.FormCongratulation)
            {
                Process.GetCurrentProcess().Kill();
            }
            else
            {
                currForm = deviceForms.ElementAt((int)Common.NextPage);

                //Because mutiple instances of the form will be used, we need to use new instances to replace the disposed instances
                if(currForm.IsDisposed)
                {
                    switch (Common.NextPage)
                    {
                        case PageIndex.FormGuide:
                            currForm = new BlackwidowV4Pro75FirmwareUpdater.Form_Guide();
                            break;
                        case PageIndex.FormModeSelect:
                            currForm = new BlackwidowV4Pro75FirmwareUpdater.Form_ModeSel();
                            break;
                        case PageIndex.FormUpdater:
                            currForm = new BlackwidowV4Pro75FirmwareUpdater.Form_Main();
                            break;
                        case PageIndex.FormCongratulation:
                            currForm = new BlackwidowV4Pro75FirmwareUpdater.Form_Success();
                            break;
                        case PageIndex.Close:
                            currForm.Close();
                            break;
                        default:
                            currForm.Close();
                            break;
                    }
                }
                 
                //Assign the location of the closed form to the new one, initializing its start position as manual  
                if (currForm != null)
                {
                    // Without Manual, the form would place itself by its start-position setting
                    // and the copied Location would not be kept.
                    currForm.StartPosition = FormStartPosition.Manual;
                    // Each new page must be subscribed, or its closing would end the navigation.
                    currForm.Closed += OnFormClosed;
                    currForm.Location = location;
                    currForm.Show();
                }
                else
                {
                    Process.GetCurrentProcess().Kill();
                }
            }
        }
        /// <summary>
        /// Checks whether the current Windows identity has the Administrator role and logs the
        /// result. If it does not, the method relaunches the same executable through the shell with
        /// the runas verb, which asks Windows for elevation. The finally block runs even after the
        /// catch returns, so this instance exits whether or not the relaunch started, for example
        /// when the user declines the prompt.
        /// </summary>
        private void UserPermissionControl()
        {
            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            {
                if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    Logger log = Logger.getInstance();
                    log.writeLog("Not run as Administrator.", 1);

                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.UseShellExecute = true;
                    startInfo.WorkingDirectory = Environment.CurrentDirectory;
                    startInfo.FileName = Application.ExecutablePath;
                    startInfo.Verb = "runas";

                    try
                    {
                        Process.Start(startInfo);
                    }
                    catch
                    {
                        return;
                    }
                    finally
                    {
                        Environment.Exit(0);
                    }
                }
                else
                {
                    Logger log = Logger.getInstance();
                    log.writeLog("Run as Administrator.", 1);
                }
            }
        }
    }
}

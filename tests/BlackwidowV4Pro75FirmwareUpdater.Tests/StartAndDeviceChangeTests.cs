/*
 * Starts the executable as a separate process with noforcequit to see whether it exits or stays
 * open for a given device list. Also feeds hand-built WM_DEVICECHANGE messages into Form_Main's
 * WndProc to check that plugging and unplugging recheck or reset the page, and that a bootloader
 * arrival is answered with an exit-bootloader command.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BlackwidowV4Pro75FirmwareUpdater.Localization;
using Xunit;

namespace BlackwidowV4Pro75FirmwareUpdater.Tests
{
    public class StartAndDeviceChangeTests : UiTest
    {
        /// <summary>
        /// Starts the exe with noforcequit: its exit code, or null while the wizard is still open.
        /// </summary>
        private static int? ExitCode(params string[] devices)
        {
            Devices(devices);
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Exe + "\" noforcequit") { UseShellExecute = false };
            using (Process program = Process.Start(start))
            {
                // A process still running after 8 seconds counts as the wizard staying open. It is
                // killed and awaited, so no process outlives the test.
                if (program.WaitForExit(8000))
                    return program.ExitCode;
                program.Kill();
                program.WaitForExit();
                return null;
            }
        }

        [Fact]
        public void NoforcequitEndsUnlessAnOldDeviceInRangeAnswers()
        {
            // With no device, and with the next two keyboard lines, the program ends with code 0.
            // Only the dongle line with an in-range serial keeps it open.
            Assert.Equal(0, ExitCode());
            Assert.Equal(0, ExitCode("1532 02B3 1.0.2.0.1.2.2.0 PM2320H00001234 0 80 1.0.3.0.1.2.2.0 0"));
            Assert.Equal(0, ExitCode("1532 02B3 1.0.2.0.1.2.1.0 PM2400H00001234 0 80 1.0.3.0.1.2.2.0 0"));
            Assert.Null(ExitCode("1532 02B4 1.0.1.0.1.2.1.0 PM2320H00001234 0 80 1.0.2.0.1.0.4.0 0"));
        }

        /// <summary>
        /// Hands the form WM_DEVICECHANGE for the HID interface of the device with the given IDs.
        /// </summary>
        private static void DeviceChange(Form form, bool arrival, string ids)
        {
            // The IDs are placed inside an HID interface path, where the listener's pattern finds
            // the VID and PID.
            string name = @"\\?\HID#" + ids + "#7&1&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";
            // A 28-byte header (size, type, reserved and a 16-byte GUID) followed by the UTF-16
            // name and its NUL, two bytes per character.
            IntPtr broadcast = Marshal.AllocHGlobal(28 + 2 * (name.Length + 1));
            try
            {
                for (int i = 0; i < 28; i += 4)
                    Marshal.WriteInt32(broadcast, i, 0);
                Marshal.WriteInt32(broadcast, 0, 28 + 2 * (name.Length + 1));
                // Type 5, the device-interface type, goes at offset 4, where the listener checks
                // it.
                Marshal.WriteInt32(broadcast, 4, 5);
                // The name starts at offset 28, the offset of dbcc_name.
                Marshal.Copy((name + "\0").ToCharArray(), 0, broadcast + 28, name.Length + 1);
                // 0x0219 is WM_DEVICECHANGE, and 0x8000 and 0x8004 are arrival and
                // removal-complete.
                object[] args = { Message.Create(form.Handle, 0x0219, (IntPtr)(arrival ? 0x8000 : 0x8004), broadcast) };
                // WndProc is protected, so it is invoked by reflection, and the message is handled
                // before the call returns.
                typeof(Form_Main).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
            }
            finally
            {
                // The buffer is freed only after WndProc returns, because the handler reads the
                // name from it.
                Marshal.FreeHGlobal(broadcast);
            }
        }

        [Fact]
        public void PlugAndUnplugRecheckOrResetThePageAndTheBootloaderIsLeft()
        {
            OnUi(() =>
            {
                using (Form_Main form = ShowMain())
                {
                    Label current = Get<Label>(form, "label_current_version");
                    Assert.False(current.Visible);

                    // The device list is changed before each message, because the page reads it
                    // when the message arrives.
                    Devices("1532 02B3 1.0.2.0.1.2.1.0 PM2320H00001234 0 80 1.0.3.0.1.2.2.0 0");
                    // An 02B4 arrival leaves the label hidden; only the 02B3 arrival shows the
                    // version.
                    DeviceChange(form, true, "VID_1532&PID_02B4&MI_05");
                    Assert.False(current.Visible);
                    DeviceChange(form, true, "VID_1532&PID_02B3&MI_05");
                    Assert.True(current.Visible);
                    Assert.Equal(ResourceStr.devicever + "1.0.2", current.Text);

                    Devices();
                    // A removal, with the list already empty, hides the version again.
                    DeviceChange(form, false, "VID_1532&PID_02B3&MI_05");
                    Assert.False(current.Visible);

                    Devices("1532 02B3 1.0.2.0.1.2.1.0 PM2320H00001234 0 80 1.0.3.0.1.2.2.0 0 1");
                    // The IDs are in lower case and still match. This arrival must lead to a
                    // single exit-bootloader command for 02B3, as asserted below.
                    DeviceChange(form, true, "vid_1532&pid_110e");
                }
            });
            Assert.Equal("1532:02B3 exit bootloader", DeviceLog().Trim());
        }
    }
}

/*
 * Tests the keyboard side of Form_Main against the simulated device file and its command log. They
 * cover the version check and the boot-device record, the up-to-date and unplugged states, and the
 * full flash sequence up to the congratulation page. They also cover failures and how the page
 * recovers, progress splitting and callback lifetime, and the serial-number range that decides the
 * brightness scaling.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BlackwidowV4Pro75FirmwareUpdater.Localization;
using MelriZa;
using Xunit;

namespace BlackwidowV4Pro75FirmwareUpdater.Tests
{
    public class KeyboardTests : UiTest
    {
        /// <summary>
        /// The keyboard runs 1.0.2 against a 1.0.3 target and has a serial inside the range. Its
        /// fifth field (1) becomes 0 when checked, and its sixth (80) becomes 100 after an update,
        /// as the asserts below show.
        /// </summary>
        private const string OldKeyboard = "1532 02B3 1.0.2.0.1.2.1.0 PM2320H00001234 1 80 1.0.3.0.1.2.2.0 0";

        [Fact]
        public void CheckShowsVersionsWakesTheOledAndRecordsTheBootDevice()
        {
            Devices(OldKeyboard);
            OnUi(() =>
            {
                using (Form_Main form = ShowMain())
                {
                    Assert.Equal(ResourceStr.devicever + "1.0.2", Get<Label>(form, "label_current_version").Text);
                    Assert.Equal(ResourceStr.newver + "1.0.3", Get<Label>(form, "label_target_version").Text);
                    Assert.Equal(ResourceStr.anupdaterequired, Get<Label>(form, "labelPromptMessage").Text);
                    Assert.True(Get<Button>(form, "buttonUpdate").Enabled);
                    // PM2320H00001234 sorts between PM2319H00000000 and PM2341H99999999, so the
                    // flag is set.
                    Assert.True(Common.isSerialNumberInRange);
                }
            });
            // The check alone changed the fifth field from 1 to 0.
            Assert.Contains(" 0 80 ", File.ReadAllText(DevicesFile));
            // The boot device's interface is recorded in lower case with the PID as given.
            Assert.Equal("vid_1532&pid_02B3&mi_05", new CIniFileHandler(Folder + "\\update\\update_config.ini").getIniValue("BOOTDEVICE_INFO", "bootdev_info"));
        }

        [Fact]
        public void UpToDateOrMissingKeyboardNeedsNoUpdate()
        {
            // Current equals target, and PM2400H… sorts after PM2341H99999999, so the serial is
            // outside the range.
            Devices("1532 02B3 1.0.3.0.1.2.2.0 PM2400H00000001 0 80 1.0.3.0.1.2.2.0 0");
            OnUi(() =>
            {
                using (Form_Main form = ShowMain())
                {
                    Assert.Equal(ResourceStr.noupdaterequired, Get<Label>(form, "labelPromptMessage").Text);
                    Assert.Equal(ResourceStr.havelatestfw, Get<Label>(form, "labelPrompt2").Text);
                    Assert.False(Get<Button>(form, "buttonUpdate").Enabled);
                    Assert.True(Get<Button>(form, "buttonCancel").Enabled);
                    Assert.Equal(ResourceStr.back, Get<Button>(form, "buttonCancel").Text);
                    Assert.False(Common.isSerialNumberInRange);
                }
            });
            // With no devices, the page asks for the keyboard and hides the version.
            Devices();
            OnUi(() =>
            {
                using (Form_Main form = ShowMain())
                {
                    Assert.Equal(ResourceStr.connectkb, Get<Label>(form, "labelStep2").Text);
                    Assert.False(Get<Label>(form, "label_current_version").Visible);
                    Assert.False(Get<Button>(form, "buttonUpdate").Enabled);
                }
            });
        }

        [Fact]
        public void UpdateFlashesRyThenNordicResetsScalesAndShowsSuccess()
        {
            Devices(OldKeyboard);
            OnUi(() =>
            {
                // No using block here: on success the form closes itself, which the second Pump
                // waits for.
                Form_Main form = ShowMain();
                Get<Button>(form, "buttonUpdate").PerformClick();
                // Waiting for progress first shows that the update really started before waiting
                // for the close.
                Pump(() => Get<CustomProgressBar.CustomProgressBar>(form, "progressBarupdate").Value > 0);
                Pump(() => form.IsDisposed);
                Assert.Equal(PageIndex.FormCongratulation, Common.NextPage);
            });
            string[] log = File.ReadAllLines(DevicesFile + ".log");
            // Expected order: OLED low power, RY core, mode change, Nordic core, settings reset,
            // then scaling to 100 because the serial is in range.
            Assert.Equal(new[]
            {
                "1532:02B3 oled low power 0",
                "1532:02B3 flash ry_core.enc " + new FileInfo(Common.Info.dev_ry_fw_path).Length + " bytes",
                "1532:02B3 mode 1 0",
                "1532:02B3 flash nordic.hex " + new FileInfo(Common.Info.dev_nor_fw_path).Length + " bytes",
                "1532:02B3 reset user settings",
                "1532:02B3 oled brightness scaling 100",
            }, log);
            Assert.StartsWith("1532 02B3 1.0.3.0.1.2.2.0 PM2320H00001234 0 100 ", File.ReadAllText(DevicesFile));
        }

        [Fact]
        public void ProgressCallbacksRegisteredInlineSurviveACollection()
        {
            Devices("1532 02B3 1.0.2.0.1.2.1.0 PM2320H00001234 0 80 1.0.3.0.1.2.2.0 0 1",
                    "1532 02B4 1.0.1.0.1.0.3.0 000000000000000 0 100 1.0.2.0.1.0.4.0 0");
            // The callbacks are registered in a separate, non-inlined method, so no local in this
            // frame holds the lambdas. After the forced collection, only the interface's own
            // references can keep them alive, and both must still reach 100.
            IxtelinProtocolInterface ixtelin = new IxtelinProtocolInterface();
            int[] seen = new int[2];
            RegisterInline(ixtelin, seen);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Equal(0, ixtelin.update_firmware_process(ixtelin.ConnectDevice("1532", "110E"), "02B3", Common.Info.dev_nor_fw_path));
            Assert.Equal(Result.SUCCESS, ixtelin.update_firmware_process_ex(0x1532, 0x02B4, Common.Info.dongle_nor_fw_path, 3, UpdateType.UpdatetType_FLASH));
            Assert.Equal(new[] { 100, 100 }, seen);
        }

        /// <summary>
        /// NoInlining keeps the lambdas' delegates from staying reachable through this test's
        /// frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RegisterInline(IxtelinProtocolInterface ixtelin, int[] seen)
        {
            ixtelin.update_progress(p => seen[0] = p);
            ixtelin.update_progress_ex(p => seen[1] = p);
        }

        /// <summary>
        /// Clicks Update and closes the update-failed box: whether it showed before the page closed.
        /// </summary>
        private static bool UpdateFails(Form_Main form)
        {
            // A 100 ms timer runs on the UI thread while Pump waits. Any other open form with the
            // page's caption counts as the failure box, and closing it lets the update code go on.
            // Pump stops once the failure has been seen and isUpdating is cleared, or when the
            // page is disposed after a success, so a success cannot hang the test.
            bool failed = false;
            using (Timer watch = new Timer { Interval = 100 })
            {
                watch.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open != form && open.Text == form.Text)
                        {
                            failed = true;
                            open.Close();
                            return;
                        }
                    }
                };
                watch.Start();
                Get<Button>(form, "buttonUpdate").PerformClick();
                Pump(() => (failed && !Get<bool>(form, "isUpdating")) || form.IsDisposed);
            }
            return failed;
        }

        [Fact]
        public void FailedFlashShowsTheFailureAndResetsThePage()
        {
            // The last field set to 1 makes the flash fail: the log records "failed", and the
            // device line keeps 1.0.2.
            Devices("1532 02B3 1.0.2.0.1.2.1.0 PM2320H00001234 0 80 1.0.3.0.1.2.2.0 1");
            OnUi(() =>
            {
                using (Form_Main form = ShowMain())
                {
                    Assert.True(UpdateFails(form));
                    Assert.False(Get<Button>(form, "buttonUpdate").Enabled);
                    Assert.True(Get<Button>(form, "buttonCancel").Enabled);
                    Assert.False(Get<CustomProgressBar.CustomProgressBar>(form, "progressBarupdate").Visible);
                    Assert.Equal(ResourceStr.connectkb, Get<Label>(form, "labelStep2").Text);
                }
            });
            Assert.Contains("flash ry_core.enc 48 bytes failed", DeviceLog());
            Assert.StartsWith("1532 02B3 1.0.2.0.1.2.1.0 ", File.ReadAllText(DevicesFile));

            // An error thrown in the Nordic core's update is a failure too, not a success.
            Devices(OldKeyboard);
            string pid = Common.Info.dev_pid;
            OnUi(() =>
            {
                using (Form_Main form = ShowMain())
                {
                    // An unknown PID makes the Nordic stage throw. The finally restores the real
                    // PID because Common.Info is shared by the other tests.
                    Common.Info.dev_pid = "none";
                    try
                    {
                        Assert.True(UpdateFails(form));
                    }
                    finally
                    {
                        Common.Info.dev_pid = pid;
                    }
                }
            });
        }

        [Fact]
        public void ProgressIsSplitBetweenTheTwoCores()
        {
            OnUi(() =>
            {
                using (Form_Main form = ShowMain())
                {
                    var bar = Get<CustomProgressBar.CustomProgressBar>(form, "progressBarupdate");
                    // The RY stage fills the first half of the bar: its 60 shows as 30.
                    Call(form, "update_process_callback", new ushort[] { 2 }, new ushort[] { 60 });
                    Assert.Equal(30, bar.Value);
                    // The Nordic stage fills the second half: 50 + 60 / 2 = 80.
                    Call(form, "update_progress", 60);
                    Assert.Equal(80, bar.Value);
                    Assert.Equal("80%", Get<Label>(form, "labelUpdateprogress").Text);
                    // With is_dongle_mcu1_update set, update_progress maps to the first half
                    // instead: 60 gives 30.
                    typeof(Form_Main).GetField("is_dongle_mcu1_update", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, true);
                    Call(form, "update_progress", 60);
                    Assert.Equal(30, bar.Value);
                }
            });
        }

        [Fact]
        public void SerialNumberRangeDecidesTheScaling()
        {
            Assert.True(Common.IsSerialNumberInRange(Common.SerialNumberRangeFirst));
            Assert.True(Common.IsSerialNumberInRange(Common.SerialNumberRangeLast));
            Assert.False(Common.IsSerialNumberInRange("PM2319G99999999"));
            Assert.False(Common.IsSerialNumberInRange("PM2341I00000000"));
            Assert.False(Common.IsSerialNumberInRange("PM2320H0000123"));
            // Ex trims NULs first, so "PM2320H0000123\0" becomes 14 characters and fails, while
            // the full 15-character serial passes.
            Assert.True(Common.IsSerialNumberInRangeEx("PM2320H00001234"));
            Assert.False(Common.IsSerialNumberInRangeEx("PM2320H0000123\0"));

            Devices("1532 02B3 1.0.2.0.1.2.1.0 PM2400H00001234 0 80 1.0.3.0.1.2.2.0 0");
            OnUi(() =>
            {
                // For a serial outside the range, FixedScalingWhichNotInRange returns true without
                // sending any scaling command, as the log check below shows.
                using (Form_Main form = ShowMain())
                    Assert.True((bool)Call(form, "FixedScalingWhichNotInRange"));
            });
            Assert.DoesNotContain("scaling", DeviceLog());
        }
    }
}

using System;
using System.IO;
using System.Windows.Forms;
using BlackwidowV4Pro75FirmwareUpdater.Localization;
using MelriZa;
using Xunit;

namespace BlackwidowV4Pro75FirmwareUpdater.Tests
{
    public class KeyboardTests : UiTest
    {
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
                    Assert.True(Common.isSerialNumberInRange);
                }
            });
            Assert.Contains(" 0 80 ", File.ReadAllText(DevicesFile));
            Assert.Equal("vid_1532&pid_02B3&mi_05", new CIniFileHandler(Folder + "\\update\\update_config.ini").getIniValue("BOOTDEVICE_INFO", "bootdev_info"));
        }

        [Fact]
        public void UpToDateOrMissingKeyboardNeedsNoUpdate()
        {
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
                Form_Main form = ShowMain();
                Get<Button>(form, "buttonUpdate").PerformClick();
                Pump(() => Get<CustomProgressBar.CustomProgressBar>(form, "progressBarupdate").Value > 0);
                Pump(() => form.IsDisposed);
                Assert.Equal(PageIndex.FormCongratulation, Common.NextPage);
            });
            string[] log = File.ReadAllLines(DevicesFile + ".log");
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
        public void FailedFlashShowsTheFailureAndResetsThePage()
        {
            Devices("1532 02B3 1.0.2.0.1.2.1.0 PM2320H00001234 0 80 1.0.3.0.1.2.2.0 1");
            string failure = null;
            OnUi(() =>
            {
                using (Form_Main form = ShowMain())
                using (Timer watch = new Timer { Interval = 100 })
                {
                    watch.Tick += (s, e) =>
                    {
                        foreach (Form open in Application.OpenForms)
                        {
                            if (open != form && open.Text == form.Text)
                            {
                                failure = open.Text;
                                open.Close();
                                return;
                            }
                        }
                    };
                    watch.Start();
                    Get<Button>(form, "buttonUpdate").PerformClick();
                    Pump(() => failure != null && !Get<bool>(form, "isUpdating"));
                    Assert.False(Get<Button>(form, "buttonUpdate").Enabled);
                    Assert.True(Get<Button>(form, "buttonCancel").Enabled);
                    Assert.False(Get<CustomProgressBar.CustomProgressBar>(form, "progressBarupdate").Visible);
                    Assert.Equal(ResourceStr.connectkb, Get<Label>(form, "labelStep2").Text);
                }
            });
            Assert.Contains("flash ry_core.enc 48 bytes failed", DeviceLog());
            Assert.StartsWith("1532 02B3 1.0.2.0.1.2.1.0 ", File.ReadAllText(DevicesFile));
        }

        [Fact]
        public void ProgressIsSplitBetweenTheTwoCores()
        {
            OnUi(() =>
            {
                using (Form_Main form = ShowMain())
                {
                    var bar = Get<CustomProgressBar.CustomProgressBar>(form, "progressBarupdate");
                    Call(form, "update_process_callback", new ushort[] { 2 }, new ushort[] { 60 });
                    Assert.Equal(30, bar.Value);
                    Call(form, "update_progress", 60);
                    Assert.Equal(80, bar.Value);
                    Assert.Equal("80%", Get<Label>(form, "labelUpdateprogress").Text);
                    typeof(Form_Main).GetField("is_dongle_mcu1_update", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, true);
                    Call(form, "update_progress", 60);
                    Assert.Equal(30, bar.Value);
                }
            });
        }

        [Fact]
        public void SerialNumberRangeDecidesTheScaling()
        {
            Assert.True(Common.IsSerilanumberInRange(Common.SerialNumberRangeFirst));
            Assert.True(Common.IsSerilanumberInRange(Common.SerialNumberRangeLast));
            Assert.False(Common.IsSerilanumberInRange("PM2319G99999999"));
            Assert.False(Common.IsSerilanumberInRange("PM2341I00000000"));
            Assert.False(Common.IsSerilanumberInRange("PM2320H0000123"));
            Assert.True(Common.IsSerialNumberInRangeEx("PM2320H00001234"));
            Assert.False(Common.IsSerialNumberInRangeEx("PM2320H0000123\0"));

            Devices("1532 02B3 1.0.2.0.1.2.1.0 PM2400H00001234 0 80 1.0.3.0.1.2.2.0 0");
            OnUi(() =>
            {
                using (Form_Main form = ShowMain())
                    Assert.True((bool)Call(form, "FixedScalingWhichNotInRange"));
            });
            Assert.DoesNotContain("scaling", DeviceLog());
        }
    }
}

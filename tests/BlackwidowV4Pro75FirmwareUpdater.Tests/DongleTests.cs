/*
 * Wireless mode with a dongle (02B4) and a keyboard (02B3) on the simulated device list. The main
 * page first reports the dongle. Update flashes its NXP image, then its Nordic image, then resets
 * user settings. Next then moves on to the keyboard, which needs no update. The test also checks
 * the device log and the rewritten device line.
 */
using System.IO;
using System.Windows.Forms;
using BlackwidowV4Pro75FirmwareUpdater.Localization;
using MelriZa;
using Xunit;

namespace BlackwidowV4Pro75FirmwareUpdater.Tests
{
    public class DongleTests : UiTest
    {
        [Fact]
        public void DongleNxpThenNordicAreFlashedThenNextChecksTheKeyboard()
        {
            // The wireless choice is what makes the page start with the dongle rather than the
            // keyboard.
            Common.isWiredKBSel = false;
            Common.isWirelessKBSel = true;
            Devices("1532 02B4 1.0.1.0.1.0.3.0 000000000000000 0 100 1.0.2.0.1.0.4.0 0",
                    "1532 02B3 1.0.3.0.1.2.2.0 PM2320H00001234 0 100 1.0.3.0.1.2.2.0 0");
            OnUi(() =>
            {
                using (Form_Main form = ShowMain())
                {
                    Label current = Get<Label>(form, "label_current_version");
                    Assert.Equal(ResourceStr.dongleversion + "1.0.1", current.Text);
                    Assert.Equal(ResourceStr.newver + "1.0.2", Get<Label>(form, "label_target_version").Text);
                    Assert.Equal(ResourceStr.anupdaterequired, Get<Label>(form, "labelPromptMessage").Text);

                    Button update = Get<Button>(form, "buttonUpdate");
                    update.PerformClick();
                    // Pump keeps processing until the prompt reports that the dongle is updated,
                    // so the asserts after it see the finished update.
                    Pump(() => Get<Label>(form, "labelPromptMessage").Text == ResourceStr.usbdongleupdatedtolatest);
                    Assert.Equal(ResourceStr.dongleversion + "1.0.2", current.Text);
                    Assert.Equal(ResourceStr.letscheckkb, Get<Label>(form, "labelPrompt2").Text);
                    Assert.Equal(ResourceStr.next, update.Text);

                    // The same button, now labelled Next, switches to the keyboard. The keyboard's
                    // current and target versions are equal, so no update is required.
                    update.PerformClick();
                    Assert.Equal(ResourceStr.devicever + "1.0.3", current.Text);
                    Assert.Equal(ResourceStr.noupdaterequired, Get<Label>(form, "labelPromptMessage").Text);
                }
            });
            // The order is part of the rule: NXP before Nordic, then the reset. The sizes come
            // from the images extracted beside the program.
            Assert.Equal(new[]
            {
                "1532:02B4 flash dg_nxp.hex " + new FileInfo(Common.Info.dongle_nxp_fw_path).Length + " bytes",
                "1532:02B4 flash dg_nor.hex " + new FileInfo(Common.Info.dongle_nor_fw_path).Length + " bytes",
                "1532:02B4 reset user settings",
            }, File.ReadAllLines(DevicesFile + ".log"));
            // The dongle line now carries the version that was its target field before the update.
            Assert.StartsWith("1532 02B4 1.0.2.0.1.0.4.0 ", File.ReadAllText(DevicesFile));
        }
    }
}

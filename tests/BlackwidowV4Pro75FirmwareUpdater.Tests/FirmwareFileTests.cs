/*
 * Checks that building Info extracts the four firmware images, with sizes taken from the resource
 * file, and writes the RY image's name into update_config.ini. Also checks that ParseFWFile fails
 * on a missing sector or folder, and that CIniFileHandler writes, reads and lists sections and
 * keys in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using MelriZa;
using Xunit;

namespace BlackwidowV4Pro75FirmwareUpdater.Tests
{
    public class FirmwareFileTests : UiTest
    {
        [Fact]
        public void FirstUseExtractsTheFourImagesAndNamesTheRyImage()
        {
            // Every file except the .ini files is removed, so the images must be written again,
            // and the ini is emptied so the RY name found later is a fresh write.
            string update = Path.Combine(Folder, "update");
            foreach (string file in Directory.GetFiles(update, "*.*"))
                if (!file.EndsWith(".ini"))
                    File.Delete(file);
            File.WriteAllText(Path.Combine(update, "update_config.ini"), "");

            // A new Info, not Common.Info, so that extraction runs again even if the shared
            // instance already exists.
            Info info = new Info();

            ResourceSet resources = new ResourceSet(Path.Combine(Folder, "SelenaUpdater.resources"));
            Assert.Equal(resources.GetString("VID"), info.dev_vid);
            Assert.Equal(resources.GetString("Dongle PID"), info.dongle_pid);
            // dev_ry_version lacks the trailing .0 that the resource string carries.
            Assert.Equal(resources.GetString("RY Core FW Version"), info.dev_ry_version + ".0");
            var images = new Dictionary<string, string>
            {
                { info.dev_nor_fw_path, "Nordic Core FW Size" }, { info.dev_ry_fw_path, "RY Core FW Size" },
                { info.dongle_nxp_fw_path, "Dongle NXP FW Size" }, { info.dongle_nor_fw_path, "Dongle NOR FW Size" },
            };
            foreach (var image in images)
                Assert.Equal(Convert.ToInt64(resources.GetString(image.Value)), new FileInfo(image.Key).Length);

            string ryFile = resources.GetString("RY Core FW File Name");
            // dev_ry_fw_path is joined with backslashes, so this comparison holds only where
            // Path.Combine joins with '/'.
            Assert.Equal(Path.Combine(update, ryFile), info.dev_ry_fw_path.Replace('\\', '/'));
            Assert.Equal(ryFile, new CIniFileHandler(update + "\\update_config.ini").getIniValue("BIN_FILE", "upgrade_file"));
        }

        [Fact]
        public void SectorLoopFailsOnAMissingSectorOrFolder()
        {
            Info info = Common.Info;
            string image = Path.Combine(Path.GetTempPath(), "updater-tests-image.bin");
            // An unknown sector entry fails even though the target folder exists.
            Assert.False(info.ParseFWFile(image, "RY Core FW Size", "No Such FW Sector"));
            // A missing folder fails even when both resource entries exist.
            Assert.False(info.ParseFWFile(Path.Combine(Folder, "no-folder", "x.bin"), "RY Core FW Size", "RY Core FW Sector"));
            // A missing size entry writes an empty image.
            Assert.True(info.ParseFWFile(image + ".empty", "No Such FW Size", "RY Core FW Sector"));
            Assert.Equal(0, new FileInfo(image + ".empty").Length);
        }

        [Fact]
        public void IniValuesRoundTripAndListThroughTheProfileCalls()
        {
            string dir = Path.Combine(Path.GetTempPath(), "updater-tests-ini");
            // The file is deleted first, so values from an earlier run cannot satisfy the asserts.
            // File.Delete does not throw when the file is absent.
            Directory.CreateDirectory(dir);
            File.Delete(Path.Combine(dir, "cfg.ini"));
            CIniFileHandler ini = new CIniFileHandler(dir + "\\cfg.ini");

            Assert.True(ini.setIniValue("BOOTDEVICE_INFO", "bootdev_info", "vid_1532&pid_02B3&mi_05"));
            Assert.True(ini.setIniValue("BIN_FILE", "upgrade_file", "a.enc"));
            // The second write to the same key replaces a.enc, and the key is still listed once.
            Assert.True(ini.setIniValue("BIN_FILE", "upgrade_file", "b.enc"));
            Assert.True(ini.setIniValue("BIN_FILE", "other", "c"));

            Assert.Equal("vid_1532&pid_02B3&mi_05", ini.getIniValue("BOOTDEVICE_INFO", "bootdev_info"));
            // Section and key lookups ignore case.
            Assert.Equal("b.enc", ini.getIniValue("bin_file", "UPGRADE_FILE"));
            // A missing key or a missing section yields an empty string, not null.
            Assert.Equal("", ini.getIniValue("BIN_FILE", "missing"));
            Assert.Equal("", ini.getIniValue("MISSING", "upgrade_file"));
            // getCategories and getKeys are private and reached by reflection. They list sections
            // and keys in the order they were first written.
            Assert.Equal(new[] { "BOOTDEVICE_INFO", "BIN_FILE" }, (List<string>)Call(ini, "getCategories", dir + "\\cfg.ini"));
            Assert.Equal(new[] { "upgrade_file", "other" }, (List<string>)Call(ini, "getKeys", dir + "\\cfg.ini", "BIN_FILE"));
        }
    }
}

using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using MelriZa;

namespace BlackwidowV4Pro75FirmwareUpdater.Tests
{
    /// <summary>
    /// Runs the program's forms on one UI thread, as if started from the exe beside the tests, with
    /// the attached devices written to the stand-in's devices file.
    /// </summary>
    public abstract class UiTest
    {
        [DllImport("__Internal")]
        private static extern int mono_runtime_set_main_args(int argc, string[] argv);

        public static readonly string Folder = Path.GetDirectoryName(typeof(UiTest).Assembly.Location);
        public static readonly string Exe = Path.Combine(Folder, "BlackwidowV4Pro75FirmwareUpdater.exe");
        public static readonly string DevicesFile = Path.Combine(Path.GetTempPath(), "updater-tests-devices.txt");
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static UiTest()
        {
            // Application.ExecutablePath is the first command-line argument: make it the exe, so
            // that the program finds its data files beside it as it does when started.
            mono_runtime_set_main_args(1, new[] { Exe });
            Thread ui = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        protected UiTest()
        {
            Common.NextPage = PageIndex.FormGuide;
            Common.isWiredKBSel = true;
            Common.isWirelessKBSel = false;
            Common.needCloseAnne = true;
            Common.isSerialNumberInRange = false;
            Devices();
        }

        protected static void OnUi(Action test)
        {
            Exception error = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                work.Add(() =>
                {
                    try { test(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.WaitOne();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// One line a device: VID PID version-bytes serial low-power scaling after-flash-bytes fail [boot].
        /// </summary>
        protected static void Devices(params string[] lines)
        {
            File.WriteAllLines(DevicesFile, lines);
            File.Delete(DevicesFile + ".log");
            Environment.SetEnvironmentVariable("STUB_DEVICES", DevicesFile);
        }

        protected static string DeviceLog()
        {
            return File.Exists(DevicesFile + ".log") ? File.ReadAllText(DevicesFile + ".log") : "";
        }

        /// <summary>
        /// Runs the message loop until the condition holds, or fails after the timeout.
        /// </summary>
        protected static void Pump(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("condition not reached");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        protected static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        protected static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        protected static Form_Main ShowMain()
        {
            Form_Main form = new Form_Main();
            form.Show();
            Application.DoEvents();
            return form;
        }
    }
}

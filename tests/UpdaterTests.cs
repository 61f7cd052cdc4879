/*
 * Tests the updater in two ways: as a child mono process whose windows are clicked with xdotool,
 * and in this process through Harness, which runs the form on its own STA thread, sends it
 * device-change messages and reads its controls. The hardware is a temporary folder named by
 * STUB_DEVICES. Attach writes pnp.txt with the PnP entities to report, and what the updater writes
 * for a port lands in a file with that port's name, which the assertions read. Dispose kills
 * leftover programs and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DortaTro.MicroscanPCApplication.Tests
{
    /// <summary>
    /// xUnit builds one instance per test, so each test gets a fresh folder, but STUB_DEVICES is
    /// process-wide, which is why parallel runs are disabled above.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        const string Microscan = @"USB\VID_0F3F&PID_F014\6&2B1C&0&2";
        const string MXL4 = @"USB\VID_0F3F&PID_F026\6&2B1C&0&3";
        const string OtherDevice = "ACPI\\PNP0501\\1\tCommunications Port (COM1)";
        /// <summary>
        /// WriteS19 puts a header line before these four and an end line after them, so the file
        /// has six lines, the count the progress test expects.
        /// </summary>
        static readonly string[] Records = { "S10B10005BA93C9DB0CFF93F50", "S10B1010BF8B4530D8D246DD48", "S10B1020C4EA21BB365BBEEA01", "S208012000AA550102D4" };

        readonly string m_Devices = Path.Combine(Path.GetTempPath(), "updater-" + Guid.NewGuid().ToString("N"));
        readonly List<Process> m_Programs = new List<Process>();

        public UpdaterTests()
        {
            Directory.CreateDirectory(m_Devices);
            // Set in this process too, so forms made here, Harness and the one in
            // GetPortNameByDriverIdReadsThePortNumber, read the same folder.
            Environment.SetEnvironmentVariable("STUB_DEVICES", m_Devices);
        }

        public void Dispose()
        {
            // Kill throws on a process that has already exited, hence the filter.
            foreach (var program in m_Programs.Where(p => !p.HasExited))
                program.Kill();
            Directory.Delete(m_Devices, true);
        }

        string WriteS19(string name, params string[] records)
        {
            string path = Path.Combine(m_Devices, name);
            File.WriteAllLines(path, new[] { "S005000046575D" }.Concat(records).Concat(new[] { "S9031000EC" }));
            return path;
        }

        void Attach(params string[] pnpLines)
        {
            File.WriteAllLines(Path.Combine(m_Devices, "pnp.txt"), pnpLines);
        }

        static void WaitFor(Func<bool> condition, string what)
        {
            // Polls every 100 ms and fails after 30 s; the condition is checked before each sleep,
            // so one that is already true returns at once.
            for (var clock = Stopwatch.StartNew(); !condition(); Thread.Sleep(100))
                if (clock.Elapsed.TotalSeconds > 30)
                    Assert.Fail("timed out waiting for " + what);
        }

        // The program as a user starts it, in a child process on the same display.
        Process Start(string devices, params string[] args)
        {
            var start = new ProcessStartInfo("mono", string.Join(" ", new[] { Path.Combine(Path.GetDirectoryName(typeof(UpdaterTests).Assembly.Location), "MicroscanPCApplication.exe") }.Concat(args).Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false
            };
            // Otherwise the child would inherit the variable set in the constructor; with devices
            // null it runs without one and sees no hardware.
            start.EnvironmentVariables.Remove("STUB_DEVICES");
            if (devices != null)
                start.EnvironmentVariables["STUB_DEVICES"] = devices;
            m_Programs.Add(Process.Start(start));
            return m_Programs.Last();
        }

        static string Xdotool(string args)
        {
            using (var xdotool = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = xdotool.StandardOutput.ReadToEnd();
                xdotool.WaitForExit();
                return output.Trim();
            }
        }

        static string WaitForWindow(string name)
        {
            string id = "";
            // xdotool prints one id per line, or nothing when no window matches; ^ and $ anchor
            // the name so only an exact match counts, and the first id is used.
            WaitFor(() => (id = Xdotool("search --onlyvisible --name \"^" + name + "$\"").Split('\n')[0]) != "", "a window named " + name);
            return id;
        }

        static void Click(string name)
        {
            Xdotool("mousemove --window " + WaitForWindow(name) + " 10 10 click 1");
        }

        static int ExitCode(Process program)
        {
            Assert.True(program.WaitForExit(30000), "the program did not exit");
            return program.ExitCode;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void WithNoDeviceItWaitsAndCancelExitsWithOne(bool otherDeviceListed)
        {
            if (otherDeviceListed)
                Attach(OtherDevice);
            // With false the child gets no STUB_DEVICES at all; with true its pnp.txt lists only a
            // non-updater entity. Both must end in waiting.
            var program = Start(otherDeviceListed ? m_Devices : null, WriteS19("fw.s19", Records));
            WaitForWindow("Waiting for device - currently disconnected.");
            Click("OK");
            Thread.Sleep(1000);
            WaitForWindow("Connect Device");
            // Cancel in the Connect Device window ends the program with return code 1, and no port
            // file may exist.
            Click("Cancel");
            Assert.Equal(1, ExitCode(program));
            Assert.Empty(Directory.GetFiles(m_Devices, "COM*"));
        }

        [Fact]
        public void WithNoArgumentItShowsTheErrorAndCloses()
        {
            // Started without the S19 path: OK dismisses the error window and the exit code is 0.
            var program = Start(m_Devices);
            WaitForWindow("Firmware Update");
            Click("OK");
            Assert.Equal(0, ExitCode(program));
        }

        /// <summary>
        /// The header depends on device and file name: the Microscan ID gives original=1 and MXL4
        /// gives original=0, Test.s19 gives type=1, and the non-ASCII name gives type=0.
        /// </summary>
        [Theory]
        [InlineData(Microscan, "COM3", "fw.s19", "original=1 type=0")]
        [InlineData(MXL4, "COM12", "fw.s19", "original=0 type=0")]
        [InlineData(Microscan, "COM3", "Test.s19", "original=1 type=1")]
        [InlineData(Microscan, "COM3", "Prüfung.s19", "original=1 type=0")]
        public void ItWritesTheFileToTheListedDevice(string deviceID, string port, string fileName, string header)
        {
            // The entity name ends in the port in parentheses, and the output file is named after
            // that port.
            Attach(OtherDevice, deviceID + "\tUSB Serial Device (" + port + ")");
            var program = Start(m_Devices, WriteS19(fileName, Records));
            WaitForWindow("Update Complete");
            // A header line, then one line per data record with its address and data, without
            // type, length or checksum; the S19 header and end lines produce none.
            Assert.Equal(new[] { header, "1000 5BA93C9DB0CFF93F", "1010 BF8B4530D8D246DD", "1020 C4EA21BB365BBEEA", "012000 AA550102" },
                File.ReadAllLines(Path.Combine(m_Devices, port)));
            Click("OK");
            Assert.Equal(0, ExitCode(program));
        }

        [Fact]
        public void AWrongChecksumFailsAndCancelExitsWithItsCode()
        {
            Attach(Microscan + "\tUSB Serial Device (COM3)");
            // The first record's last hex digit, part of its checksum, becomes B, so the checksum
            // no longer matches; the update fails and Cancel exits with code 3.
            var program = Start(m_Devices, WriteS19("fw.s19", Records[0].Substring(0, Records[0].Length - 1) + "B"));
            WaitForWindow("Update Failed");
            Click("Cancel");
            Assert.Equal(3, ExitCode(program));
        }

        // The form in this process, made and run as Program does, with WM_DEVICECHANGE sent as Windows would.
        class Harness : MicroScanPCApplication
        {
            public void DeviceChange(int change, string devicePath)
            {
                // dbcc_name is padded with NULs to the 255 elements the fixed array must have, or
                // StructureToPtr would reject it.
                var deviceInterface = new MICROSCANDetector.DEV_BROADCAST_DEVICEINTERFACE1
                {
                    dbcc_size = Marshal.SizeOf(typeof(MICROSCANDetector.DEV_BROADCAST_DEVICEINTERFACE1)),
                    dbcc_devicetype = 5,
                    dbcc_classguid = MICROSCANDetector.GUID_DEVINTERFACE_HID,
                    dbcc_name = devicePath.PadRight(255, '\0').ToCharArray()
                };
                IntPtr buffer = Marshal.AllocHGlobal(deviceInterface.dbcc_size);
                Marshal.StructureToPtr(deviceInterface, buffer, false);
                var message = Message.Create(IntPtr.Zero, 537, (IntPtr)change, buffer);
                // Invoke runs WndProc on the UI thread and returns only after it has finished, so
                // the buffer is freed only after the handler is done reading lParam.
                Invoke((MethodInvoker)(() => WndProc(ref message)));
                Marshal.FreeHGlobal(buffer);
            }

            public string Read(string control)
            {
                // Controls may only be read on the thread that owns them; "title" means the form's
                // caption, and any other value is a control name searched through all nested
                // controls.
                return (string)Invoke((Func<string>)(() => control == "title" ? Text : Controls.Find(control, true)[0].Text));
            }

            // Windows sends no arrival while a device check still runs (that check would abort the next one),
            // and the form is closed once its device check and update have ended.
            public void WaitForThreads()
            {
                foreach (string thread in new[] { "microScanDeviceConnected", "writeS19FiletoDevice" })
                {
                    var field = typeof(MicroScanPCApplication).GetField(thread, BindingFlags.NonPublic | BindingFlags.Instance);
                    // A null field, a thread never started, counts as ended.
                    WaitFor(() => !(((Thread)field.GetValue(this))?.IsAlive ?? false), thread + " to end");
                }
            }

            public void UseFile(string path)
            {
                // Stores the path in the form's private file-name field in whatever form the
                // form's own convertStringToByteArray makes of it.
                typeof(MicroScanPCApplication).GetField("S19Filename", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this,
                    typeof(MicroScanPCApplication).GetMethod("convertStringToByteArray", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, new object[] { path }));
            }
        }

        static void WithForm(Action<Harness> job)
        {
            Harness form = null;
            var shown = new ManualResetEvent(false);
            // The form runs its own message loop on this STA thread, while the test thread drives
            // it through Invoke.
            var ui = new Thread(() =>
            {
                form = new Harness();
                // The handle is created before Run, as Program does, for the same reason given
                // there.
                IntPtr handle = form.Handle;
                form.Shown += (sender, e) => shown.Set();
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(shown.WaitOne(30000), "the form did not open");
            try
            {
                form.WaitForThreads();
                job(form);
            }
            finally
            {
                // Runs even when the job fails, so no update thread is still writing into the
                // folder that Dispose deletes; Close ends Run, which lets Join return.
                form.WaitForThreads();
                form.Invoke((MethodInvoker)(() => { form.Hide(); form.Close(); }));
                ui.Join();
            }
        }

        const int Arrival = 0x8000, RemoveComplete = 0x8004;
        const string MXL4Interface = @"\\?\HID#VID_0F3F&PID_F026#7&1A2B3C&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";
        const string MicroscanInterface = @"\\?\HID#VID_0F3F&PID_F014#7&1A2B3C&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}";

        [Fact]
        public void AnArrivingDeviceIsRegisteredAndWrittenWithProgress()
        {
            WithForm(form =>
            {
                Assert.Equal("Please switch the Microscan device to Application Update mode. ", form.Read("txtMicroScanDetails"));
                Assert.False((bool)form.Invoke((Func<bool>)(() => form.Controls.Find("btnOK", true)[0].Enabled)));
                var progress = new List<string>();
                // Subscribed on the UI thread; each label change records the label text and the
                // bar value at that moment.
                form.Invoke((MethodInvoker)(() => form.Controls.Find("lblStatus", true)[0].TextChanged +=
                    (sender, e) => progress.Add(((Control)sender).Text + "@" + ((ProgressBar)form.Controls.Find("pbFirmWareUpdate", true)[0]).Value)));
                form.UseFile(WriteS19("fw.s19", Records));
                Attach(MXL4 + "\tUSB Serial Device (COM12)");

                form.DeviceChange(Arrival, MXL4Interface);

                WaitFor(() => form.Read("title") == "Update Complete", "the update to end");
                Assert.Equal("original=0 type=0", File.ReadLines(Path.Combine(m_Devices, "COM12")).First());
                // Six lines are written, counting header and end; 33 and 83 are 2/6 and 5/6 in
                // whole percent, so the bar is one line behind the label's count when the label
                // changes.
                Assert.Contains("3/6 records written@33", progress);
                Assert.Contains("6/6 records written@83", progress);
            });
        }

        [Fact]
        public void AFailedUpdateFallsBackToWaitingOnRetryOrRemoval()
        {
            WithForm(form =>
            {
                // The file does not exist, so the update fails with the text for code 1.
                form.UseFile(Path.Combine(m_Devices, "missing.s19"));
                Attach(Microscan + "\tUSB Serial Device (COM3)");
                form.DeviceChange(Arrival, MicroscanInterface);
                WaitFor(() => form.Read("title") == "Update Failed", "the update to fail");
                Assert.Equal(Errorhandler.GetErrornames(1), form.Read("txtMicroScanDetails"));

                // OK after a failure goes back to waiting: the title is Connect Device and OK's
                // Tag is OK.
                form.Invoke((MethodInvoker)(() => ((Button)form.Controls.Find("btnOK", true)[0]).PerformClick()));
                WaitFor(() => form.Read("lblStatus") == "Waiting for device - currently disconnected.", "the waiting texts");
                Assert.Equal("Connect Device", form.Read("title"));
                Assert.Equal("OK", form.Invoke((Func<object>)(() => form.Controls.Find("btnOK", true)[0].Tag)));
                form.WaitForThreads();

                form.DeviceChange(RemoveComplete, MicroscanInterface);
                form.DeviceChange(Arrival, MicroscanInterface);
                WaitFor(() => form.Read("title") == "Update Failed", "the update to fail again");
                // Removing the device while the failure is shown also goes back to waiting.
                form.DeviceChange(RemoveComplete, MicroscanInterface);
                WaitFor(() => form.Read("lblStatus") == "Waiting for device - currently disconnected.", "the waiting texts");
                Assert.Equal("Connect Device", form.Read("title"));
            });
        }

        [Fact]
        public void APortThatDoesNotOpenIsGivenUpAndTheNextProductIsWrittenAsItself()
        {
            WithForm(form =>
            {
                Attach(MXL4 + "\tUSB Serial Device (COM12)");
                // A directory named COM12 sits where the port file would go, so the port does not
                // open and the form waits again.
                Directory.CreateDirectory(Path.Combine(m_Devices, "COM12"));
                form.DeviceChange(Arrival, MXL4Interface);
                form.WaitForThreads();
                Assert.Equal("Waiting for device - currently disconnected.", form.Read("lblStatus"));

                form.DeviceChange(RemoveComplete, MXL4Interface);
                form.UseFile(WriteS19("fw.s19", Records));
                Attach(Microscan + "\tUSB Serial Device (COM3)");
                // The next device gets its own original=1 header, not the MXL4's.
                form.DeviceChange(Arrival, MicroscanInterface);
                WaitFor(() => form.Read("title") == "Update Complete", "the update to end");
                Assert.Equal("original=1 type=0", File.ReadLines(Path.Combine(m_Devices, "COM3")).First());
            });
        }

        [Theory]
        [InlineData("COM3", 3)]
        [InlineData("COM12", 12)]
        [InlineData("COM123", 123)]
        [InlineData(null, 0)]
        public void GetPortNameByDriverIdReadsThePortNumber(string port, int expected)
        {
            Attach(port == null ? new[] { OtherDevice } : new[] { OtherDevice, Microscan + "\tUSB Serial Device (" + port + ")" });
            int portNumber = 0;
            string deviceID = null;
            using (var form = new MicroScanPCApplication())
                Assert.Equal(port == null ? 1 : 0, form.GetPortNameByDriverId(ref portNumber, ref deviceID));
            Assert.Equal(expected, portNumber);
        }

        [Fact]
        public void ErrorTextsDifferForEachCodeAndNameAnUnknownCode()
        {
            var texts = new[] { 1, 2, 3, 4 }.Select(Errorhandler.GetErrornames).ToList();
            // Codes 1 to 4 need four non-empty, distinct texts; 99 falls to the default case,
            // whose text contains the number.
            Assert.Equal(4, texts.Where(t => !string.IsNullOrEmpty(t)).Distinct().Count());
            Assert.Contains("99", Errorhandler.GetErrornames(99));
        }
    }
}

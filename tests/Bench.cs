/*
 * Harness for the xunit tests, which all drive frmMain through its static members, so parallel
 * runs are switched off for the assembly. Bench resets that static state, copies the shipped
 * config.ini beside the test exe, shows a new frmMain and stops its timers, so each test steps the
 * machine by hand. Dispose closes the serial ports and the form before the next Bench. Call, Press
 * and Dialogs reach private handlers, keystrokes and message boxes, and Pty supplies a
 * pseudo-terminal pair whose slave path serves as the program's serial port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValneVik.Tests
{
    /// <summary>
    /// Starts the program as its exe does: a new frmMain shown, so frmMain_Load reads config.ini
    /// from the folder of the running exe. The static state that one process start would leave
    /// fresh is cleared first.
    /// </summary>
    public sealed class Bench : IDisposable
    {
        public readonly frmMain Main;
        public static string Dir => Application.StartupPath;

        /// <summary>
        /// Passing false keeps the config.ini that a previous Bench saved, which the settings
        /// round-trip test relies on.
        /// </summary>
        public Bench(bool shippedConfig = true)
        {
            Directory.SetCurrentDirectory(Dir);
            // Creates a folder literally named b: under Dir, where the marking tests read
            // RemoteCMD.txt.
            Directory.CreateDirectory("b:");
            if (shippedConfig) File.Copy(Path.Combine(Dir, "shipped", "config.ini"), Path.Combine(Dir, "config.ini"), true);
            foreach (var queue in new[] { frmMain.PLC9899, frmMain.PLC100101, frmMain.PLC102103, frmMain.PLC104105 }) queue.Clear();
            frmMain.A2DCHANNEL = new decimal[200];
            frmMain.PLC_RAM = new byte[0xFFFF];
            frmMain.SendToLeak.Clear();
            frmMain.SendToMarker.Clear();
            frmMain.MarkerQueue.Clear();
            frmMain.MarkerIsBusy = false;
            frmMain.MarkerAway = false;
            frmMain.Relays = 0;
            frmMain.CurveCoff = 10000;
            frmMain.ReportFileName = Path.Combine(Dir, "Leak Report", "Leaks ");
            // Show raises frmMain_Load, which reads config.ini, so the statics above must be reset
            // before this line.
            Main = new frmMain();
            Main.Show();
            // The timers are turned off only after Show, so tests advance steps with GotoNextStep
            // and run MainTimer_Tick themselves.
            frmMain.MainTimer.Enabled = false;
            Main.RS485Timer.Enabled = false;
        }

        public static string Config => File.ReadAllText(Path.Combine(Dir, "config.ini"));

        public static object Call(object target, string method, params object[] args)
        {
            // A Type target calls a static method with a null instance; GetMethod given a name
            // alone throws AmbiguousMatchException when that name is overloaded.
            var type = target as Type ?? target.GetType();
            var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            return type.GetMethod(method, flags).Invoke(target is Type ? null : target, args);
        }

        /// <summary>
        /// OnKeyPress is protected, so it is called by reflection; it raises the KeyPress handlers
        /// the way a typed key would.
        /// </summary>
        public static void Press(Control control, char key) => Call(control, "OnKeyPress", new KeyPressEventArgs(key));

        /// <summary>Runs the action, closes each message box it shows and returns their texts.</summary>
        public static List<string> Dialogs(Action action)
        {
            var shown = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            // The Windows Forms timer ticks on this thread, also while MessageBox.Show runs its
            // modal loop, so a box the action opens is found and closed within about 100 ms.
            timer.Tick += (s, e) =>
            {
                // ToList copies the matches, because Close changes OpenForms during the loop.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    shown.Add(box.Text);
                    box.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return shown;
        }

        public void Dispose()
        {
            frmMain.MainTimer.Enabled = false;
            frmMain.RS232.Close();
            frmMain.RS232Marker.Close();
            Main.Close();
            Main.Dispose();
        }
    }

    /// <summary>A pseudo-terminal pair: the program opens the slave path as its serial port.</summary>
    public sealed class Pty : IDisposable
    {
        [DllImport("libc")] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern int write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc")] static extern int fcntl(int fd, int cmd, int arg);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int action, byte[] termios);

        private readonly int master, slave;
        public readonly string Path;

        public Pty()
        {
            master = posix_openpt(2 | 0x100);
            grantpt(master);
            unlockpt(master);
            // ptsname gives the slave device path, which tests hand to frmMain as a port name.
            Path = Marshal.PtrToStringAnsi(ptsname(master));
            slave = open(Path, 2 | 0x100);
            var termios = new byte[256];
            tcgetattr(slave, termios);
            // Raw mode passes bytes through with no echo or line translation.
            cfmakeraw(termios);
            tcsetattr(slave, 0, termios);
            fcntl(master, 4, 0x800);
        }

        public byte[] ReadAll()
        {
            // Waits 200 ms for the program's writes, then drains the master until read returns
            // zero or less.
            Thread.Sleep(200);
            var all = new MemoryStream();
            var buffer = new byte[4096];
            int n;
            while ((n = read(master, buffer, (IntPtr)buffer.Length)) > 0) all.Write(buffer, 0, n);
            return all.ToArray();
        }

        public void Write(string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            write(master, bytes, (IntPtr)bytes.Length);
            Thread.Sleep(200);
        }

        public void Dispose()
        {
            close(slave);
            close(master);
        }
    }
}

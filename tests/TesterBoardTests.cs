/*
 * Checks frmMain's handling of the tester board: loading config at start, parsing incoming data
 * frames, queuing outgoing frames, serial output through a pseudo-terminal, and turning PLC key
 * bits into start and stop flags. Frames are built here with the same checksum the code under test
 * expects, so good and bad checksums can both be produced. Each test works inside a Bench and
 * reads frmMain's static state directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace ValneVik.Tests
{
    public class TesterBoardTests
    {
        // The stand-in's rule for a frame's checksum: byte sum mod 256, upper-case hex, no padding.
        static string Sum(string text) => (text.Sum(c => (int)c) & 0xff).ToString("X");

        /// <summary>
        /// The checksum covers the fixed prefix and the data. The frame ends with a single CR.
        /// </summary>
        static string Packet(string data) => "0366r00600A" + data + Sum("0366r00600A" + data) + "\r";

        [Fact]
        public void Start_LoadsConfigAndWritesTodaysReportHeaderOnce()
        {
            if (Directory.Exists(Path.Combine(Bench.Dir, "Leak Report"))) Directory.Delete(Path.Combine(Bench.Dir, "Leak Report"), true);
            // A new day's start moves PLT.pdb over a PLTT.pdb left from an earlier one.
            File.WriteAllText(Path.Combine(Bench.Dir, "PLT.pdb"), "");
            File.WriteAllText(Path.Combine(Bench.Dir, "PLTT.pdb"), "");
            Bench first = null;
            // The first start runs inside Bench.Dialogs, so any dialog raised while it loads
            // config or moves the files is caught and checked below.
            var dialogs = Bench.Dialogs(() => first = new Bench());
            // Both files are removed before the assertions, so later tests do not see them.
            File.Delete(Path.Combine(Bench.Dir, "PLT.pdb"));
            File.Delete(Path.Combine(Bench.Dir, "PLTT.pdb"));
            using (first)
            {
                Assert.Empty(dialogs);
                Assert.Equal(16, frmMain.PLC9899.Count);
                Assert.Equal(2, frmMain.NozzelsQty);
                Assert.Equal(4000m, frmMain.LowLimit);
                Assert.Equal(55000m, frmMain.HighTopLimit);
                Assert.Equal("/tmp/plt-tester", frmMain.ComPort);
                Assert.Equal(frmMain.ActiveTestColor, frmMain.BtnLow.BackColor);
                Assert.Equal("000", frmMain.ManufacturePass);
            }
            // A second start in the same session shares the report file name. Counting the header
            // occurrences, pieces minus one, shows it was written only once.
            using (new Bench()) { }
            string report = File.ReadAllText(frmMain.ReportFileName);
            Assert.Equal(1, report.Split(new[] { "RalriTor Leak Reports" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void DataPacket_FillsPlcRamAndChannelSums_AndABadChecksumChangesNothing()
        {
            using (new Bench())
            {
                // The words after "0001" are 0x9C40 = 40000, 0x0FA0 = 4000 and 0x5DC0 = 24000.
                string data = "0001" + "9C40" + "0FA0" + "5DC0" + "0000";
                Assert.True(frmMain.ProcessDataPacket(Packet(data)));
                // Sending the same frame twice shows that channel values add up: each expected
                // channel value is twice one frame's value.
                Assert.True(frmMain.ProcessDataPacket(Packet(data)));
                Assert.Equal(1, frmMain.PLC_RAM[97]);
                Assert.Equal(2 * 40000m, frmMain.A2DCHANNEL[98]);
                Assert.Equal(2 * 4000m, frmMain.A2DCHANNEL[100]);
                Assert.Equal(2 * 24000m, frmMain.A2DCHANNEL[102]);

                // The first 31 characters are the prefix (11) plus the data (20). Cutting there
                // and adding "00" keeps the frame shape but replaces its checksum.
                string bad = Packet("0002" + "0000" + "0000" + "0000" + "0000").Substring(0, 31) + "00\r";
                // The frame is still accepted, yet its "0002" word must not reach PLC_RAM and no
                // channel may change.
                Assert.True(frmMain.ProcessDataPacket(bad));
                Assert.Equal(1, frmMain.PLC_RAM[97]);
                Assert.Equal(2 * 40000m, frmMain.A2DCHANNEL[98]);
                // Too short a frame is refused outright.
                Assert.False(frmMain.ProcessDataPacket("0366r0060"));
            }
        }

        [Fact]
        public void OutRelays_QueuesTheRelayWordFrameWithItsChecksum()
        {
            using (new Bench())
            {
                frmMain.SendToLeak.Clear();
                frmMain.OutRelays(0x0182);
                string frame = frmMain.SendToLeak.Last();
                // The relay word goes into the frame as four upper-case hex digits. Outgoing
                // frames end in CR LF, not CR alone.
                Assert.StartsWith("6603r002A020182", frame);
                Assert.Equal("6603r002A020182" + Sum("6603r002A020182") + "\r\n", frame);
            }
        }

        [Fact]
        public void Online_QueuesThePlcHotResetFrameWhileThePortIsOpen()
        {
            using (var bench = new Bench())
            using (var pty = new Pty())
            {
                frmMain.ComPort = pty.Path;
                // SetRS232 must open the pseudo-terminal named in ComPort before frames can be
                // sent.
                Assert.True(frmMain.SetRS232());
                frmMain.SendToLeak.Clear();
                frmMain.Online_Click(null, null);
                string reset = "6603r002F0101" + Sum("6603r002F0101") + "\r\n";
                Assert.Equal(reset, frmMain.SendToLeak.Single());
                // Three ticks of the RS485 timer are enough for the queued reset frame to reach
                // the pty byte for byte.
                for (int i = 0; i < 3; i++) Bench.Call(bench.Main, "RS485Timer_Tick", null, EventArgs.Empty);
                Assert.Equal(reset, System.Text.Encoding.ASCII.GetString(pty.ReadAll()));
            }
        }

        [Fact]
        public void Keys_StartOnRisingEdge_StopOnFallingEdge_LinkedStartsEveryNozzle()
        {
            using (new Bench())
            {
                var n = frmMain.Nozzels;
                // The first call records the current key state as the previous one. Any stop flags
                // it raised are cleared so only later edges are tested.
                frmMain.ProcessCmdKeys();
                n[0].BtnStopClicked = n[1].BtnStopClicked = false;

                frmMain.PLC_RAM[97] = 0x01 | 0x10;
                frmMain.ProcessCmdKeys();
                // Bit 0x10 is set too, yet nozzle 1 must not start.
                Assert.True(n[0].BtnStartClicked);
                Assert.False(n[1].BtnStartClicked);
                n[0].BtnStartClicked = false;
                // The bits are unchanged, so there is no edge: no new start and no stop.
                frmMain.ProcessCmdKeys();
                Assert.False(n[0].BtnStartClicked);
                Assert.False(n[0].BtnStopClicked);

                frmMain.PLC_RAM[97] = 0x00;
                frmMain.ProcessCmdKeys();
                Assert.True(n[0].BtnStopClicked);

                frmMain.IsLinkedTests = true;
                // The rising edge from 0 to 0x01 starts every nozzle while linked tests are on.
                frmMain.PLC_RAM[97] = 0x01;
                frmMain.ProcessCmdKeys();
                Assert.True(n[0].BtnStartClicked && n[1].BtnStartClicked);
            }
        }

        [Fact]
        public void Tick_GoesOnWhileTheFailCountBoxIsEmpty()
        {
            using (var bench = new Bench())
            {
                frmMain.txtFail.Text = "";
                // An empty fail-count box must not make the tick raise a dialog.
                Assert.Empty(Bench.Dialogs(() => Bench.Call(bench.Main, "MainTimer_Tick", null, EventArgs.Empty)));
                frmMain.MainTimer.Enabled = false;
                Assert.False(frmMain.timerflag);
            }
        }

        [Fact]
        public void Keys_ProximityStartsOncePartHasLeftTheSensorForMoreThan300ms()
        {
            using (new Bench())
            {
                var n = frmMain.Nozzels;
                n[0].ProxyStart = true;
                // The proximity start is tested with only V9 set in the relay word.
                frmMain.Relays = n[0].V9;
                frmMain.PLC_RAM[97] = 0x01;
                frmMain.ProcessCmdKeys();
                Assert.False(n[0].BtnStartClicked);
                frmMain.PLC_RAM[97] = 0x00;
                frmMain.ProcessCmdKeys();
                Assert.False(n[0].BtnStartClicked);
                // 350 ms is just over the 300 ms the part must be away from the sensor. The start
                // appears only on the call after that.
                Thread.Sleep(350);
                frmMain.ProcessCmdKeys();
                Assert.True(n[0].BtnStartClicked);
            }
        }
    }
}

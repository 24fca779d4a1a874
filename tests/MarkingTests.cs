/*
 * Tests the marker path through a Pty whose slave path is set as the marker port. The tests cover
 * a queued mark sent on a timer tick, the marker's answers read by RS232Incom, manual and
 * mark-only marks, and the stop button that empties the queue.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace ValneVik.Tests
{
    public class MarkingTests
    {
        [Fact]
        public void QueuedMark_SendsFramesAndText_AnswerStepsTheSerialStopsTheNozzleAndParksThePen()
        {
            using (var bench = new Bench())
            using (var marker = new Pty())
            {
                frmMain.ComPortMarker = marker.Path;
                Assert.True(frmMain.SetRS232Marker());
                File.Delete(Path.Combine(Bench.Dir, "b:", "RemoteCMD.txt"));
                frmMain.Nozzels[0].Barcode = "PLT1-0099";
                frmMain.MarkItQueue(0, false);
                Assert.Single(frmMain.MarkerQueue);

                // One tick takes the queued mark and sends it, and the timer is switched off right
                // after.
                Bench.Call(bench.Main, "MainTimer_Tick", null, EventArgs.Empty);
                frmMain.MainTimer.Enabled = false;
                byte[] sent = marker.ReadAll();
                // The output opens with two frames that each begin with 6 and end with 13,
                // carrying SerNoSpeed and SERNO_FEEDBACK, then a frame carrying SERNO_X0_FLACK,
                // and it ends with the barcode and a carriage return.
                Assert.Equal(new byte[] { 6, 0, 0, 93, (byte)frmMain.SerNoSpeed, 13, 6, 0, 0, frmMain.SERNO_FEEDBACK, (byte)'1', 13 }, sent.Take(12));
                Assert.Equal(new byte[] { 6, 161, 0, frmMain.SERNO_X0_FLACK }, sent.Skip(12).Take(4));
                Assert.EndsWith("PLT1-0099\r", Encoding.ASCII.GetString(sent));
                Assert.Contains("$F1$=PLT1-0099", File.ReadAllText(Path.Combine(Bench.Dir, "b:", "RemoteCMD.txt")));
                Assert.True(frmMain.MarkerIsBusy);

                frmMain.txtBarcode.Text = "PLT1-0099";
                // The +=1 answer advances the serial in the barcode box from 0099 to 0100, stops
                // nozzle 0 and frees the marker.
                marker.Write("+=1");
                frmMain.RS232Incom();
                Assert.Equal("PLT1-0100", frmMain.txtBarcode.Text);
                Assert.True(frmMain.Nozzels[0].BtnStopClicked);
                Assert.False(frmMain.MarkerIsBusy);
                // Freeing the marker queues one more mark, for nozzle -1, whose text is spaces
                // ending in a dot.
                var park = frmMain.MarkerQueue.Single();
                Assert.Equal("-1", park.MarkerNozzelNo);
                Assert.Equal("            .", park.MarkerString);

                // A frame of another type is stepped over; the type 0 frame after it writes the marker's RAM.
                marker.Write("\x06\x01\x00\x31\x05" + "\x06\x00\x00\x31\x07");
                // The read runs on a background thread with a 5 s join, so a read that never
                // returns fails the test instead of hanging it.
                var reader = new Thread(frmMain.RS232Incom) { IsBackground = true };
                reader.Start();
                Assert.True(reader.Join(5000));
                Assert.Equal(7, frmMain.Marker_RAM[0x31]);
            }
        }

        [Fact]
        public void ManualMark_MarksTheBarcodeBox_AndAutoStartPicksANozzleInRange()
        {
            using (var bench = new Bench())
            {
                frmMain.txtBarcode.Text = "PLT1-0007";
                frmMain.Nozzels[0].Barcode = "OLD";
                Bench.Call(bench.Main, "BtnMark_Click", null, EventArgs.Empty);
                // BtnMark marks the text of the barcode box, not the nozzle's own barcode.
                Assert.Equal("PLT1-0007", frmMain.MarkerQueue.Single().MarkerString);

                frmMain.CBAutoStart.Checked = true;
                // Twelve marks about 83 ms apart span roughly a second, and the test accepts
                // either nozzle being started.
                for (int i = 0; i < 12; i++)
                {
                    frmMain.MarkIt(0, "X");
                    System.Threading.Thread.Sleep(83);
                }
                Assert.True(frmMain.Nozzels[0].BtnStartClicked || frmMain.Nozzels[1].BtnStartClicked);
            }
        }

        [Fact]
        public void MarkOnlyStart_QueuesTheNozzlesBarcodeAndRunsNoTest()
        {
            using (var bench = new Bench())
            {
                bench.Main.CBMarkOnly.Checked = true;
                frmMain.Nozzels[0].Barcode = "PLT1-0042";
                // In mark-only mode, starting the nozzle queues its barcode for marking and runs
                // no test.
                Bench.Call(bench.Main, "NozzelsStart_Click", 0);
                Assert.False(frmMain.Nozzels[0].Starts);
                var mark = frmMain.MarkerQueue.Single();
                Assert.Equal("0", mark.MarkerNozzelNo);
                Assert.Equal("PLT1-0042", mark.MarkerString);
            }
        }

        [Fact]
        public void MarkerStop_DropsTheWaitingMarks_SoTheTickSendsNothing()
        {
            using (var bench = new Bench())
            using (var marker = new Pty())
            {
                frmMain.ComPortMarker = marker.Path;
                Assert.True(frmMain.SetRS232Marker());
                frmMain.MarkItQueue(0, false);
                frmMain.MarkItQueue(0, false);
                frmMain.MarkerIsBusy = true;
                bench.Main.BtnStopMarker.PerformClick();
                Assert.Empty(frmMain.MarkerQueue);
                Assert.Equal("", frmMain.sbQueue.Text);

                // A tick after the stop finds nothing to send, so the pty reads empty.
                Bench.Call(bench.Main, "MainTimer_Tick", null, EventArgs.Empty);
                frmMain.MainTimer.Enabled = false;
                Assert.Empty(marker.ReadAll());
            }
        }
    }
}

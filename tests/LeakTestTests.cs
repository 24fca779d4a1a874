/*
 * Tests the leak-test cycle of frmMain one step at a time. With Bench's timers off, each test
 * calls GotoNextStep, feeds DetectionSamples or calls ShowLeak itself, then checks the nozzle's
 * texts, relays, results and counters. Later tests cover stopping, barcode entry, saving settings
 * and pressure-unit conversion, each on a fresh Bench.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ValneVik.Tests
{
    public class LeakTestTests
    {
        /// <summary>
        /// NozzelsStart_Click is private, so it is called by reflection with the nozzle index.
        /// </summary>
        static void StartNozzle(Bench bench, int n) => Bench.Call(bench.Main, "NozzelsStart_Click", n);

        [Fact]
        public void Cycle_WalksTheSelectedTestsStepsThenReportsAndCountsAGoodPart()
        {
            using (var bench = new Bench())
            {
                // The file is deleted first, so the row read at the end comes from this run.
                File.Delete(Path.Combine(Bench.Dir, "tempReport.txt"));
                var nozzle = frmMain.Nozzels[0];
                // Counters are read before the run, because the test checks an increase, not a
                // fixed count.
                int good = int.Parse(frmMain.txtSuccess.Text);
                StartNozzle(bench, 0);
                Assert.True(nozzle.Starts);

                var steps = new[] { "Low Grip", "Low Charge", "Low Balance", "Low Detect" };
                foreach (string step in steps)
                {
                    frmMain.GotoNextStep(0);
                    Assert.Equal(step, nozzle.SequenceText);
                }
                Assert.Equal("Low starts...", nozzle.OperationStatus);
                Assert.True(nozzle.isDetecting);
                Assert.Equal(frmMain.LowLimit, nozzle.BottomLimit);
                Assert.Equal(nozzle.V8, nozzle.Relays);

                // Twenty-one samples falling by 0.01 each give a steady drop of 0.01 per timer
                // interval.
                for (int k = 0; k < 21; k++) nozzle.DetectionSamples.Enqueue(5000m - 0.01m * k);
                frmMain.GotoNextStep(0);
                Assert.Equal("Low Relief", nozzle.SequenceText);
                Assert.Equal(nozzle.V4, nozzle.Relays);
                // The leak is the drop per sample times the number of intervals in the detection
                // time, less one; with a DetectionTime of 2 s and a 100 ms interval, that is 0.01
                // × 19 = 0.19, rounded to 0.2.
                decimal expected = Math.Round(0.01m * (frmMain.DetectionTime * 1000 / frmMain.MainTimer.Interval - 1), 1);
                Assert.Equal(expected, nozzle.LowLeak);
                Assert.Contains("Good", nozzle.LowResult);

                frmMain.GotoNextStep(0);
                Assert.Equal("End", nozzle.SequenceText);
                // The step after End stops the nozzle and counts the good part.
                frmMain.GotoNextStep(0);
                Assert.False(nozzle.Starts);
                Assert.Equal(good + 1, int.Parse(frmMain.txtSuccess.Text));
                string row = File.ReadAllText(Path.Combine(Bench.Dir, "tempReport.txt"));
                Assert.Contains("PLT1-0001", row);
                Assert.Contains("پذیرفتهGood+", row);
            }
        }

        [Fact]
        public void ShowLeak_RejectsALeakEqualToTheAllowedValueAndJumpsToTheReport()
        {
            using (new Bench())
            {
                var nozzle = frmMain.Nozzels[0];
                frmMain.LoadProcessList(0);
                frmMain.ShowLeak(0, "l", frmMain.AllowedLowLeak - 0.1m);
                Assert.Contains("Good", nozzle.LowResult);
                // A reject moves ProcessIndex to the last entry of the list that LoadProcessList
                // built, skipping the steps that remain.
                frmMain.ShowLeak(0, "l", -frmMain.AllowedLowLeak);
                Assert.Contains("Reject", nozzle.LowResult);
                Assert.Equal(nozzle.ProcessList.Length - 1, nozzle.ProcessIndex);
                // LowLeakHistory keeps the newest leak first.
                Assert.Equal(-frmMain.AllowedLowLeak, nozzle.LowLeakHistory[0]);
                Assert.Equal(frmMain.AllowedLowLeak - 0.1m, nozzle.LowLeakHistory[1]);
            }
        }

        [Fact]
        public void Reject_CountsAFailAndLightsTheFailLamp()
        {
            using (var bench = new Bench())
            {
                var nozzle = frmMain.Nozzels[0];
                int fails = int.Parse(frmMain.txtFail.Text);
                StartNozzle(bench, 0);
                for (int i = 0; i < 4; i++) frmMain.GotoNextStep(0);
                // A drop 200 times steeper than in the good cycle turns the low result into a
                // reject.
                for (int k = 0; k < 21; k++) nozzle.DetectionSamples.Enqueue(5000m - 2m * k);
                frmMain.GotoNextStep(0);
                Assert.Contains("Reject", nozzle.LowResult);
                frmMain.GotoNextStep(0);
                Assert.False(nozzle.Starts);
                Assert.Equal(fails + 1, int.Parse(frmMain.txtFail.Text));
                // After a reject the final step leaves relay V9 set, the lamp the test name calls
                // the fail lamp.
                Assert.Equal(nozzle.V9, nozzle.Relays);
            }
        }

        [Fact]
        public void Stop_EndsARunningNozzleAsUserCancelAndOpensTheReliefValve()
        {
            using (var bench = new Bench())
            {
                var nozzle = frmMain.Nozzels[0];
                StartNozzle(bench, 0);
                frmMain.GotoNextStep(0);
                frmMain.GotoNextStep(0);
                // StartTime is moved five seconds back, so the stop shows a StepTimer of 5.
                nozzle.StartTime = DateTime.Now.AddSeconds(-5);
                frmMain.NozzelsStop_Click(0);
                Assert.False(nozzle.Starts);
                Assert.Equal("5", nozzle.StepTimer);
                Assert.Equal("User cancel", nozzle.FinalReport);
                Assert.StartsWith("User cancel", nozzle.OperationStatus);
                // Stopping mid-cycle leaves relay V4 set, the same relay state as the Relief step.
                Assert.Equal(nozzle.V4, nozzle.Relays);
            }
        }

        [Fact]
        public void Barcode_EnterHandsTheBarcodeToMatchingNozzlesAndStartsThem()
        {
            using (new Bench())
            {
                frmMain.txtBarcode.Text = "PLT1-0042";
                // Enter in the barcode box, while tests are not linked, gives the text only to
                // nozzle 0, starts it and saves the barcode to config.ini.
                Bench.Press(frmMain.txtBarcode, '\r');
                Assert.Equal("PLT1-0042", frmMain.Nozzels[0].Barcode);
                Assert.True(frmMain.Nozzels[0].BtnStartClicked);
                Assert.False(frmMain.Nozzels[1].BtnStartClicked);
                Assert.Contains("Barcode=PLT1-0042", Bench.Config);

                // With linked tests, the same Enter also starts nozzle 1.
                frmMain.IsLinkedTests = true;
                Bench.Press(frmMain.txtBarcode, '\r');
                Assert.True(frmMain.Nozzels[1].BtnStartClicked);
            }
        }

        [Fact]
        public void Settings_TestSelectionAndLinkAreSavedAndTheWholeFileRoundTrips()
        {
            string[] saved;
            using (new Bench())
            {
                // Clicking BtnHigh adds the high test while the low test stays selected.
                frmMain.BtnHigh.PerformClick();
                frmMain.IsLinkedTests = true;
                frmMain.ManufacturePass = "0\t1";
                frmMain.SaveSetting();
                saved = File.ReadAllLines(Path.Combine(Bench.Dir, "config.ini"));
                Assert.Contains("HighTestSelect=True", saved);
                Assert.Contains("LowTestSelect=True", saved);
                Assert.Contains("Link=True", saved);
            }
            // This Bench keeps the file just saved, so frmMain_Load reads it back, and saving
            // again must give the same lines.
            using (new Bench(shippedConfig: false))
            {
                Assert.True(frmMain.IsLinkedTests);
                Assert.Equal("0\t1", frmMain.ManufacturePass);
                Assert.Equal(frmMain.ActiveTestColor, frmMain.BtnHigh.BackColor);
                Assert.NotEqual(frmMain.ActiveTestColor, frmMain.BtnVac.BackColor);
                frmMain.SaveSetting();
                Assert.Equal(saved, File.ReadAllLines(Path.Combine(Bench.Dir, "config.ini")));
            }
        }

        [Fact]
        public void PressureUnit_ConvertsLimitsAndCalibrationByThePairsFactor()
        {
            using (var bench = new Bench())
            {
                bench.Main.cmbPressureUnit.SelectedItem = "mBar";
                Assert.Equal("mBar", frmMain.PressureUnit);
                // Switching to mBar multiplies limits and calibration points by 0.098067, so a low
                // limit of 4000 becomes 392.268, and CurveCoff becomes 1000.
                Assert.Equal(4000m * 0.098067m, frmMain.LowLimit);
                Assert.Equal(10000m * 0.098067m, frmMain.Nozzels[0].LowY2);
                Assert.Equal(-9000m * 0.098067m, frmMain.Nozzels[1].VacY2);
                Assert.Equal(1000m, frmMain.CurveCoff);
                Assert.Contains("PressureUnit=mBar", Bench.Config);

                bench.Main.cmbPressureUnit.SelectedItem = "mmH2O";
                // Going on to mmH2O multiplies the mBar values by 10.197162, about 4000.02 for the
                // low limit, so each change converts from the current unit; CurveCoff returns to
                // 10000.
                Assert.Equal(4000m * 0.098067m * 10.197162m, frmMain.LowLimit);
                Assert.Equal(10000m, frmMain.CurveCoff);
            }
        }
    }
}

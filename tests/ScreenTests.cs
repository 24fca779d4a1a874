/*
 * Drives the service, supervisor and password screens through their controls and checks the shared
 * state those screens leave on frmMain and in Bench.Config. Every test runs inside a Bench, which
 * is disposed at the end of the test. The screens are reached through static control fields on the
 * form classes, so the tests read and set the same controls the running forms use. Panel renders
 * nozzle 0 into a bitmap and returns its bytes, so drawings can be compared byte for byte.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValneVik.Forms;
using Xunit;

namespace ValneVik.Tests
{
    public class ScreenTests
    {
        [Fact]
        public void ServiceScreen_ShowsCalibration_RecalculatesSlope_AndApplyStoresThePoint()
        {
            using (var bench = new Bench())
            {
                var screen = new frmManufacture();
                screen.Show();
                Assert.True(frmMain.ManufactureLoaded);
                Assert.Equal("64000", frmManufacture.TxtLowATD1.Text);
                Assert.Equal("704000", frmManufacture.TxtLowATD2.Text);
                Assert.Equal("10000", frmManufacture.TxtLowPressure2.Text);
                Assert.Equal("4000", frmManufacture.txtLowLimit.Text);

                // The expected slope is the pressure span over the A2D span: 20000 / (704000 −
                // 64000) = 0.03125, half the 0.015625 that 10000 gives.
                frmManufacture.TxtLowPressure2.Text = "20000";
                Assert.Equal("0.03125", frmManufacture.txtSensorCofL.Text);

                frmManufacture.btnApply.PerformClick();
                Assert.Equal(20000m, frmMain.Nozzels[0].LowY2);
                Assert.Contains("1LowY2=20000", Bench.Config);

                // Points (100, 210) and (200, 410): a whole slope and offset keep their value.
                frmManufacture.TxtLowPressure1.Text = "210";
                frmManufacture.TxtLowATD1.Text = "100";
                frmManufacture.TxtLowATD2.Text = "200";
                frmManufacture.TxtLowPressure2.Text = "410";
                // Slope (410 − 210) / (200 − 100) = 2 and offset 210 − 2 × 100 = 10.
                Assert.Equal(2m, decimal.Parse(frmManufacture.txtSensorCofL.Text));
                Assert.Equal(10m, decimal.Parse(frmManufacture.txtSensorOffL.Text));
                // Equal or empty A2D readings leave the slope and raise no error, here or in the tick.
                Assert.Empty(Bench.Dialogs(() =>
                {
                    frmManufacture.TxtLowATD2.Text = "100";
                    // Equal readings give a zero A2D span. The dialog list must stay empty for
                    // this call and for the one with an empty reading.
                    Bench.Call(bench.Main, "MainTimer_Tick", null, EventArgs.Empty);
                    frmManufacture.TxtLowATD1.Text = "";
                    Bench.Call(bench.Main, "MainTimer_Tick", null, EventArgs.Empty);
                }));
                // Switching the timer off after the direct tick calls stops later ticks from
                // changing the fields checked next.
                frmMain.MainTimer.Enabled = false;
                // The slope computed from the whole points is still shown, with five decimals.
                Assert.Equal("2.00000", frmManufacture.txtSensorCofL.Text);

                // With the Mellalin factory chosen, V3 switches V1 off.
                frmManufacture.CMBFactory.Items.Add("Mellalin pneumatic map");
                frmManufacture.CMBFactory.SelectedItem = "Mellalin pneumatic map";
                // Starting from V1 alone shows whether clicking V3 also clears V1: the relay word
                // must then equal V3 alone.
                frmMain.Relays = frmMain.Nozzels[0].V1;
                Bench.Call(screen, "V3_Click", null, EventArgs.Empty);
                Assert.Equal(frmMain.Nozzels[0].V3, frmMain.Relays);

                frmMain.Relays = frmMain.Nozzels[0].V1;
                // Relays is set to V1 again so the check after Close shows that closing the screen
                // zeroes the relay word.
                screen.Close();
                Assert.False(frmMain.ManufactureLoaded);
                Assert.Equal(0, frmMain.Relays);
            }
        }

        /// <summary>
        /// The same 800×600 size and BMP encoding are used on every call, so equal drawings give
        /// equal byte arrays.
        /// </summary>
        static byte[] Panel(string stepTimer)
        {
            frmMain.Nozzels[0].StepTimer = stepTimer;
            using (var image = new Bitmap(800, 600))
            using (var stream = new MemoryStream())
            {
                using (var graphics = Graphics.FromImage(image)) frmMain.NozzelShow(0, graphics);
                image.Save(stream, ImageFormat.Bmp);
                return stream.ToArray();
            }
        }

        [Fact]
        public void NozzlePanel_ShowsAWholeStepTimeInFull()
        {
            using (new Bench())
            {
                frmMain.AnlgGaugeLocation = new RectangleF(10, 60, 300, 200);
                // Two renders with the same step time must match, so the comparison on the next
                // line only reflects the step-time text.
                Assert.Equal(Panel("1"), Panel("1"));
                // If "12" were cut down to one character, its drawing would match the one for "1".
                Assert.NotEqual(Panel("1"), Panel("12"));
            }
        }

        [Fact]
        public void SetupButton_SupervisorPasswordOpensTheSetupDialog()
        {
            using (var bench = new Bench())
            {
                bool setupOpened = false, gateDisabledSetup = false;
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    // FindForm is null until the dialog's controls sit on a form, hence the
                    // null-conditional calls.
                    var setup = frmSupervisor.btnClose?.FindForm();
                    var gate = frmInputPass.btnOK?.FindForm();
                    if (setup != null && setup.Visible) { setupOpened = true; setup.Close(); }
                    else if (gate != null && gate.Visible && !setupOpened && frmInputPass.txtPass.Text == "")
                    {
                        // The supervisor button must already be disabled while the password dialog
                        // is open.
                        gateDisabledSetup = !frmMain.btnSupervisor.Enabled;
                        frmInputPass.txtPass.Text = frmMain.CurrentSupervisorPass;
                        // Clicked after this tick returns, so the timer goes on ticking in the next dialog.
                        bench.Main.BeginInvoke(new Action(() => frmInputPass.btnOK.PerformClick()));
                    }
                };
                // PerformClick below does not return until the dialogs close, and this timer still
                // ticks during their modal loops.
                timer.Start();
                frmMain.btnSupervisor.PerformClick();
                timer.Stop();
                Assert.True(gateDisabledSetup);
                Assert.True(setupOpened);
                // Once both dialogs have closed, the button must be enabled again.
                Assert.True(frmMain.btnSupervisor.Enabled);
            }
        }

        [Fact]
        public void SetupDialog_ApplyStoresTheDetectionTimeInConfig()
        {
            using (new Bench())
            {
                var setup = new frmSupervisor();
                setup.Show();
                // The box opens showing the current DetectionTime in its default ToString form.
                Assert.Equal(frmMain.DetectionTime.ToString(), frmSupervisor.txtDetectionTime.Text);
                frmSupervisor.txtDetectionTime.Text = "7.5";
                frmSupervisor.CBMarkEnable.Checked = false;
                frmSupervisor.btnApply.PerformClick();
                setup.Close();
                Assert.Equal(7.5m, frmMain.DetectionTime);
                Assert.False(frmMain.MarkEnable);
                // Apply must also persist both settings as DetectTime=7.5 and MarkEnable=False
                // lines in the config.
                Assert.Contains("DetectTime=7.5", Bench.Config);
                Assert.Contains("MarkEnable=False", Bench.Config);
            }
        }
    }
}

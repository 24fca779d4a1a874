using System;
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
            using (new Bench())
            {
                var screen = new frmManufacture();
                screen.Show();
                Assert.True(frmMain.ManufactureLoaded);
                Assert.Equal("64000", frmManufacture.TxtLowATD1.Text);
                Assert.Equal("704000", frmManufacture.TxtLowATD2.Text);
                Assert.Equal("10000", frmManufacture.TxtLowPressure2.Text);
                Assert.Equal("4000", frmManufacture.txtLowLimit.Text);

                frmManufacture.TxtLowPressure2.Text = "20000";
                Assert.Equal("0.03125", frmManufacture.txtSensorCofL.Text);

                frmManufacture.btnApply.PerformClick();
                Assert.Equal(20000m, frmMain.Nozzels[0].LowY2);
                Assert.Contains("1LowY2=20000", Bench.Config);

                frmMain.Relays = frmMain.Nozzels[0].V1;
                screen.Close();
                Assert.False(frmMain.ManufactureLoaded);
                Assert.Equal(0, frmMain.Relays);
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
                    var setup = frmSupervisor.btnClose?.FindForm();
                    var gate = frmInputPass.btnOK?.FindForm();
                    if (setup != null && setup.Visible) { setupOpened = true; setup.Close(); }
                    else if (gate != null && gate.Visible && !setupOpened && frmInputPass.txtPass.Text == "")
                    {
                        gateDisabledSetup = !frmMain.btnSupervisor.Enabled;
                        frmInputPass.txtPass.Text = frmMain.CurrentSupervisorPass;
                        // Clicked after this tick returns, so the timer goes on ticking in the next dialog.
                        bench.Main.BeginInvoke(new Action(() => frmInputPass.btnOK.PerformClick()));
                    }
                };
                timer.Start();
                frmMain.btnSupervisor.PerformClick();
                timer.Stop();
                Assert.True(gateDisabledSetup);
                Assert.True(setupOpened);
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
                Assert.Equal(frmMain.DetectionTime.ToString(), frmSupervisor.txtDetectionTime.Text);
                frmSupervisor.txtDetectionTime.Text = "7.5";
                frmSupervisor.CBMarkEnable.Checked = false;
                frmSupervisor.btnApply.PerformClick();
                setup.Close();
                Assert.Equal(7.5m, frmMain.DetectionTime);
                Assert.False(frmMain.MarkEnable);
                Assert.Contains("DetectTime=7.5", Bench.Config);
                Assert.Contains("MarkEnable=False", Bench.Config);
            }
        }
    }
}

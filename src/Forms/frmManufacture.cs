/*
 * A settings and manual-control form that copies configuration held in static members of frmMain
 * into its controls on Load, and writes it back when Apply is pressed. Apply stores calibration,
 * alarm limits, serial-port settings and sample-buffer lengths, refills every nozzle's sample
 * buffers, then saves. The valve handlers and keyboard shortcuts toggle bits of the shared
 * frmMain.Relays word for the nozzle chosen in NUDNozzel and send it out at once. The CTRL flag is
 * cleared by many handlers and gates copying readings into calibration fields. Load must run
 * before Apply, because Load fills TempNozzels, which Apply hands back.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Drawing;
using System.IO;
using File_Folder_Displays;

namespace ValneVik.Forms
{

    public partial class frmManufacture : Form
    {
        /// <summary>
        /// The designer controls are static fields, so one set is shared by every instance of the
        /// form, and code can reach them through the class name without a form reference.
        /// </summary>
        public static Label label14;
        public static TextBox tbDPSerialNo;
        public static TextBox tbHighSerialNo;
        public static TextBox tbLowSerialNo;
        public static TextBox tbVacSerialNo;
        public static GroupBox groupBox5;
        public static GroupBox groupBox9;
        public static ComboBox cmbPressureUnit;
        public static Label LblGotoSupervisor;
        public static GroupBox PnlMemoryMap;
        public static Button BtnSET;
        public static Button BtnPEN;
        public static Button BtnDOWN;
        public static Button BtnUP;
        public static Button button1;
        public static Button button2;
        public static Button BtnClearRTB;
        public static Button BtnReturnChar;
        public static Button BtnLineFeed;
        public static Button BtnReadFLASH;
        public static Button BtnSploter;
        public static Button button3;
        public static RichTextBox RTBReceived;
        public static Button BtnReadFLACK;
        public static Button BtnWriteFLACK;
        public static Label label12;
        public static TextBox textBox1;
        public static Button BtnReadCLOCK;
        public static Button button4;
        public static TextBox TBWData;
        public static Button BtnWriteRAM;
        public static Button BtnWriteCLOCK;
        public static TextBox TBAddress;
        public static TextBox TBRData;
        public static Button BtnReadRAM;
        public static Label label13;
        public static CheckBox CBProxyStart;
        public static CheckBox CBACShow;
        public static PictureBox PBPneumaticMap;
        public static ComboBox CMBFactory;
        public static Label FailLamp;
        public static NumericUpDown NUDdecimalPlace;
        public static Label V4;
        public static Panel panel1;
        public static NumericUpDown NUDNozzel;
        public static Label label11;
        public static Label label9;
        public static TextBox TxtPreIntegral;
        public static Button BtnStop;
        public static Button BtnStart;
        public static Button BtnOSK;
        public static GroupBox GBeeprom;
        public static Label V3;
        public static Label VClamp;
        public static Label V5;
        public static Label V7;
        public static Label V6;
        public static Label V1;
        public static Label V2;
        public static Label label42;
        public static Label label43;
        public static TextBox TxtAbs;
        public static TextBox TxtDP;
        public static Label label46;
        public static CheckBox CBClamp;
        public static Label label47;
        public static CheckBox cbRTs;
        public static GroupBox groupBox1;
        public static TextBox txtLowLimit;
        public static Label label2;
        public static TextBox txtVacLimit;
        public static Label label1;
        public static Button btnClose;
        public static Button btnApply;
        public static Label label4;
        public static TextBox txtHighTopLimit;
        public static Label label3;
        public static TextBox txtHighBottomLimit;
        public static GroupBox groupBox2;
        public static ComboBox cmbHandShake;
        public static ComboBox cmbBauds;
        public static ComboBox cmbCOMS;
        public static Label label6;
        public static Label label7;
        public static Label label8;
        public static TextBox txtSensorCofH;
        public static Label label71;
        public static TextBox txtSensorOffH;
        public static TextBox txtSensorCofL;
        public static Label label74;
        public static TextBox txtSensorOffL;
        public static TextBox txtSensorCofV;
        public static Label label77;
        public static TextBox txtSensorOffV;
        public static Label LblA2DHigh;
        public static Label LblA2DLow;
        public static Label LblA2DVac;
        public static CheckBox cbDtr;
        public static GroupBox groupBox7;
        public static TextBox txtVacLeakOff;
        public static Label label90;
        public static TextBox txtVacLeakCof;
        public static Label label89;
        public static TextBox txtLowLeakOff;
        public static Label label88;
        public static TextBox txtLowLeakCof;
        public static Label label87;
        public static TextBox txtHighLeakOff;
        public static Label label86;
        public static TextBox txtHighLeakCof;
        public static Label label85;
        public static GroupBox groupBox3;
        public static CheckBox CBAutoOffset;
        public static TextBox txtDPOff;
        public static Label label139;
        public static TextBox txtDPCof;
        public static Label LblA2DDp;
        public static ToolTip toolTip1;
        public static Label label35;
        public static TextBox txtIntegralRCof;
        public static TextBox txtRecStr;
        public static Label label10;
        public static Label label5;
        public static Button BtnWriteFlash;
        public static TextBox TBeepromByte;
        public static TextBox TBeepromAddress;
        public static Label labelH;
        public static Label LblWaitLed;
        public static Label LblGoodLed;
        public static Label LblBadLed;
        public static PictureBox PBCurve;
        public static Button BtnOK;
        public static TabPage TabRightHigh;
        public static TabPage TabRightLow;
        public static RichTextBox richTextBox1;
        public static TabPage TabRightVacuum;
        public static TextBox TxtVacPressure1;
        public static TextBox TxtVacATD1;
        public static TextBox TxtVacATD2;
        public static TextBox TxtVacPressure2;
        public static Label label28;
        public static Label label27;
        public static Label label26;
        public static Label label25;
        public static TextBox TxtHighATD2;
        public static TextBox TxtHighPressure2;
        public static Label label33;
        public static TextBox TxtHighATD1;
        public static TextBox TxtHighPressure1;
        public static Label label34;
        public static Label label36;
        public static TextBox TxtLowATD2;
        public static TextBox TxtLowPressure2;
        public static Label label30;
        public static TextBox TxtLowATD1;
        public static TextBox TxtLowPressure1;
        public static Label label31;
        public static Label label32;
        public static Label label29;
        public static TextBox TxtDpATD2;
        public static TextBox TxtDpPressure2;
        public static Label label37;
        public static TextBox TxtDpATD1;
        public static TextBox TxtDpPressure1;
        public static Label label38;
        public static Label LblVacSensor;
        public static Label LblDpSensor;
        public static Label LblHighSensor;
        public static Label LblLowSensor;
        public static Label label39;
        public static Label label50;
        public static Label label49;
        public static Label label45;
        public static Button BtnDpAtd2;
        public static Button BtnDpAtd1;
        public static Button BtnHighAtd2;
        public static Button BtnHighAtd1;
        public static Button BtnLowAtd2;
        public static Button BtnLowAtd1;
        public static Button BtnVacAtd2;
        public static Button BtnVacAtd1;
        public static GroupBox groupBox4;
        public static ComboBox cmbHandShakeMarker;
        public static ComboBox cmbBaudsMarker;
        public static CheckBox cbDTRmarker;
        public static ComboBox cmbCOMSmarker;
        public static Label label51;
        public static CheckBox cbRTSmarker;
        public static Label label54;
        public static Label label55;



        /// <summary>
        /// Holds designer-created components and stays null until something assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmManufacture()
        {
            InitializeComponent();
        }

        private void frmManufacture_Load(
                                object sender,
                                EventArgs e)
        {
            try
            {
                // The form icon is the small icon of the tester executable in the application's
                // startup folder.
                this.Icon = File_Folder_Displays.clsGetSystemIcons.GetFileIcon(
                        Application.StartupPath + @"\" + @"Pnumatic Leak Tester.exe",
                        File_Folder_Displays.clsGetSystemIcons.IconSize.Small, false);

                // Edits are made in TempNozzels, and btnApply_Click hands it back to
                // frmMain.Nozzels. Closing without Apply leaves frmMain.Nozzels as assigned here.
                TempNozzels = frmMain.Nozzels;
                cmbPressureUnit.Text = frmMain.PressureUnit;

                // Maximum is set before Value, so the saved nozzle number must lie within 1 to
                // NozzelsQty. Otherwise NumericUpDown throws ArgumentOutOfRangeException, the
                // catch block runs, and the rest of Load is skipped, including limits, ports and
                // factory.
                NUDNozzel.Maximum = frmMain.NozzelsQty;
                NUDNozzel.Minimum = 1;
                // The control stays disabled while Value is set and the calibration for that
                // nozzle loads, and is enabled again only afterwards. NUDNozzelMem records the
                // starting nozzle number.
                NUDNozzel.Enabled = false;
                NUDNozzel.Value = frmMain.ManufactureNozzel;
                NUDNozzelMem = NUDNozzel.Value;
                LoadNozzelCalibration((int) NUDNozzel.Value);
                NUDNozzel.Enabled = true;

                // Setting Checked here also raises cbRTs_CheckedChanged when the value actually
                // changes, so RS232 RTS follows whether BtnVac shows the active test colour.
                cbRTs.Checked = frmMain.BtnVac.BackColor == frmMain.ActiveTestColor;

                NUDdecimalPlace.Value = frmMain.DecimalPlace;
                frmMain.ManufactureLoaded = true;

                txtVacLimit.Text = frmMain.VacuumeLimit.ToString();
                txtLowLimit.Text = frmMain.LowLimit.ToString();
                txtHighBottomLimit.Text = frmMain.HighBottomLimit.ToString();
                txtHighTopLimit.Text = frmMain.HighTopLimit.ToString();

                TxtPreIntegral.Text = frmMain.PreSamplesLength.ToString();
                txtIntegralRCof.Text = frmMain.SamplesLength.ToString();

                // The process list is loaded for the nozzle shown in NUDNozzel, whose number
                // starts at 1.
                frmMain.LoadProcessList((int)NUDNozzel.Value);

                // An index outside the factory list throws ArgumentOutOfRangeException, and the
                // port lists below are then never filled.
                CMBFactory.SelectedIndex = frmMain.FactoryIndex;

                // "NoPort" is added before the detected port names, so both lists have at least
                // one item and the Count checks below are always true.
                cmbCOMS.Items.Add("NoPort");
                cmbCOMSmarker.Items.Add("NoPort");

                foreach (string sPort in SerialPort.GetPortNames())
                {
                    cmbCOMS.Items.Add(sPort);
                    cmbCOMSmarker.Items.Add(sPort);
                }
                if (cmbCOMS.Items.Count > 0) cmbCOMS.SelectedIndex = 0;
                if (cmbCOMSmarker.Items.Count > 0) cmbCOMSmarker.SelectedIndex = 0;
                // The saved port, baud and handshake texts replace the index-0 default chosen just
                // above. The same is done for the marker port.
                cmbCOMS.Text = frmMain.ComPort;
                cmbBauds.Text = frmMain.BaudRate.ToString();
                cmbHandShake.Text = frmMain.SHandshake;

                cmbCOMSmarker.Text = frmMain.ComPortMarker;
                cmbBaudsMarker.Text = frmMain.BaudRateMarker.ToString();
                cmbHandShakeMarker.Text = frmMain.SHandshakeMarker;

                btnApply.Select();
            }
            catch(Exception f)
            {
                frmMain.GetLog(f.Message);
                MessageBox.Show(":لطفن این تصویر را ارسال کنید:"
                                +"\r\n\r\n"
                                + f.Message,
                                ".__________.dEBUG NOTE 50 .__________.");
            }
        }
        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Applies settings. The calibration of the shown nozzle is stored first, then the limits
        /// and ports. Any parse failure stops the apply partway, leaving the values applied so far
        /// in place; the ports are opened again and btnClose enabled.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                // Close stays disabled while settings are applied, and is enabled again on success
                // or in the catch block.
                btnClose.Enabled = false;

                // The calibration of the shown nozzle is recorded before TempNozzels is handed to
                // frmMain, so that nozzle's edits are included.
                RecordNozzelCalibration((int)NUDNozzel.Value);

                frmMain.Nozzels = TempNozzels;

                // The limits are parsed before the ports are closed. A bad limit therefore throws
                // while both ports are still in their earlier state.
                frmMain.VacuumeLimit = decimal.Parse(txtVacLimit.Text);
                frmMain.LowLimit = decimal.Parse(txtLowLimit.Text);
                frmMain.HighBottomLimit = decimal.Parse(txtHighBottomLimit.Text);
                frmMain.HighTopLimit = decimal.Parse(txtHighTopLimit.Text);

                // Both ports are closed before their new name, baud rate and handshake are stored,
                // and are reopened only if still closed. A baud text that fails to parse throws
                // after the close, and the catch block then reopens the ports.
                frmMain.RS232.Close();
                frmMain.RS232Marker.Close();

                frmMain.ComPort = cmbCOMS.Text;
                frmMain.BaudRate = int.Parse(cmbBauds.Text);
                frmMain.SHandshake = cmbHandShake.Text;
                if (!frmMain.RS232.IsOpen) frmMain.SetRS232();
                frmMain.ComPortMarker = cmbCOMSmarker.Text;
                frmMain.BaudRateMarker = int.Parse(cmbBaudsMarker.Text);
                frmMain.SHandshakeMarker = cmbHandShakeMarker.Text;
                if (!frmMain.RS232Marker.IsOpen) frmMain.SetRS232Marker();

                frmMain.DecimalPlace = (int) NUDdecimalPlace.Value;
                frmMain.FactoryIndex = CMBFactory.SelectedIndex;

                // Every nozzle's buffers are reset to its current averages. With TxtPreIntegral
                // "3" and txtIntegralRCof "5", each pre-sample queue holds 3 copies of the average
                // and each sample array holds 5. A negative pre-sample count adds nothing to the
                // queues, but a negative array length throws OverflowException. With NozzelsQty 0
                // the loop is skipped.
                for (int i = 0; i < frmMain.NozzelsQty; i++)
                {
                    // The pointers return to 0 so that indexing starts at the beginning of the
                    // arrays built below.
                    frmMain.Nozzels[i].AbsPointer = 0;
                    frmMain.Nozzels[i].DpPointer = 0;

                    frmMain.Nozzels[i].AbsPreSamples.Clear();
                    frmMain.Nozzels[i].DpPreSamples.Clear();
                    for (int j = 0; j < int.Parse(TxtPreIntegral.Text); j++)
                    {
                        frmMain.Nozzels[i].AbsPreSamples.Enqueue(frmMain.Nozzels[i].AbsAverage);
                        frmMain.Nozzels[i].DpPreSamples.Enqueue(frmMain.Nozzels[i].DpAverage);
                    }

                    frmMain.Nozzels[i].AbsSamples = new decimal[int.Parse(txtIntegralRCof.Text)];
                    frmMain.Nozzels[i].DpSamples = new decimal[int.Parse(txtIntegralRCof.Text)];
                    for (int j = 0; j < int.Parse(txtIntegralRCof.Text); j++)
                    {
                        frmMain.Nozzels[i].AbsSamples[j] = frmMain.Nozzels[i].AbsAverage;
                        frmMain.Nozzels[i].DpSamples[j] = frmMain.Nozzels[i].DpAverage;
                    }
                }

                // The lengths are stored only after every nozzle's buffers are rebuilt. A failure
                // inside the loop keeps the old lengths, while some nozzles already have new
                // buffers.
                frmMain.PreSamplesLength = int.Parse(TxtPreIntegral.Text);
                frmMain.SamplesLength = int.Parse(txtIntegralRCof.Text);

                btnClose.Enabled = true;
                frmMain.SaveSetting();

                // With CTRL set, config.ini is copied over the second ini file in the startup
                // folder, replacing any existing copy, and config.bak is deleted. File.Delete does
                // not throw when the file is absent.
                if (CTRL)
                {
                    File.Copy(Application.StartupPath + @"\" + "config.ini", Application.StartupPath + @"\" + "gifnoc.ini", true);
                    File.Delete(Application.StartupPath + @"\" + "config.bak");
                }
            }
            catch(Exception f)
            {
                frmMain.GetLog(f.Message);
                MessageBox.Show(":لطفن این تصویر را ارسال کنید:"
                                +"\r\n\r\n"
                                + f.Message,
                                ".__________.dEBUG NOTE 51 .__________.");
                // The ports are reopened only if the failure left them closed, so the serial links
                // keep working after a bad entry.
                if (!frmMain.RS232.IsOpen) frmMain.SetRS232();
                if (!frmMain.RS232Marker.IsOpen) frmMain.SetRS232Marker();
                btnClose.Enabled = true;
            }
        }

        private void frmManufacture_Activated(object sender, EventArgs e)
        {
            try
            {
                // Runs on each activation, not only the first. The pressure column caption is
                // rebuilt with the current pressure unit, the main timer is restarted, timerflag
                // is cleared and Apply is enabled.
                label26.Text = "فشار\r\n" + frmMain.PressureUnit;
                frmMain.MainTimer.Enabled = true;
                frmMain.timerflag = false;
                btnApply.Enabled = true;
            }
            catch(Exception f)
            {
                frmMain.GetLog(f.Message);
                MessageBox.Show(":لطفن این تصویر را ارسال کنید:"
                                +"\r\n\r\n"
                                + f.Message,
                                ".__________.dEBUG NOTE 52 .__________.");
            }
        }

        private void frmManufacture_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The chosen nozzle is stored so that the next Load restores it at
                // NUDNozzel.Value.
                frmMain.ManufactureNozzel = (int) NUDNozzel.Value;
                frmMain.ManufactureLoaded = false;
                frmMain.btnSupervisor.Enabled = true;
                // All relay bits are cleared and sent out, so no valve or lamp toggled from this
                // form stays on after it closes.
                frmMain.Relays = 0;
                frmMain.OutRelays(frmMain.Relays);
            }
            catch(Exception f)
            {
                frmMain.GetLog(f.Message);
                MessageBox.Show(":لطفن این تصویر را ارسال کنید:"
                                +"\r\n\r\n"
                                + f.Message,
                                ".__________.dEBUG NOTE 53 .__________.");
            }
        }

        private void cbRTs_CheckedChanged(object sender, EventArgs e)
        {
            // The handshake line changes on the live port at once, without waiting for Apply. The
            // three handlers below work the same way.
            frmMain.RS232.RtsEnable = cbRTs.Checked;
        }

        private void cbDtr_CheckedChanged(object sender, EventArgs e)
        {
            frmMain.RS232.DtrEnable = cbDtr.Checked;
        }

        private void cbRTSmarker_CheckedChanged(object sender, EventArgs e)
        {
            frmMain.RS232Marker.RtsEnable = cbRTSmarker.Checked;
        }

        private void cbDTRmarker_CheckedChanged(object sender, EventArgs e)
        {
            frmMain.RS232Marker.DtrEnable = cbDTRmarker.Checked;
        }

        public static void Sequence_Advance(int n, Button SeqBtn)
        {
            try
            {
                // Tag is read first, so a button without a Tag throws NullReferenceException
                // before any step advances. The catch block logs it.
                string tag = SeqBtn.Tag.ToString();
                // The sequence advances by n, then ShowValves(0) runs, and only then is the tag
                // checked.
                frmMain.GotoNextStep(n);
                ShowValves(0);
                switch (tag)
                {
                    case "RH":
                    case "RL":
                    case "RV":
                        // For the RH, RL and RV buttons, a nonzero relay word after the step turns
                        // the button light pink. Nothing here turns it back, and other tags leave
                        // the colour unchanged.
                        if (frmMain.Relays > 0)
                            SeqBtn.BackColor = Color.LightPink;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception f)
            {
                frmMain.GetLog(f.Message);
                    MessageBox.Show(":لطفن این تصویر را ارسال کنید:" +
                                    "\r\n\r\n" +
                                    f.Message, 
                                    ".__________.dEBUG NOTE 54 .__________.");
            }
        }

        private void BtnRightHigh_Click(object sender, EventArgs e) { }

        private void BtnRightLow_Click(object sender, EventArgs e) { }

        private void BtnRightVacuume_Click(object sender, EventArgs e){}

        private void BtnLeftVacuume_Click(object sender, EventArgs e) { }

        private void BtnLeftLow_Click(object sender, EventArgs e){}

        private void BtnLeftHight_Click(object sender, EventArgs e) { }

        private void txtSensorOffRV_Click(object sender, EventArgs e)
        {
            try
            {
                // With CTRL set, the current RPressure value is copied into the vacuum offset
                // field. CTRL is cleared in either case, so each Ctrl-click copies once. Focus
                // moves to Apply and then back to the field.
                if(CTRL) txtSensorOffV.Text = RPressure.ToString();
                CTRL = false;
                btnApply.Select();
                txtSensorOffV.Select();
            }
            catch (Exception f)
            {
                frmMain.GetLog(f.Message);
                MessageBox.Show(":لطفن این تصویر را ارسال کنید:" +
                                "\r\n\r\n" +
                                f.Message,
                                ".__________.dEBUG NOTE 55 .__________.");
            }
        }

        private void txtSensorOffRL_Click(object sender, EventArgs e)
        {
            try
            {
                // Works as the vacuum handler does, writing RPressure into the low-pressure offset
                // field.
                if(CTRL) txtSensorOffL.Text = RPressure.ToString();
                CTRL = false;
                btnApply.Select();
                txtSensorOffL.Select();
            }
            catch (Exception f)
            {
                frmMain.GetLog(f.Message);
                MessageBox.Show(":لطفن این تصویر را ارسال کنید:" +
                                "\r\n\r\n" +
                                f.Message,
                                ".__________.dEBUG NOTE 56 .__________.");
            }
        }

        private void txtSensorOffRH_Click(object sender, EventArgs e)
        {
            try
            {
                // With CTRL set, RPressure is copied into the high-pressure offset field, and CTRL
                // is then cleared. Focus is not moved here.
                if(CTRL) txtSensorOffH.Text = RPressure.ToString();
                CTRL = false;
            }
            catch (Exception f)
            {
                frmMain.GetLog(f.Message);
                MessageBox.Show(":لطفن این تصویر را ارسال کنید:" +
                                "\r\n\r\n" +
                                f.Message,
                                ".__________.dEBUG NOTE 57 .__________.");
            }
        }

        private void frmManufacture_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Enter, or any character whose code is above 64 after the byte cast, moves focus
                // to Apply. The cast keeps only the low 8 bits, so U+0628, for example, tests as
                // 40.
                if ((byte) e.KeyChar == 13 || (byte) e.KeyChar > 64)
                {
                    btnApply.Select();
                }

                // The shortcuts compare the upper-cased character, so lower case works too. L
                // toggles the fail lamp, G to J toggle V1 to V7, R toggles the clamp, and Esc
                // clicks Close. The handlers are called with null arguments, which they do not
                // read.
                if (e.KeyChar.ToString().ToUpper()[0] == 'L')
                {
                    FailLamp_Click(null, null);
                }
                if (e.KeyChar.ToString().ToUpper()[0] == 'G')
                {
                    V1_Click(null, null);
                }
                if (e.KeyChar.ToString().ToUpper()[0] == 'B')
                {
                    V2_Click(null, null);
                }
                if (e.KeyChar.ToString().ToUpper()[0] == 'N')
                {
                    V3_Click(null, null);
                }
                if (e.KeyChar.ToString().ToUpper()[0] == 'M')
                {
                    V4_Click(null, null);
                }
                if (e.KeyChar.ToString().ToUpper()[0] == 'K')
                {
                    V5_Click(null, null);
                }
                if (e.KeyChar.ToString().ToUpper()[0] == 'H')
                {
                    V6_Click(null, null);
                }
                if (e.KeyChar.ToString().ToUpper()[0] == 'J')
                {
                    V7_Click(null, null);
                }
                if (e.KeyChar.ToString().ToUpper()[0] == 'R')
                {
                    VClamp_Click(null, null);
                }
                if (e.KeyChar.ToString().ToUpper()[0] == '\u001B')
                {
                    btnClose.PerformClick();
                }
            }
            catch (Exception f)
            {
                frmMain.GetLog(f.Message);
                MessageBox.Show(":لطفن این تصویر را ارسال کنید:" +
                                "\r\n\r\n" +
                                f.Message,
                                ".__________.dEBUG NOTE 58 .__________.");
            }
        }

        private void lblRVacuume_Click(object sender, EventArgs e)
        {
            // Clicking one of the pressure labels cancels capture mode without copying anything.
            // The two handlers below do the same.
            CTRL = false;
        }

        private void lblRLowPressure_Click(object sender, EventArgs e)
        {
            CTRL = false;
        }

        private void lblRHighPressure_Click(object sender, EventArgs e)
        {
            CTRL = false;
        }

        private void txtSensorOffLV_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing a key while Ctrl is down in a calibration box clears CTRL, so the next
            // click there does not capture a value. Each of the KeyUp handlers below works the
            // same way.
            if(e.Control) CTRL = false;
        }

        private void txtSensorOffLL_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Control) CTRL = false;
        }

        private void txtSensorOffLH_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Control) CTRL = false;
        }

        private void txtSensorCofLV_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Control) CTRL = false;
        }

        private void txtSensorCofLL_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Control) CTRL = false;
        }

        private void txtSensorCofLH_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Control) CTRL = false;
        }

        private void txtSensorOffRV_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Control) CTRL = false;
        }

        private void txtSensorOffRL_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Control) CTRL = false;
        }

        private void txtSensorOffRH_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Control) CTRL = false;
        }

        private void txtSensorCofRV_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Control) CTRL = false;
        }

        private void txtSensorCofRL_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Control) CTRL = false;
        }

        private void txtSensorCofRH_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Control) CTRL = false;
        }
        /// <summary>
        /// Releasing Ctrl ends capture mode and puts the Apply caption back.
        /// </summary>
        private void frmManufacture_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                CTRL = false;
                btnApply.Text = "Apply";
            }
        }

        /// <summary>
        /// With Ctrl held, the DP coefficient is recomputed as (DP reading − offset) / current
        /// coefficient. Example: a reading of 110, offset 10 and coefficient 2 give 50. A
        /// coefficient of 0 gives Infinity or NaN, since double division does not throw. While a
        /// field is empty or not a number, the coefficient is left as it is.
        /// </summary>
        private void txtRDPCof_Click(object sender, EventArgs e)
        {
            if (CTRL && double.TryParse(TxtDP.Text, out double DP) && double.TryParse(txtDPOff.Text, out double DPOff) && double.TryParse(txtDPCof.Text, out double DPCof))
                txtDPCof.Text = ((DP - DPOff) / DPCof).ToString();
            // CTRL is cleared whether or not the three fields parsed, so a failed Ctrl-click must
            // be repeated with Ctrl held.
            CTRL = false;
        }

        private void V1_Click(object sender, EventArgs e)
        {
            // The V1 value of the chosen nozzle is XORed into Relays, and the V2 and V3 values are
            // then masked out, so at most one of the three stays set. With V1=1, V2=2, V3=4 and
            // Relays=6, the XOR gives 7, the mask is 0xffff^6=0xfff9, and 7&0xfff9 leaves 1.
            // NUDNozzel.Value - 1 turns the 1-based number into an array index.
            frmMain.Relays ^=
                 frmMain.Nozzels[(int) NUDNozzel.Value - 1].V1;
            frmMain.Relays &= 
                0xffff ^ (frmMain.Nozzels[(int) NUDNozzel.Value - 1].V2 |
                frmMain.Nozzels[(int) NUDNozzel.Value - 1].V3);

            frmMain.OutRelays(frmMain.Relays);
        }

        private void V2_Click(object sender, EventArgs e)
        {
            // The same as V1_Click, with the roles swapped: V2 is toggled and V1 and V3 are
            // cleared.
            frmMain.Relays ^= 
                frmMain.Nozzels[(int) NUDNozzel.Value - 1].V2;
            frmMain.Relays &= 
                0xffff ^ (frmMain.Nozzels[(int) NUDNozzel.Value - 1].V1 |
                frmMain.Nozzels[(int) NUDNozzel.Value - 1].V3);

            frmMain.OutRelays(frmMain.Relays);
        }

        private void V3_Click(object sender, EventArgs e)
        {
            // V3 is toggled. It clears V1 and V2 only when the chosen factory's text contains
            // "Mellalin", so elsewhere V3 may run alongside them.
            frmMain.Relays ^= 
                frmMain.Nozzels[(int) NUDNozzel.Value - 1].V3;

            if (CMBFactory.Text.Contains("Mellalin"))
            frmMain.Relays &= 
                0xffff ^ (frmMain.Nozzels[(int) NUDNozzel.Value - 1].V1 |
                frmMain.Nozzels[(int) NUDNozzel.Value - 1].V2);

            frmMain.OutRelays(frmMain.Relays);
        }

        private void V4_Click(object sender, EventArgs e)
        {
            // V4 is only toggled, so a second press restores the previous bit and no other bit is
            // touched. V5 to V7, the clamp and the fail lamp work the same way.
            frmMain.Relays ^= 
                frmMain.Nozzels[(int) NUDNozzel.Value - 1].V4;

            frmMain.OutRelays(frmMain.Relays);
        }

        private void V5_Click(object sender, EventArgs e)
        {
            frmMain.Relays ^= 
                frmMain.Nozzels[(int) NUDNozzel.Value - 1].V5;
            frmMain.OutRelays(frmMain.Relays);
        }

        private void V6_Click(object sender, EventArgs e)
        {
            frmMain.Relays ^= 
                frmMain.Nozzels[(int) NUDNozzel.Value - 1].V6;
            frmMain.OutRelays(frmMain.Relays);
        }

        private void V7_Click(object sender, EventArgs e)
        {
            frmMain.Relays ^= 
                frmMain.Nozzels[(int) NUDNozzel.Value - 1].V7;
            frmMain.OutRelays(frmMain.Relays);
        }

        private void VClamp_Click(object sender, EventArgs e)
        {
            frmMain.Relays ^= 
                frmMain.Nozzels[(int) NUDNozzel.Value - 1].V8;
            frmMain.OutRelays(frmMain.Relays);
        }

        private void FailLamp_Click(object sender, EventArgs e)
        {
            frmMain.Relays ^= 
                frmMain.Nozzels[(int) NUDNozzel.Value - 1].V9;
            frmMain.OutRelays(frmMain.Relays);
        }
    }


}

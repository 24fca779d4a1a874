/*
 * Runs the calibration side of the manufacture form. It shows which valves of the selected nozzle
 * are energised, keeps per-nozzle sensor calibration in TempNozzels while the operator moves
 * between nozzles, and turns two calibration points per sensor into a slope and offset. The nozzle
 * spinner is the hub: a change first saves the text boxes into the old nozzle's slot through
 * RecordNozzelCalibration, and only then fills them from the new slot with LoadNozzelCalibration.
 * When the save fails, the spinner is put back. Filling those boxes, typing in them or capturing a
 * live A2D reading all raise TextChanged, which reruns CalculateCofOff, while other handlers send
 * a one-byte write frame over the shared serial port, pick a pneumatic map picture and open helper
 * windows.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ValneVik.Forms;

public partial class frmManufacture : Form
{




    /// <summary>
    /// Paints each valve indicator for the nozzle picked in NUDNozzel by ANDing that nozzle's bit
    /// mask for the valve with frmMain.Relays: any shared bit gives red, none gives DimGray. For
    /// example, Relays 0b0101 with a mask of 0b0100 lights the valve, while a mask of 0b0010 leaves
    /// it gray. The spinner is 1-based, so nozzle 1 reads element 0; a spinner at 0 makes the index
    /// -1, and the exception is logged and shown.
    /// </summary>
    public static void ShowValves(int rly)
    {
        try
        {
            if ((frmMain.Relays & frmMain.Nozzels[(int)NUDNozzel.Value - 1].V1) > 0)
            {
                V1.BackColor = Color.Red;
            }
            else
            {
                V1.BackColor = Color.DimGray;
            }
            if ((frmMain.Relays & frmMain.Nozzels[(int)NUDNozzel.Value - 1].V2) > 0)
            {
                V2.BackColor = Color.Red;
            }
            else
            {
                V2.BackColor = Color.DimGray;
            }
            if ((frmMain.Relays & frmMain.Nozzels[(int)NUDNozzel.Value - 1].V3) > 0)
            {
                V3.BackColor = Color.Red;
            }
            else
            {
                V3.BackColor = Color.DimGray;
            }
            if ((frmMain.Relays & frmMain.Nozzels[(int)NUDNozzel.Value - 1].V4) > 0)
            {
                V4.BackColor = Color.Red;
            }
            else
            {
                V4.BackColor = Color.DimGray;
            }
            if ((frmMain.Relays & frmMain.Nozzels[(int)NUDNozzel.Value - 1].V5) > 0)
            {
                V5.BackColor = Color.Red;
            }
            else
            {
                V5.BackColor = Color.DimGray;
            }
            if ((frmMain.Relays & frmMain.Nozzels[(int)NUDNozzel.Value - 1].V6) > 0)
            {
                V6.BackColor = Color.Red;
            }
            else
            {
                V6.BackColor = Color.DimGray;
            }
            if ((frmMain.Relays & frmMain.Nozzels[(int)NUDNozzel.Value - 1].V7) > 0)
            {
                V7.BackColor = Color.Red;
            }
            else
            {
                V7.BackColor = Color.DimGray;
            }
            // The eighth mask drives the clamp indicator and the ninth drives the fail lamp, not
            // labels named V8 and V9.
            if ((frmMain.Relays & frmMain.Nozzels[(int)NUDNozzel.Value - 1].V8) > 0)
            {
                VClamp.BackColor = Color.Red;
            }
            else
            {
                VClamp.BackColor = Color.DimGray;
            }
            if ((frmMain.Relays & frmMain.Nozzels[(int)NUDNozzel.Value - 1].V9) > 0)
            {
                FailLamp.BackColor = Color.Red;
            }
            else
            {
                FailLamp.BackColor = Color.DimGray;
            }
            // The three status LEDs follow frmMain flags rather than relay bits; any nonzero flag
            // lights the LED in its own colour.
            if (frmMain.GoodStatus == 0)
            {
                LblGoodLed.BackColor = Color.DimGray;
            }
            else
            {
                LblGoodLed.BackColor = Color.LimeGreen;
            }
            if (frmMain.BadStatus == 0)
            {
                LblBadLed.BackColor = Color.DimGray;
            }
            else
            {
                LblBadLed.BackColor = Color.OrangeRed;
            }
            if (frmMain.WaitStatus == 0)
            {
                LblWaitLed.BackColor = Color.DimGray;
            }
            else
            {
                LblWaitLed.BackColor = Color.Yellow;
            }
            // This second pass must come after the relay pass. A valve whose mask is 0 can never
            // match a relay bit, so it was just painted DimGray, and here it is repainted
            // LightGray to set unassigned valves apart from assigned valves that are off.
            if (frmMain.Nozzels[(int)NUDNozzel.Value - 1].V1 == 0)
            {
                V1.BackColor = Color.LightGray;
            }
            if (frmMain.Nozzels[(int)NUDNozzel.Value - 1].V2 == 0)
            {
                V2.BackColor = Color.LightGray;
            }
            if (frmMain.Nozzels[(int)NUDNozzel.Value - 1].V3 == 0)
            {
                V3.BackColor = Color.LightGray;
            }
            if (frmMain.Nozzels[(int)NUDNozzel.Value - 1].V4 == 0)
            {
                V4.BackColor = Color.LightGray;
            }
            if (frmMain.Nozzels[(int)NUDNozzel.Value - 1].V5 == 0)
            {
                V5.BackColor = Color.LightGray;
            }
            if (frmMain.Nozzels[(int)NUDNozzel.Value - 1].V6 == 0)
            {
                V6.BackColor = Color.LightGray;
            }
            if (frmMain.Nozzels[(int)NUDNozzel.Value - 1].V7 == 0)
            {
                V7.BackColor = Color.LightGray;
            }
            if (frmMain.Nozzels[(int)NUDNozzel.Value - 1].V8 == 0)
            {
                VClamp.BackColor = Color.LightGray;
            }
            if (frmMain.Nozzels[(int)NUDNozzel.Value - 1].V9 == 0)
            {
                FailLamp.BackColor = Color.LightGray;
            }
        }
        catch (Exception ex)
        {
            // Errors go to the main log and are also shown in a message box whose caption carries
            // a note number that identifies this handler.
            frmMain.GetLog(ex.Message);
            MessageBox.Show(":لطفن این تصویر را ارسال کنید:\r\n\r\n" + ex.Message, ".__________.dEBUG NOTE 59 .__________.");
        }
    }

    /// <summary>
    /// Holding Control when a key goes down sets the CTRL flag and relabels the apply button; this
    /// handler only ever sets the flag.
    /// </summary>
    private void frmManufacture_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Control)
        {
            CTRL = true;
            // The doubled ampersand shows as a single & on the button, because WinForms treats a
            // lone & as a mnemonic marker.
            btnApply.Text = "Apply && gifnoc.ini";
        }
    }

    /// <summary>
    /// Builds an ASCII frame that writes one byte at a hex address and sends it on the shared port.
    /// The frame is transmitter id, unit id, "f", four address characters, "01", two data
    /// characters, then the checksum of everything before it and CRLF.
    /// </summary>
    private void BtnWriteFlash_Click(object sender, EventArgs e)
    {
        // Padding with zeros and keeping the last four characters fixes the width: "1a" becomes
        // "001A", and an over-long "12345" keeps only "2345".
        string text = "0000" + TBeepromAddress.Text.ToUpper();
        text = text.Substring(text.Length - 4, 4);
        string frame = frmMain.TransmitterID + frmMain.ThisUnitID + "f" + text + "01";
        // The data byte is fitted to two characters the same way: "f" becomes "0F", and an empty
        // box gives "00".
        text = "00" + TBeepromByte.Text.ToUpper();
        text = text.Substring(text.Length - 2, 2);
        frame += text;
        // The checksum is taken over the frame before it is appended, so it covers ids, command,
        // address and data but not itself or the line ending.
        frame = frame + frmMain.CheckSum(frame) + "\r\n";
        // When that button is visible, a copy of each frame is appended to a text file. This
        // happens before the port check, so the copy is written even when nothing is sent.
        if (frmMain.BtnRalriTor.Visible)
        {
            File.AppendAllText("b:\\SerialDatas.txt", frame);
        }
        if (!frmMain.RS232.IsOpen)
        {
            MessageBox.Show("Port is closed.!");
            return;
        }
        // A write failure is only logged; the operator gets no message box here.
        try
        {
            frmMain.RS232.Write(frame);
        }
        catch (Exception ex)
        {
            frmMain.GetLog(ex.Message);
        }
    }

    private void BtnOSK_Click(object sender, EventArgs e)
    {
        // Starts the system on-screen keyboard as a separate process and returns without waiting
        // for it.
        Process.Start("osk.exe");
    }

    private void button6_Click(object sender, EventArgs e)
    {
    }

    private void button5_Click(object sender, EventArgs e)
    {
    }

    private void LblGoodLed_Click(object sender, EventArgs e)
    {
    }

    private void LblWaitLed_Click(object sender, EventArgs e)
    {
    }

    private void LblBadLed_Click(object sender, EventArgs e)
    {
    }

    private void BtnOk_Click(object sender, EventArgs e)
    {
        // Apply has to run before close so the edits are taken; the 50 ms pause blocks the UI
        // thread between the two clicks.
        btnApply.PerformClick();
        Thread.Sleep(50);
        btnClose.PerformClick();
    }

    /// <summary>
    /// Saves the text boxes into the nozzle that was showing, then loads the newly picked one. For
    /// example, going from 2 to 3 records into TempNozzels[1], loads TempNozzels[2] and calls
    /// LoadProcessList(2).
    /// </summary>
    private void NUDNozzel_ValueChanged(object sender, EventArgs e)
    {
        try
        {
            // Enabled doubles as a re-entry guard. The revert below sets it false before putting
            // the old value back, and the ValueChanged raised by that assignment lands here,
            // re-enables the spinner and returns without saving or loading anything.
            if (!NUDNozzel.Enabled)
            {
                NUDNozzel.Enabled = true;
                return;
            }
            // NUDNozzelMem holds the last accepted value, and copying it out first keeps the
            // previous nozzle number for the save and for a revert. When that number is 0,
            // RecordNozzelCalibration stores nothing and returns true, so the new nozzle simply
            // loads.
            NUDpastValue = NUDNozzelMem;
            NUDNozzelMem = NUDNozzel.Value;
            if (RecordNozzelCalibration((int)NUDpastValue))
            {
                LoadNozzelCalibration((int)NUDNozzel.Value);
                frmMain.LoadProcessList((int)NUDNozzel.Value - 1);
            }
            else
            {
                // When saving fails, the spinner goes back to the old nozzle, and the text boxes
                // keep what the operator typed so it can be corrected.
                NUDNozzel.Enabled = false;
                NUDNozzelMem = NUDpastValue;
                NUDNozzel.Value = NUDpastValue;
            }
            NUDNozzel.Enabled = true;
        }
        catch (Exception ex)
        {
            frmMain.GetLog(ex.Message);
            MessageBox.Show(":لطفن این تصویر را ارسال کنید:\r\n\r\n" + ex.Message, ".__________.dEBUG NOTE 60 .__________.");
        }
    }

    /// <summary>
    /// Copies the text boxes into TempNozzels for the 1-based nozzle n; 0 means no nozzle and
    /// succeeds without writing. Fields are assigned one by one, so if a parse fails midway, the
    /// fields before it already hold the new values and later ones keep the old. False is then
    /// returned so the caller can revert the spinner.
    /// </summary>
    public static bool RecordNozzelCalibration(int n)
    {
        if (n == 0)
        {
            return true;
        }
        try
        {
            n--;
            TempNozzels[n].VacSensorSerialNo = tbVacSerialNo.Text;
            // decimal.Parse uses the current culture, so the typed decimal separator must match
            // it; an empty box throws and lands in the catch.
            TempNozzels[n].VacY1 = decimal.Parse(TxtVacPressure1.Text);
            TempNozzels[n].A2DVacX1 = decimal.Parse(TxtVacATD1.Text);
            TempNozzels[n].VacY2 = decimal.Parse(TxtVacPressure2.Text);
            TempNozzels[n].A2DVacX2 = decimal.Parse(TxtVacATD2.Text);
            TempNozzels[n].LowSensorSerialNo = tbLowSerialNo.Text;
            TempNozzels[n].LowY1 = decimal.Parse(TxtLowPressure1.Text);
            TempNozzels[n].A2DLowX1 = decimal.Parse(TxtLowATD1.Text);
            TempNozzels[n].LowY2 = decimal.Parse(TxtLowPressure2.Text);
            TempNozzels[n].A2DLowX2 = decimal.Parse(TxtLowATD2.Text);
            TempNozzels[n].HighSensorSerialNo = tbHighSerialNo.Text;
            TempNozzels[n].HighY1 = decimal.Parse(TxtHighPressure1.Text);
            TempNozzels[n].A2DHighX1 = decimal.Parse(TxtHighATD1.Text);
            TempNozzels[n].HighY2 = decimal.Parse(TxtHighPressure2.Text);
            TempNozzels[n].A2DHighX2 = decimal.Parse(TxtHighATD2.Text);
            TempNozzels[n].DPSensorSerialNo = tbDPSerialNo.Text;
            TempNozzels[n].DPY1 = decimal.Parse(TxtDpPressure1.Text);
            TempNozzels[n].A2DDPX1 = decimal.Parse(TxtDpATD1.Text);
            TempNozzels[n].DPY2 = decimal.Parse(TxtDpPressure2.Text);
            TempNozzels[n].A2DDPX2 = decimal.Parse(TxtDpATD2.Text);
            TempNozzels[n].VacLeakCof = decimal.Parse(txtVacLeakCof.Text);
            TempNozzels[n].LowLeakCof = decimal.Parse(txtLowLeakCof.Text);
            TempNozzels[n].HighLeakCof = decimal.Parse(txtHighLeakCof.Text);
            TempNozzels[n].VacLeakOff = decimal.Parse(txtVacLeakOff.Text);
            TempNozzels[n].LowLeakOff = decimal.Parse(txtLowLeakOff.Text);
            TempNozzels[n].HighLeakOff = decimal.Parse(txtHighLeakOff.Text);
            // The three check boxes cannot fail, so reaching them means every numeric field
            // parsed.
            TempNozzels[n].ClampExist = CBClamp.Checked;
            TempNozzels[n].ACShow = CBACShow.Checked;
            TempNozzels[n].ProxyStart = CBProxyStart.Checked;
            return true;
        }
        catch (Exception ex)
        {
            MessageBox.Show("\r\n.تغییراتی که داده اید، ذخیره نمیشوند\r\nگویا پارامتری غلط تنظیم شده است\r\n\r\n" + ex.Message, "________________________________________________________:توجه کنید__________");
            return false;
        }
    }

    /// <summary>
    /// Fills the text boxes from TempNozzels for the 1-based nozzle n, the reverse of
    /// RecordNozzelCalibration; 0 leaves the form untouched. Each assignment to a watched box fires
    /// its TextChanged handler, so CalculateCofOff reruns many times while old and new values are
    /// mixed. Only the run after the last calibration point decides what stays shown.
    /// </summary>
    public static bool LoadNozzelCalibration(int n)
    {
        if (n == 0)
        {
            return true;
        }
        try
        {
            n--;
            tbVacSerialNo.Text = TempNozzels[n].VacSensorSerialNo;
            // Pressures are shown rounded to one decimal, while A2D and leak values are shown in
            // full. Saving reparses the text, so the rounding sticks once the nozzle is left:
            // 12.25 shows as "12.2" under to-even rounding and is stored back as 12.2.
            TxtVacPressure1.Text = Math.Round(TempNozzels[n].VacY1, 1).ToString();
            TxtVacATD1.Text = TempNozzels[n].A2DVacX1.ToString();
            TxtVacPressure2.Text = Math.Round(TempNozzels[n].VacY2, 1).ToString();
            TxtVacATD2.Text = TempNozzels[n].A2DVacX2.ToString();
            tbLowSerialNo.Text = TempNozzels[n].LowSensorSerialNo;
            TxtLowPressure1.Text = Math.Round(TempNozzels[n].LowY1, 1).ToString();
            TxtLowATD1.Text = TempNozzels[n].A2DLowX1.ToString();
            TxtLowPressure2.Text = Math.Round(TempNozzels[n].LowY2, 1).ToString();
            TxtLowATD2.Text = TempNozzels[n].A2DLowX2.ToString();
            tbHighSerialNo.Text = TempNozzels[n].HighSensorSerialNo;
            TxtHighPressure1.Text = Math.Round(TempNozzels[n].HighY1, 1).ToString();
            TxtHighATD1.Text = TempNozzels[n].A2DHighX1.ToString();
            TxtHighPressure2.Text = Math.Round(TempNozzels[n].HighY2, 1).ToString();
            TxtHighATD2.Text = TempNozzels[n].A2DHighX2.ToString();
            tbDPSerialNo.Text = TempNozzels[n].DPSensorSerialNo;
            TxtDpPressure1.Text = Math.Round(TempNozzels[n].DPY1, 1).ToString();
            TxtDpATD1.Text = TempNozzels[n].A2DDPX1.ToString();
            TxtDpPressure2.Text = Math.Round(TempNozzels[n].DPY2, 1).ToString();
            TxtDpATD2.Text = TempNozzels[n].A2DDPX2.ToString();
            txtVacLeakCof.Text = TempNozzels[n].VacLeakCof.ToString();
            txtLowLeakCof.Text = TempNozzels[n].LowLeakCof.ToString();
            txtHighLeakCof.Text = TempNozzels[n].HighLeakCof.ToString();
            txtVacLeakOff.Text = TempNozzels[n].VacLeakOff.ToString();
            txtLowLeakOff.Text = TempNozzels[n].LowLeakOff.ToString();
            txtHighLeakOff.Text = TempNozzels[n].HighLeakOff.ToString();
            CBClamp.Checked = TempNozzels[n].ClampExist;
            CBACShow.Checked = TempNozzels[n].ACShow;
            CBProxyStart.Checked = TempNozzels[n].ProxyStart;
            return true;
        }
        catch (Exception ex)
        {
            MessageBox.Show("\r\n.پارامترها قابل بارگذاری نیستند\r\nگویا پارامتری غلط تنظیم شده است\r\n\r\n" + ex.Message, "________________________________________________________:توجه کنید__________");
            return false;
        }
    }

    /// <summary>
    /// Works out the slope and offset of each sensor from its two calibration points. A sensor is
    /// skipped when any of its four fields is empty or its two A2D readings are equal. A number
    /// that fails to parse is caught, logged and shown in a message box.
    /// </summary>
    public static void CalculateCofOff()
    {
        try
        {
            // The empty checks come first so that short-circuit evaluation never parses a blank
            // box. A non-numeric entry still throws and ends the whole try, so sensors after it
            // are not updated in that run.
            if (TxtVacPressure2.Text != "" && TxtVacPressure1.Text != "" && TxtVacATD1.Text != "" && TxtVacATD2.Text != "" && (double.Parse(TxtVacATD2.Text) - double.Parse(TxtVacATD1.Text)) != 0.0)
            {
                // Slope is (P2 - P1) / (A2D2 - A2D1), written with at least one decimal and cut to
                // 7 characters after padding with zeros. For example, points (100, 20.0) and (900,
                // 100.0) give 80 / 800 = 0.1, which becomes "0.10000", and a slope of 2 becomes
                // "2.00000". The padding means a short result never makes Substring throw.
                txtSensorCofV.Text = (((double.Parse(TxtVacPressure2.Text) - double.Parse(TxtVacPressure1.Text)) / (double.Parse(TxtVacATD2.Text) - double.Parse(TxtVacATD1.Text))).ToString("0.0##############") + "000000000000").Substring(0, 7);
                // The offset is P1 - slope * A2D1, and it uses the truncated slope read back from
                // the text box, so it matches the slope that is shown. For example, 20.0 - 0.10000
                // * 100 gives 10, shown as "10.000000000".
                txtSensorOffV.Text = ((double.Parse(TxtVacPressure1.Text) - double.Parse(txtSensorCofV.Text) * double.Parse(TxtVacATD1.Text)).ToString("0.0##############") + "000000000000").Substring(0, 12);
            }
            // The low, high and differential sensors repeat the vacuum steps with their own boxes.
            if (TxtLowPressure2.Text != "" && TxtLowPressure1.Text != "" && TxtLowATD1.Text != "" && TxtLowATD2.Text != "" && (double.Parse(TxtLowATD2.Text) - double.Parse(TxtLowATD1.Text)) != 0.0)
            {
                // A minus sign counts toward the 7 characters, so a slope of -0.125 becomes
                // "-0.1250".
                txtSensorCofL.Text = (((double.Parse(TxtLowPressure2.Text) - double.Parse(TxtLowPressure1.Text)) / (double.Parse(TxtLowATD2.Text) - double.Parse(TxtLowATD1.Text))).ToString("0.0##############") + "000000000000").Substring(0, 7);
                txtSensorOffL.Text = ((double.Parse(TxtLowPressure1.Text) - double.Parse(txtSensorCofL.Text) * double.Parse(TxtLowATD1.Text)).ToString("0.0##############") + "000000000000").Substring(0, 12);
            }
            if (TxtHighPressure2.Text != "" && TxtHighPressure1.Text != "" && TxtHighATD1.Text != "" && TxtHighATD2.Text != "" && (double.Parse(TxtHighATD2.Text) - double.Parse(TxtHighATD1.Text)) != 0.0)
            {
                // Large slopes lose decimals to the fixed width: 1234.5678 is shown as "1234.56",
                // and the offset is then computed from that shorter value.
                txtSensorCofH.Text = (((double.Parse(TxtHighPressure2.Text) - double.Parse(TxtHighPressure1.Text)) / (double.Parse(TxtHighATD2.Text) - double.Parse(TxtHighATD1.Text))).ToString("0.0##############") + "000000000000").Substring(0, 7);
                txtSensorOffH.Text = ((double.Parse(TxtHighPressure1.Text) - double.Parse(txtSensorCofH.Text) * double.Parse(TxtHighATD1.Text)).ToString("0.0##############") + "000000000000").Substring(0, 12);
            }
            if (TxtDpPressure2.Text != "" && TxtDpPressure1.Text != "" && TxtDpATD1.Text != "" && TxtDpATD2.Text != "" && (double.Parse(TxtDpATD2.Text) - double.Parse(TxtDpATD1.Text)) != 0.0)
            {
                txtDPCof.Text = (((double.Parse(TxtDpPressure2.Text) - double.Parse(TxtDpPressure1.Text)) / (double.Parse(TxtDpATD2.Text) - double.Parse(TxtDpATD1.Text))).ToString("0.0##############") + "000000000000").Substring(0, 7);
                // The differential offset is cut to 9 characters rather than 12, so it shows fewer
                // decimals: an offset of 10 appears as "10.000000".
                txtDPOff.Text = ((double.Parse(TxtDpPressure1.Text) - double.Parse(txtDPCof.Text) * double.Parse(TxtDpATD1.Text)).ToString("0.0##############") + "000000000000").Substring(0, 9);
            }
        }
        catch (Exception ex)
        {
            frmMain.GetLog(ex.Message);
            MessageBox.Show("\r\n.فرمول ها قابل محاسبه نیستند\r\nگویا پارامتری غلط تنظیم شده است\r\n\r\n" + ex.Message, "________________________________________________________:توجه کنید__________");
        }
    }

    /// <summary>
    /// Each of the sixteen calibration-point boxes has a handler like this that recomputes all four
    /// sensors, not only its own, so any edit, load or captured reading refreshes every slope and
    /// offset.
    /// </summary>
    private void TxtVacATD1_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void TxtVacPressure1_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void TxtVacATD2_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void TxtVacPressure2_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void TxtLowATD1_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void TxtLowPressure1_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void TxtLowPressure2_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void TxtLowATD2_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void TxtHighATD1_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void TxtHighPressure1_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void TxtHighPressure2_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void TxtHighATD2_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void TxtDpATD1_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void TxtDpPressure1_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void TxtDpPressure2_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void TxtDpATD2_TextChanged(object sender, EventArgs e)
    {
        CalculateCofOff();
    }

    private void BtnVacAtd1_Click(object sender, EventArgs e)
    {
        // Takes the live reading of the selected nozzle's vacuum channel as the first point,
        // rounded to a whole count: 512.5 becomes "512" under to-even rounding. The text change
        // then triggers CalculateCofOff.
        TxtVacATD1.Text = Math.Round(frmMain.A2DCHANNEL[frmMain.Nozzels[(int)NUDNozzel.Value - 1].VacuumChannel]).ToString();
    }

    private void BtnVacAtd2_Click(object sender, EventArgs e)
    {
        TxtVacATD2.Text = Math.Round(frmMain.A2DCHANNEL[frmMain.Nozzels[(int)NUDNozzel.Value - 1].VacuumChannel]).ToString();
    }

    /// <summary>
    /// The other capture buttons work the same way, each reading the channel its sensor is mapped
    /// to for the selected nozzle.
    /// </summary>
    private void BtnLowAtd1_Click(object sender, EventArgs e)
    {
        TxtLowATD1.Text = Math.Round(frmMain.A2DCHANNEL[frmMain.Nozzels[(int)NUDNozzel.Value - 1].LowChannel]).ToString();
    }

    private void BtnLowAtd2_Click(object sender, EventArgs e)
    {
        TxtLowATD2.Text = Math.Round(frmMain.A2DCHANNEL[frmMain.Nozzels[(int)NUDNozzel.Value - 1].LowChannel]).ToString();
    }

    private void BtnHighAtd1_Click(object sender, EventArgs e)
    {
        TxtHighATD1.Text = Math.Round(frmMain.A2DCHANNEL[frmMain.Nozzels[(int)NUDNozzel.Value - 1].HighChannel]).ToString();
    }

    private void BtnHighAtd2_Click(object sender, EventArgs e)
    {
        TxtHighATD2.Text = Math.Round(frmMain.A2DCHANNEL[frmMain.Nozzels[(int)NUDNozzel.Value - 1].HighChannel]).ToString();
    }

    private void BtnDpAtd1_Click(object sender, EventArgs e)
    {
        TxtDpATD1.Text = Math.Round(frmMain.A2DCHANNEL[frmMain.Nozzels[(int)NUDNozzel.Value - 1].DPChannel]).ToString();
    }

    private void BtnDpAtd2_Click(object sender, EventArgs e)
    {
        TxtDpATD2.Text = Math.Round(frmMain.A2DCHANNEL[frmMain.Nozzels[(int)NUDNozzel.Value - 1].DPChannel]).ToString();
    }

    /// <summary>
    /// Chooses the pneumatic map picture from the part of the selected item before its first space,
    /// lower-cased. For example, an item "2abc Line" gives the key "2abc". Several keys share one
    /// picture, and an unknown key leaves the current picture in place.
    /// </summary>
    private void CMBFactory_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string text = CMBFactory.SelectedItem.ToString();
            if (text == "")
            {
                return;
            }
            // An item without a space makes IndexOf return -1, so Substring throws and the error
            // is logged and shown; a null selection fails on ToString the same way.
            text = text.Substring(0, text.IndexOf(" ")).ToLower();
            switch (text)
            {
                case "1lia":
                case "1behran":
                    // Pictures are loaded by path from the folder the program started from.
                    PBPneumaticMap.ImageLocation = Application.StartupPath + "\\1WellaNia.jpg";
                    return;
                case "1diaco":
                    PBPneumaticMap.ImageLocation = Application.StartupPath + "\\1diaco.jpg";
                    return;
                case "1shahin":
                    PBPneumaticMap.ImageLocation = Application.StartupPath + "\\1behran.jpg";
                    return;
                case "2behran":
                    PBPneumaticMap.ImageLocation = Application.StartupPath + "\\2behran.jpg";
                    return;
                case "3behran":
                    PBPneumaticMap.ImageLocation = Application.StartupPath + "\\3behran.jpg";
                    return;
                case "4behran":
                    PBPneumaticMap.ImageLocation = Application.StartupPath + "\\4behran.jpg";
                    return;
                case "1gama":
                case "2gama":
                case "3gama":
                    PBPneumaticMap.ImageLocation = Application.StartupPath + "\\1gama.jpg";
                    return;
                case "1fara":
                    PBPneumaticMap.ImageLocation = Application.StartupPath + "\\1fara.jpg";
                    return;
                case "1diar":
                    PBPneumaticMap.ImageLocation = Application.StartupPath + "\\1diar.jpg";
                    return;
                case "2diar":
                    PBPneumaticMap.ImageLocation = Application.StartupPath + "\\2diar.jpg";
                    return;
                case "1rooeen":
                    PBPneumaticMap.ImageLocation = Application.StartupPath + "\\1rooeen.jpg";
                    return;
            }
        }
        catch (Exception ex)
        {
            frmMain.GetLog(ex.Message);
            MessageBox.Show(":لطفن این تصویر را ارسال کنید:\r\n\r\n" + ex.Message, ".__________.dEBUG NOTE 61 .__________.");
        }
    }

    private void CBAutoOffset_CheckedChanged(object sender, EventArgs e)
    {
    }

    private void LblGotoSupervisor_Click(object sender, EventArgs e)
    {
        // Opens the supervisor form modally, so this handler returns only when that window closes;
        // each click makes a new instance.
        frmSupervisor frmSupervisor = new frmSupervisor();
        frmSupervisor.ShowDialog();
    }

    /// <summary>
    /// Disposes the designer's components container only on an explicit dispose, then lets the base
    /// Form release its handle and child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}

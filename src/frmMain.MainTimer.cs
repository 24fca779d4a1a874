/*
 * Runs one leak-test station from a Windows Forms timer tick in five stages: serial packets,
 * pressure math, nozzle step timing, relay output, then the marker queue. Each tick calls
 * RS232Incom and then reads Packets[1..PacketsPointer]. Each good packet turns raw A2DCHANNEL
 * readings into pressure with a two-point line and smooths them in two stages. The tick then ORs
 * every nozzle's Relays into one word for OutRelays and sends at most one marker job. State passes
 * through static fields shared with the rest of frmMain: Nozzels, Relays, LblMsg, MarkerQueue.
 * Messages set anywhere in a tick reach the screen only at its end.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ValneVik.Forms;
using Application = System.Windows.Forms.Application;
using Color = System.Drawing.Color;
using DataFormats = System.Windows.Forms.DataFormats;
using DragDropEffects = System.Windows.Forms.DragDropEffects;
using Timer = System.Windows.Forms.Timer;

namespace ValneVik
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Builds the current Persian-calendar date as year, month and day joined by Seperator,
        /// with month and day padded to two digits (month 3 becomes "03"). On an exception it logs,
        /// shows a box and returns whatever was built so far, which may be empty.
        /// </summary>
        public static string Get_PersianDate(string Seperator)
        {
            string ShamsiDate = "";
            try
            {
                int Year, Month, Day;
                PersianCalendar ParsianCalendar = new PersianCalendar();
                // One reading of the clock, so year, month and day belong to the same instant.
                DateTime Now = DateTime.Now;

                Year = ParsianCalendar.GetYear(Now);
                Month = ParsianCalendar.GetMonth(Now);
                Day = ParsianCalendar.GetDayOfMonth(Now);
                ShamsiDate = Year.ToString();
                // Padding by hand keeps every date the same width, so dates sort and line up as
                // text.
                if (Month < 10) ShamsiDate += Seperator + "0" + Month.ToString();
                else ShamsiDate += Seperator + Month.ToString();
                if (Day < 10) ShamsiDate += Seperator + "0" + Day.ToString();
                else ShamsiDate += Seperator + Day.ToString();
            }
            catch (Exception d)
            {
                GetLog(d.Message);
                System.Windows.Forms.MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + d.Message, ".__________.dEBUG NOTE 3 .__________.");

            }
            return ShamsiDate;
        }

        /// <summary>
        /// Main loop of the station at a 150 ms interval. Each tick reads the packets received so
        /// far, updates every nozzle's pressures and steps, and writes the merged relay word out.
        /// Every sixth tick also does slower chores: the report merge, the clock, the layout and
        /// the status blinking.
        /// </summary>
        private void MainTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Re-entrancy guard: Application.DoEvents near the end can pump another Tick while
                // this one is still running. An exception skips the reset at the end, so the catch
                // resets the flag too.
                if (timerflag)
                {
                    return;
                }
                timerflag = true;
                DateTime TimeStart = DateTime.Now;
                // Hands focus back to the barcode box unless the operator is typing in one of the
                // editable fields, so scanner input lands there.
                if (!(txtFail.Focused | txtPartNo.Focused | txtSuccess.Focused | txtBarcode.Focused | cmbPressureUnit.Focused))
                {
                    txtBarcode.Focus();
                    txtBarcode.SelectAll();
                }
                // ShowAll asks for a full redraw when the form was resized since the last tick;
                // the blink branch also forces it.
                ShowAll = (Width != PastWinSizeX) || (Height != PastWinSizeY);
                PastWinSizeX = Width;
                PastWinSizeY = Height;
                //=================================================================================== Blinker
                if (BlinkTimer > 0) BlinkTimer--;
                else
                {
                    // Auto-repeat: when the nozzle picked in numericUpDown1 (1-based) is idle,
                    // only its start flag is set. The nozzle loop further down then calls
                    // NozzelsStart_Click on the same tick.
                    if ((!Nozzels[(int)(numericUpDown1.Value - 1)].Starts) && CBAutoRepeat.Checked)
                    {
                        Thread.Sleep(0);
                        Nozzels[(int)(numericUpDown1.Value - 1)].BtnStartClicked = true;
                    }
                    // TempBool ends true only when no nozzle is running, so the report file is
                    // never merged mid-test.
                    bool TempBool = true;
                    for (int k = 0; k < Nozzels.Length; k++) { TempBool &= (!Nozzels[k].Starts); }
                    // A non-empty temporary report is appended to ReportFileName and then deleted,
                    // so each chunk is merged once. The status bar shows the added length and the
                    // new total.
                    if (File.Exists(Application.StartupPath + "\\tempReport.txt"))
                    {
                        String Str = File.ReadAllText(Application.StartupPath + "\\tempReport.txt", Encoding.Default);
                        TempBool &= (Str.Length > 0);
                        if (TempBool)
                        {
                            File.AppendAllText(ReportFileName, Str, Encoding.Default);
                            File.Delete(Application.StartupPath + "\\tempReport.txt");
                            sbReportSize.Text = "  " + Str.Length + " --> " + File.ReadAllText(ReportFileName).Length + " (bytes)";
                        }
                    }
                    // The countdown runs 5, 4, 3, 2, 1, 0 and then this branch resets it, so the
                    // branch runs every sixth tick (about 0.9 s at 150 ms).
                    ShowAll = true;
                    BlinkFlag = !BlinkFlag;
                    BlinkTimer = 5;
                    LblDate.Text = Get_PersianDate("/");
                    LblTime.Text = DateTime.Now.ToLongTimeString();

                    // RTS goes high while any nozzle's status starts with "v" in any case; the
                    // loop covers the whole Nozzels array, not just NozzelsQty.
                    bool AnyTestRunning = false;
                    for (int i = Nozzels.Length; i > 0; i--)
                        AnyTestRunning |= (Nozzels[i - 1].OperationStatus.ToLower().StartsWith("v"));
                    RS232.RtsEnable = AnyTestRunning;
                    apndstr = "";
                    // Swaps one space and sixteen spaces before "Failed" on every blink, so a port
                    // failure text visibly shifts back and forth.
                    if (sbPortstatus.Text.Contains("                Failed")) sbPortstatus.Text = sbPortstatus.Text.Replace("                Failed", " Failed");
                    else if (sbPortstatus.Text.Contains(" Failed")) sbPortstatus.Text = sbPortstatus.Text.Replace(" Failed", "                Failed");
                    if (sbPortstatusMarker.Text.Contains("                Failed")) sbPortstatusMarker.Text = sbPortstatusMarker.Text.Replace("                Failed", " Failed");
                    else if (sbPortstatusMarker.Text.Contains(" Failed")) sbPortstatusMarker.Text = sbPortstatusMarker.Text.Replace(" Failed", "                Failed");


                    // Keeps the marker text box, the curve and the header sized to the form, once
                    // per blink.
                    RTBMarkerIncom.Size = new Size(Width - panel2.Location.X - RTBMarkerIncom.Location.X - 20, RTBMarkerIncom.Size.Height);
                    PBCurve.Width = Width - 30;
                    PBHeader.Width = PBCurve.Width;
                    PBCurve.Height = Sbar.Location.Y - BtnVac.Location.Y - BtnVac.Height - 5;
                    WaitStatus = 0;

                }
                // The online indicator hides once this count runs down to zero; each tick lowers
                // it by one.
                OnlineTimeout--;
                Online.Visible = (OnlineTimeout > 0);

                /////////////// Shutdown logic 
                // A fail count that is no number, such as an empty box while it is retyped, is
                // not negative.
                if ((int.TryParse(txtFail.Text, out int FailCount) && FailCount < 0) || Nozzels[0].StartKey)
                {
                    // Counts ticks while the start key of nozzle 0 is held or the fail count is
                    // negative; any other tick clears the count and the message.
                    Shuttdown_TM++;
                }
                else if (Shuttdown_TM > 0)
                {
                    Shuttdown_TM = 0;
                    LblMsg = "";
                }
                // A countdown appears after about one second of holding and shows the seconds
                // left until the shutdown fires. At the 150 ms interval, tick 7 shows (40+1-7) *
                // 0.15 = "5.1".
                if (Shuttdown_TM > (1000 / MainTimer.Interval)) LblMsg = ("دستگاه خاموش شود درکمتر از   " + ((6000 / MainTimer.Interval + 1 - Shuttdown_TM) * MainTimer.Interval / 1000M).ToString("0.0") + "   ثانیه");
                // At 150 ms this fires on tick 41 (6000 / 150 = 40), about 6.15 s of holding.
                if (Shuttdown_TM > (6000 / MainTimer.Interval))
                {
                    // FailCount is 0 when the box is not a number, so only a typed negative count
                    // blocks the shutdown and asks for the minus sign to be removed.
                    if (FailCount < 0) LblMsg = ".مثلن دستگاه خاموش شد\r\n!(لطفا علامت منفی را از مردودیها بردارید)";
                    else
                    {

                        BtnShutdown.PerformClick();
                        // The shutdown stopped the timer and closed the form: the tick ends here.
                        if (!MainTimer.Enabled) return;
                    }
                }

                // The packet loop below reads what is in Packets up to PacketsPointer after this
                // call.
                RS232Incom();
                // Dots go in from the right (12, then 8, then 4) so earlier positions stay valid;
                // a 16-character binary string becomes four groups of four.
                sbRMercuryStatus.Text = DEC2BIN(Relays).Insert(12, ".").Insert(8, ".").Insert(4, ".");
                sbPackCount.Text = PacketsPointer.ToString() + @" /" + MainTimer.Interval;
                String MsgStr = "Wait for PLC...   No data received.!";
                rprt = "";
                // Packets are 1-based. Each slot is emptied as it is read, and PacketsPointer is
                // zeroed after the loop, so no packet is handled twice.
                for (int p = 1; p < PacketsPointer + 1; p++)
                {
                    String Str = Packets[p];
                    Packets[p] = "";
                    try
                    {
                        // Only a packet that ProcessDataPacket accepts goes through the command
                        // keys and pressure math; a rejected one counts as a PLC failure below.
                        if (ProcessDataPacket(Str))
                        {
                            ProcessCmdKeys();
                            // The unit ID comes before every insert point, so IndexOf stays the
                            // same. Each offset is measured in the string after the earlier
                            // inserts: +12 is +11 plus the dot added at +9.
                            Str = Str.Insert(Str.IndexOf(ThisUnitID) + 9, ".").Insert(Str.IndexOf(ThisUnitID) + 12, ".");
                            Str = Str.Insert(Str.IndexOf(ThisUnitID) + 17, "-").Insert(Str.IndexOf(ThisUnitID) + 22, "-");
                            Str = Str.Insert(Str.IndexOf(ThisUnitID) + 27, "-").Insert(Str.IndexOf(ThisUnitID) + 32, "-");
                            Str = Str.Insert(Str.IndexOf(ThisUnitID) + 37, "=");
                            MsgStr = Str;
                            if (ManufactureLoaded) frmManufacture.txtRecStr.Text = Str;

                            decimal Temp = 0, CalX1 = 0, CalX2 = 0, CalY1 = 0, CalY2 = 0;
                            String tempstr = "";
                            // All smoothing, detection and range counts below run once per
                            // accepted packet, not once per tick.
                            for (int n = 0; n < NozzelsQty; n++)
                            {
                                // The first letter of the status picks the sensor and calibration:
                                // "v" vacuum, "l" low, anything else high. An empty status throws
                                // here, and the per-packet catch logs it.
                                switch (Nozzels[n].OperationStatus.Substring(0, 1).ToLower())
                                {
                                    case "v":
                                        CalX1 = Nozzels[n].A2DVacX1;
                                        CalX2 = Nozzels[n].A2DVacX2;
                                        CalY1 = Nozzels[n].VacY1;
                                        CalY2 = Nozzels[n].VacY2;
                                        Nozzels[n].SelectedCal = "Vac";
                                        Temp = A2DCHANNEL[Nozzels[n].VacuumChannel];
                                        break;
                                    case "l":
                                        CalX1 = Nozzels[n].A2DLowX1;
                                        CalX2 = Nozzels[n].A2DLowX2;
                                        CalY1 = Nozzels[n].LowY1;
                                        CalY2 = Nozzels[n].LowY2;
                                        Nozzels[n].SelectedCal = "Low";
                                        Temp = A2DCHANNEL[Nozzels[n].LowChannel];
                                        break;
                                    default:
                                        CalX1 = Nozzels[n].A2DHighX1;
                                        CalX2 = Nozzels[n].A2DHighX2;
                                        CalY1 = Nozzels[n].HighY1;
                                        CalY2 = Nozzels[n].HighY2;
                                        Nozzels[n].SelectedCal = "High";
                                        Temp = A2DCHANNEL[Nozzels[n].HighChannel];
                                        break;
                                }
                                // tempstr collects the raw readings for the diagnostic log written
                                // below.
                                tempstr += Nozzels[n].SelectedCal + n + ") " + Temp + "\t";
                                // Two-point line through (X1,Y1) and (X2,Y2). With X1=100, X2=900,
                                // Y1=0, Y2=800, a reading of 500 gives 400. Equal X values throw a
                                // divide-by-zero.
                                Temp = (CalY2 - CalY1) / (CalX2 - CalX1) * (Temp - CalX1) + CalY1;
                                // Running mean over a fixed-length queue: the oldest sample leaves
                                // and the new one enters, so average -= (old - new) / length. With
                                // length 4, average 10, old 8 and new 12, the average becomes 11.
                                Nozzels[n].AbsPreAverage -= (Nozzels[n].AbsPreSamples.Dequeue() - Temp) / (Nozzels[n].AbsPreSamples.Count + 1);
                                Nozzels[n].AbsPreSamples.Enqueue(Temp);

                                // Second stage: AbsAverage is the running mean of the last
                                // AbsSamples.Length first-stage averages, kept in a ring buffer.
                                // AbsPointer wraps to 0 after the last slot.
                                Nozzels[n].AbsAverage -= (Nozzels[n].AbsSamples[Nozzels[n].AbsPointer] - Nozzels[n].AbsPreAverage) / Nozzels[n].AbsSamples.Length;
                                Nozzels[n].AbsSamples[Nozzels[n].AbsPointer] = Nozzels[n].AbsPreAverage;
                                Nozzels[n].AbsPointer++;
                                if (Nozzels[n].AbsPointer > Nozzels[n].AbsSamples.Length - 1) Nozzels[n].AbsPointer = 0;
                                // The displayed gauge is the smoothed pressure less the learned
                                // zero offset.
                                Nozzels[n].DigitalGauge = Nozzels[n].AbsAverage - Nozzels[n].AutoOffset;

                                // The differential sensor is only used when its calibration values
                                // add up to more than zero; otherwise detection samples the
                                // absolute average.
                                if (Nozzels[n].DPY2 + Nozzels[n].DPY1 + Nozzels[n].A2DDPX2 + Nozzels[n].A2DDPX1 > 0)  //============================= Dp
                                {
                                    Temp = A2DCHANNEL[Nozzels[n].DPChannel];
                                    tempstr += "DP" + n + ") " + Temp + "\t";
                                    Temp = (Nozzels[n].DPY2 - Nozzels[n].DPY1) / (Nozzels[n].A2DDPX2 - Nozzels[n].A2DDPX1) * (Temp - Nozzels[n].A2DDPX1) + Nozzels[n].DPY1;
                                    Nozzels[n].DpPreAverage -= (Nozzels[n].DpPreSamples.Dequeue() - Temp) / (Nozzels[n].DpPreSamples.Count + 1);
                                    Nozzels[n].DpPreSamples.Enqueue(Temp);

                                    Nozzels[n].DpAverage -= (Nozzels[n].DpSamples[Nozzels[n].DpPointer] - Nozzels[n].DpPreAverage) / Nozzels[n].DpSamples.Length;
                                    Nozzels[n].DpSamples[Nozzels[n].DpPointer] = Nozzels[n].DpPreAverage;
                                    Nozzels[n].DpPointer++;
                                    if (Nozzels[n].DpPointer > Nozzels[n].DpSamples.Length - 1) Nozzels[n].DpPointer = 0;
                                    // The service screen shows the differential pressure of the
                                    // nozzle chosen there.
                                    if (ManufactureLoaded && n == (int)frmManufacture.NUDNozzel.Value - 1)
                                    {
                                        frmManufacture.TxtDP.Text = Math.Round(Nozzels[n].DpAverage, DecimalPlace).ToString();
                                    }
                                    // DetectionSamples fill only while isDetecting is set, one per
                                    // accepted packet.
                                    if (Nozzels[n].isDetecting) Nozzels[n].DetectionSamples.Enqueue(Nozzels[n].DpAverage);
                                }
                                else if (Nozzels[n].isDetecting)  //============================= digital Detection
                                {
                                    Nozzels[n].DetectionSamples.Enqueue(Nozzels[n].AbsAverage);
                                }                               //**************************************** precious logic for Autooffset
                                // Learns the zero offset when the service screen is open with its
                                // auto-offset box checked and the relay word from the last tick is
                                // all off. It also learns when that screen is closed and the
                                // nozzle is idle with AutoOffsetFlag set. The value is 30% long
                                // average plus 70% short average, rounded: averages 10 and 12 give
                                // 11.4, which is stored as 11.
                                if (((ManufactureLoaded && frmManufacture.CBAutoOffset.Checked && Relays == 0)) || (!ManufactureLoaded && (!Nozzels[n].Starts) && Nozzels[n].AutoOffsetFlag)) Nozzels[n].AutoOffset = Math.Round((3 * Nozzels[n].AbsAverage + 7 * Nozzels[n].AbsPreAverage) / 10M);
                                /////////////////////////////////////////////// Burst logic

                                if ((Math.Abs(Nozzels[n].DpPreAverage) > Burst) && Nozzels[n].SequenceText.Contains("Detect") && (!Nozzels[n].FinalReport.Contains("Too high leakage")) && Nozzels[n].Starts)
                                {
                                    // A differential reading past Burst during a Detect step
                                    // aborts detection. A zero step timer and an index just before
                                    // ReliefIndex make the nozzle loop call GotoNextStep on this
                                    // tick. The report goes to the vac, low or high result by the
                                    // sequence's first letter.
                                    Nozzels[n].isDetecting = false;
                                    Nozzels[n].FinalReport = "Oops, DP saturated!\r\nحسگر فشار در ماکزیمم";
                                    Nozzels[n].StepTimer = "0";
                                    Nozzels[n].ProcessIndex = Nozzels[n].ReliefIndex - 1;
                                    RTBMarkerIncom.Text += n + Nozzels[n].FinalReport + "\r\n";
                                    switch (Nozzels[n].SequenceText.Substring(0, 1).ToLower())
                                    {
                                        case "v":
                                            Nozzels[n].VacResult = Nozzels[n].FinalReport;
                                            break;
                                        case "l":
                                            Nozzels[n].LowResult = Nozzels[n].FinalReport;
                                            break;
                                        case "h":
                                            Nozzels[n].HighResult = Nozzels[n].FinalReport;
                                            break;
                                    }
                                }
                                // Checks the short average against the nozzle's limits during a
                                // Detect step. The limits start at the widest decimal range, so
                                // this cannot trip until they are narrowed.
                                if ((Nozzels[n].Starts && Nozzels[n].SequenceText.Contains("Detect")) && ((Nozzels[n].AbsPreAverage > Nozzels[n].TopLimit) || (Nozzels[n].AbsPreAverage < Nozzels[n].BottomLimit)))
                                {
                                    // Post-increment: the counter passes 10 on the twelfth
                                    // out-of-range packet in a row. Setting it to -1000 holds off
                                    // a second trip unless the pressure comes back in range, which
                                    // resets it to 0.
                                    if (Nozzels[n].NotInRangTimer++ > 10)
                                    {
                                        Nozzels[n].NotInRangTimer = -1000;
                                        Nozzels[n].isDetecting = false;
                                        Nozzels[n].FinalReport = "NOT in range Pressure!\t\t\t";
                                        Nozzels[n].StepTimer = "0";
                                        Nozzels[n].ProcessIndex = Nozzels[n].ReliefIndex - 1;
                                        switch (Nozzels[n].SequenceText.ToLower().Substring(0, 1))
                                        {
                                            case "v":
                                                Nozzels[n].VacResult = "فشار نادرست\r\nتکرارکنید";
                                                break;
                                            case "l":
                                                Nozzels[n].LowResult = "فشار نادرست\r\nتکرارکنید";
                                                break;
                                            case "h":
                                                Nozzels[n].HighResult = "فشار نادرست\r\nتکرارکنید";
                                                break;
                                        }
                                    }
                                }
                                else Nozzels[n].NotInRangTimer = 0;
                            }
                            // Diagnostic logging only while the barcode box holds this exact text.
                            // The first pass only writes a header row of dashes; later passes
                            // append the raw readings and the packet.
                            if (txtBarcode.Text == "DevUser01")
                                if (!File.Exists("b:\\ATDlog.xls"))
                                    File.AppendAllText("b:\\ATDlog.xls", "--------------------\t--------------------\t--------------------\t--------------------\t--------------------\t\r\n");
                                else
                                {
                                    File.AppendAllText("b:\\ATDlog.xls", tempstr + "\r\n");
                                    File.AppendAllText("b:\\ATDlog.txt", MsgStr);
                                }
                        }
                        else
                        {
                            // Counts rejected packets in the status bar; more than five shows the
                            // PLC message. A label that is not a number throws, and the catch logs
                            // it.
                            sbFails.Text = (int.Parse(sbFails.Text) + 1).ToString();
                            if (int.Parse(sbFails.Text) > 5) LblMsg = "Issue in PLC,\r\n check it please";
                        }
                        // apndstr collects every packet of the blink cycle, formatted when it was
                        // accepted; the blink branch empties it.
                        apndstr += Str + "\n";
                    }
                    catch (Exception d)
                    {
                        GetLog(d.Message);
                    }
                }
                // Shows the last accepted packet of this tick, or the waiting text when none
                // arrived.
                sbMessages.Text = MsgStr;
                PacketsPointer = 0;

                Graphics gr = Graphics.FromImage(PBCurve.Image);

                // The gauge takes one column of the width per nozzle less a border on each side.
                // With width 1200, 4 nozzles and a 0.05 border, x is 15 and the gauge width is 300
                // - 30 = 270.
                AnlgGaugeLocation = new Rectangle((int)(gr.VisibleClipBounds.Width * BorderPercent / NozzelsQty), (int)(gr.VisibleClipBounds.Height * (TimePercent + BorderPercent)), (int)((gr.VisibleClipBounds.Width / NozzelsQty) - gr.VisibleClipBounds.Width * (BorderPercent * 2) / NozzelsQty), (int)(gr.VisibleClipBounds.Height * AGPercent));
                gr.Dispose();
                // On the main screen the relay word is rebuilt from zero each tick by ORing every
                // nozzle's bits; with the service screen open, the word from the last tick is
                // kept.
                pastRelays = Relays;
                if (!ManufactureLoaded) Relays = 0;
                for (int n = 0; n < NozzelsQty; n++)
                {
                    if (Nozzels[n].Starts)
                    {
                        Nozzels[n].StopTime = DateTime.Now;
                        // V9 bits are cleared and then set only on the tick the blink count
                        // reaches 0, so that output pulses one tick in six. The mask covers 16
                        // bits, so bits above bit 15 are cleared too.
                        int tmpV9 = Nozzels[n].V9 ^ 0xffff;
                        Nozzels[n].Relays &= tmpV9;
                        if (BlinkTimer == 0 && BlinkSignal) Nozzels[n].Relays |= Nozzels[n].V9;
                        // StepTimer holds the seconds left in the current step as text and drops
                        // by the interval each tick ("2" becomes "1.85"). At zero an enabled
                        // nozzle gets its next step's time from GotoNextStep, and a disabled one
                        // stops.
                        if (float.Parse(Nozzels[n].StepTimer) > 0) Nozzels[n].StepTimer = (decimal.Parse(Nozzels[n].StepTimer) - (decimal)MainTimer.Interval / 1000M).ToString();
                        else if (Nozzels[n].Enabled) Nozzels[n].StepTimer = GotoNextStep(n).ToString();
                        else Nozzels[n].Starts = false;
                        // The progress bar moves one unit per tick and stops at its maximum.
                        if (Nozzels[n].progressBarValue < Nozzels[n].progressBarMax) Nozzels[n].progressBarValue++;
                    }
                    else if (Nozzels[n].ProxyStart) Nozzels[n].Relays = Nozzels[n].V9;
                    // Start and stop requests set from elsewhere are carried out here, on the
                    // timer thread, after the step update.
                    if (Nozzels[n].BtnStartClicked) NozzelsStart_Click(n);
                    if (Nozzels[n].BtnStopClicked) NozzelsStop_Click(n);
                    if (!ManufactureLoaded)
                    {
                        Relays |= Nozzels[n].Relays;
                        // Each nozzle draws its own column on the shared curve image; nothing is
                        // drawn here while the service screen is open.
                        using (Graphics NozzelGraphics = Graphics.FromImage(PBCurve.Image)) NozzelShow(n, NozzelGraphics);
                    }
                }
                // Writes the merged relay word out once all nozzles have added their bits.
                OutRelays(Relays);
                PBCurve.Refresh();
                //============================================================= frmManufacture section
                if (ManufactureLoaded)
                {
                    // Live readout for the service screen, using the calibration points typed
                    // there rather than the nozzle's stored ones. Each line shows only when
                    // CalPoints confirms its four fields parse and the A2D values differ.
                    decimal A2DReading = A2DCHANNEL[Nozzels[(int)frmManufacture.NUDNozzel.Value - 1].VacuumChannel];
                    if (CalPoints(frmManufacture.TxtVacPressure1, frmManufacture.TxtVacPressure2, frmManufacture.TxtVacATD1, frmManufacture.TxtVacATD2)) frmManufacture.LblVacSensor.Text = "Vacuum = " + Math.Round((decimal.Parse(frmManufacture.TxtVacPressure2.Text) - decimal.Parse(frmManufacture.TxtVacPressure1.Text)) / (decimal.Parse(frmManufacture.TxtVacATD2.Text) - decimal.Parse(frmManufacture.TxtVacATD1.Text)) * (A2DReading - decimal.Parse(frmManufacture.TxtVacATD1.Text)) + decimal.Parse(frmManufacture.TxtVacPressure1.Text), DecimalPlace).ToString() + " " + PressureUnit;
                    frmManufacture.LblA2DVac.Text = A2DReading.ToString();
                    A2DReading = A2DCHANNEL[Nozzels[(int)frmManufacture.NUDNozzel.Value - 1].LowChannel];
                    if (CalPoints(frmManufacture.TxtLowPressure1, frmManufacture.TxtLowPressure2, frmManufacture.TxtLowATD1, frmManufacture.TxtLowATD2)) frmManufacture.LblLowSensor.Text = "Low = " + Math.Round((decimal.Parse(frmManufacture.TxtLowPressure2.Text) - decimal.Parse(frmManufacture.TxtLowPressure1.Text)) / (decimal.Parse(frmManufacture.TxtLowATD2.Text) - decimal.Parse(frmManufacture.TxtLowATD1.Text)) * (A2DReading - decimal.Parse(frmManufacture.TxtLowATD1.Text)) + decimal.Parse(frmManufacture.TxtLowPressure1.Text), DecimalPlace).ToString() + " " + PressureUnit;
                    frmManufacture.LblA2DLow.Text = A2DReading.ToString();
                    A2DReading = A2DCHANNEL[Nozzels[(int)frmManufacture.NUDNozzel.Value - 1].HighChannel];
                    if (CalPoints(frmManufacture.TxtHighPressure1, frmManufacture.TxtHighPressure2, frmManufacture.TxtHighATD1, frmManufacture.TxtHighATD2)) frmManufacture.LblHighSensor.Text = "High = " + Math.Round((decimal.Parse(frmManufacture.TxtHighPressure2.Text) - decimal.Parse(frmManufacture.TxtHighPressure1.Text)) / (decimal.Parse(frmManufacture.TxtHighATD2.Text) - decimal.Parse(frmManufacture.TxtHighATD1.Text)) * (A2DReading - decimal.Parse(frmManufacture.TxtHighATD1.Text)) + decimal.Parse(frmManufacture.TxtHighPressure1.Text), DecimalPlace).ToString() + " " + PressureUnit;
                    frmManufacture.LblA2DHigh.Text = A2DReading.ToString();
                    // Any unusable Dp field, not only equal A2D values, shows the division-by-zero
                    // text.
                    if (!CalPoints(frmManufacture.TxtDpPressure1, frmManufacture.TxtDpPressure2, frmManufacture.TxtDpATD1, frmManufacture.TxtDpATD2))
                    {
                        frmManufacture.LblDpSensor.Text = ("Dp = division by zero.");
                    }
                    else
                    {
                        A2DReading = A2DCHANNEL[Nozzels[(int)frmManufacture.NUDNozzel.Value - 1].DPChannel];
                        frmManufacture.LblDpSensor.Text = "Dp = " + Math.Round((decimal.Parse(frmManufacture.TxtDpPressure2.Text) - decimal.Parse(frmManufacture.TxtDpPressure1.Text)) / (decimal.Parse(frmManufacture.TxtDpATD2.Text) - decimal.Parse(frmManufacture.TxtDpATD1.Text)) * (A2DReading - decimal.Parse(frmManufacture.TxtDpATD1.Text)) + decimal.Parse(frmManufacture.TxtDpPressure1.Text), DecimalPlace).ToString() + " " + PressureUnit;
                        frmManufacture.LblA2DDp.Text = A2DReading.ToString();
                    }

                    gr = Graphics.FromImage(frmManufacture.PBCurve.Image);
                    // On the service screen one gauge uses the full width less the two borders.
                    AnlgGaugeLocation = new Rectangle((int)(gr.VisibleClipBounds.Width * BorderPercent), (int)(gr.VisibleClipBounds.Height * (TimePercent + BorderPercent)), (int)(gr.VisibleClipBounds.Width - gr.VisibleClipBounds.Width * (BorderPercent * 2)), (int)(gr.VisibleClipBounds.Height * AGPercent));
                    gr.Dispose();
                    int tmpNQTY = NozzelsQty;
                    // NozzelShow lays out columns by NozzelsQty, so it is set to 1 for the single
                    // service-screen gauge and restored right after.
                    NozzelsQty = 1;
                    using (Graphics NozzelGraphics = Graphics.FromImage(frmManufacture.PBCurve.Image)) NozzelShow((int)frmManufacture.NUDNozzel.Value - 1, NozzelGraphics);
                    NozzelsQty = tmpNQTY;
                    frmManufacture.PBCurve.Refresh();
                }
                bool AnyNozzelStarts = false;
                for (int n = 0; n < NozzelsQty; n++) { AnyNozzelStarts |= Nozzels[n].Starts; }
                // Supervisor settings stay locked while any nozzle is running.
                btnSupervisor.Enabled = !AnyNozzelStarts;
                if (MarkerQueue.Count == 0) sbQueue.Text = "";
                // Starts as the job in progress, so a stalled job is sent again unchanged.
                MarkInfo LastData = CurrentMarkQueue;
                bool Doit = false;
                if (MarkerIsBusy)
                {
                    if (LblMsg.StartsWith("حک پایانه")) LblMsg = "";
                    // A job busy for more than 8 s is sent again; this tick never takes a new job
                    // while the marker is busy.
                    if ((DateTime.Now - MarkerStartTime).TotalSeconds > 8) Doit = true;
                }
                else if (MarkerQueue.Count > 0)
                {
                    // Takes the next queued job. The queue label loses its first character as each
                    // job leaves.
                    LastData = MarkerQueue.Dequeue();
                    Doit = true;
                    if (sbQueue.Text.Length > 0) sbQueue.Text = sbQueue.Text.Substring(1, sbQueue.Text.Length - 1);
                }

                if (Doit)
                {
                    CurrentMarkQueue = LastData;
                    sbMarkerQueueCount.Text = MarkerQueue.Count.ToString();
                    MarkIt(int.Parse(LastData.MarkerNozzelNo), LastData.MarkerString);
                    MarkerStartTime = DateTime.Now;
                    MarkerIsBusy = true;
                    // The message shows the nozzle number 1-based.
                    LblMsg = "حک پایانه  " + (int.Parse(LastData.MarkerNozzelNo) + 1);
                }
                if (ManufactureLoaded) frmManufacture.ShowValves(0);
                TimeSpan ts = DateTime.Now - TimeStart;
                sbLMercuryStatus.Text = Math.Round(ts.TotalMilliseconds) + " mS    >" + timeOver;
                // timeOver counts ticks whose work took longer than the interval.
                if (ts.TotalMilliseconds > MainTimer.Interval) timeOver++;
                // The interval is set back to 150 ms and the timer enabled on every normal tick;
                // the countdown math above then uses 150.
                MainTimer.Interval = 150;
                MainTimer.Enabled = true;
                LblPubMsg.Text = LblMsg;
                // DoEvents can run another Tick; timerflag is still set, so that tick returns at
                // once.
                Application.DoEvents();
                timerflag = false;
            }
            catch (Exception d)
            {
                GetLog(d.Message);
                System.Windows.Forms.MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + d.Message, ".__________.dEBUG NOTE 9 .__________.");
                // Clears the guard here as well, or a single exception would stop every later
                // tick.
                timerflag = false;
            }
        }

        /// <summary>
        /// True when the service screen holds two calibration points of one sensor that a line
        /// goes through: all four fields are numbers and the two A2D readings differ.
        /// </summary>
        static bool CalPoints(TextBox Pressure1, TextBox Pressure2, TextBox ATD1, TextBox ATD2)
        {
            // The callers parse the same fields again with decimal.Parse and divide by the A2D
            // difference. A true result makes both of those succeed.
            return decimal.TryParse(Pressure1.Text, out _) && decimal.TryParse(Pressure2.Text, out _) && decimal.TryParse(ATD1.Text, out decimal X1) && decimal.TryParse(ATD2.Text, out decimal X2) && X1 != X2;
        }

        /// <summary>
        /// When the queue is empty, the marker is not away and parking is on, a parking job is
        /// queued. It runs for nozzle -1 with a blank-and-dot barcode, after which the operator's
        /// barcode is put back. Otherwise an away marker is marked back, so alternate calls toggle
        /// MarkerAway.
        /// </summary>
        public static void GoParkMarker(int n)
        {
            try
            {
                RTBMarkerQueue.Text = "";
                sbMarkerQueueCount.Text = MarkerQueue.Count.ToString();
                if (((MarkerQueue.Count == 0) && (!MarkerAway) && ParkMarkerPen))
                {
                    String MarkTemp = txtBarcode.Text;
                    txtBarcode.Text = "            .";
                    MarkItQueue(-1, false);
                    txtBarcode.Text = MarkTemp;
                    MarkerAway = true;
                }
                else if (MarkerAway) MarkerAway = false;
            }
            catch (Exception d)
            {
                GetLog(d.Message);
                System.Windows.Forms.MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + d.Message, ".__________.dEBUG NOTE 10 .__________.");
            }
        }


        /// <summary>
        /// Clears the vacuum result and the shared step state of nozzle n: step index -1, timer
        /// zero, detection off with its samples dropped, progress zero.
        /// </summary>
        public static void ResetVac(int n)
        {
            try
            {
                VacuumStatusPanel.Text = "---";
                Nozzels[n].VacLeak = 0;
                Nozzels[n].StepTimer = "0";
                Nozzels[n].ProcessIndex = -1;
                Nozzels[n].isDetecting = false;
                Nozzels[n].isshowLeak = false;
                Nozzels[n].progressBarValue = 0;
                Nozzels[n].VacResult = "---";
                Nozzels[n].SequenceText = "";
                Nozzels[n].DontCheckDuplication = false;
                Nozzels[n].DetectionSamples.Clear();
            }
            catch (Exception d)
            {
                GetLog(d.Message);
                System.Windows.Forms.MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + d.Message, ".__________.dEBUG NOTE 24 .__________.");
            }
        }
        /// <summary>
        /// Same reset as ResetVac, for the low-pressure result and its status label.
        /// </summary>
        public static void ResetLow(int n)
        {
            try
            {
                sbLLow.Text = "---";
                Nozzels[n].LowLeak = 0;
                Nozzels[n].StepTimer = "0";
                Nozzels[n].ProcessIndex = -1;
                Nozzels[n].isDetecting = false;
                Nozzels[n].isshowLeak = false;
                Nozzels[n].progressBarValue = 0;
                Nozzels[n].LowResult = "---";
                Nozzels[n].SequenceText = "";
                Nozzels[n].DontCheckDuplication = false;
                Nozzels[n].DetectionSamples.Clear();
            }
            catch (Exception d)
            {
                GetLog(d.Message);
                System.Windows.Forms.MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + d.Message, ".__________.dEBUG NOTE 23 .__________.");
            }            
        }
        /// <summary>
        /// Same reset as ResetVac, for the high-pressure result and its status label.
        /// </summary>
        public static void ResetHigh(int n)
        {
            try
            {
                sbLHigh.Text = "---";
                Nozzels[n].HighLeak = 0;
                Nozzels[n].StepTimer = "0";
                Nozzels[n].ProcessIndex = -1;
                Nozzels[n].isDetecting = false;
                Nozzels[n].isshowLeak = false;
                Nozzels[n].progressBarValue = 0;
                Nozzels[n].HighResult = "---";
                Nozzels[n].SequenceText = "";
                Nozzels[n].DontCheckDuplication = false;
                Nozzels[n].DetectionSamples.Clear();
            }
            catch (Exception d)
            {
                GetLog(d.Message);
                System.Windows.Forms.MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + d.Message, ".__________.dEBUG NOTE 22 .__________.");
            }
        }

        /// <summary>
        /// Handles a start request for nozzle n. In mark-only mode it just queues a mark; otherwise
        /// it needs at least one test selected and an idle nozzle, then resets the results and
        /// loads the step list. A successful start leaves BtnStartClicked set; the next tick's call
        /// finds Starts true and clears it.
        /// </summary>
        private void NozzelsStart_Click(int n)
        {
            try
            {
                if (Nozzels[n].Enabled)
                {
                    // Mark-only mode selects the nozzle, drops the start and marks the part
                    // without testing.
                    if (CBMarkOnly.Checked)
                    {
                        numericUpDown1.Value = n + 1;
                        Nozzels[n].BtnStartClicked = false;
                        Nozzels[n].Starts = false;
                        Application.DoEvents();
                        Thread.Sleep(10);
                        MarkItQueue(n, false);  //----************************* mark logic
                        return;
                    }
                    // A new test clears the good, wait and bad indicators and any sound.
                    GoodStatus = 0;
                    WaitStatus = 0;
                    BadStatus = 0;
                    sndPlayer.Stop();
                    txtBarcode.SelectAll();
                    txtBarcode.Focus();
                    LblMsg = "";
                    // A test counts as selected only when its button shows ActiveTestColor.
                    if ((BtnVac.BackColor != ActiveTestColor) & (BtnLow.BackColor != ActiveTestColor) & (BtnHigh.BackColor != ActiveTestColor))
                    {
                        LblMsg = "!هیچ آزمونی انتخاب نشده\r\n (وکیوم - کم فشار - پرفشار)";
                        Nozzels[n].BtnStartClicked = false;
                        return;
                    }
                    else if (Nozzels[n].Starts)
                    {
                        Nozzels[n].BtnStartClicked = false;
                        return;
                    }
                    // Widest limits keep the range check quiet until a step narrows them.
                    Nozzels[n].TopLimit = decimal.MaxValue;
                    Nozzels[n].BottomLimit = decimal.MinValue;
                    ResetHigh(n);
                    ResetLow(n);
                    ResetVac(n);
                    Nozzels[n].FinalReport = "";
                    Nozzels[n].Starts = true;
                    // Starts is already true, so the next tick begins counting this nozzle's
                    // steps.
                    LoadProcessList(n);
                }
            }
            catch (Exception d)
            {
                GetLog(d.Message);
                System.Windows.Forms.MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + d.Message, ".__________.dEBUG NOTE 14 .__________.");
            }
        }

        /// <summary>
        /// Loads the step list of nozzle i from its own numbered file in the program folder, one
        /// entry per line. An index past NozzelsQty or a missing file leaves the current list as it
        /// is.
        /// </summary>
        public static void LoadProcessList(int i)
        {
            try
            {
                if (i < NozzelsQty)
                {
                    String s = Application.StartupPath + "\\ProcessSequence" + (i + 1) + ".hmx";
                    if (File.Exists(s)) Nozzels[i].ProcessList = File.ReadAllLines(s, Encoding.Default);
                }
            }
            catch (Exception d)
            {
                GetLog(d.Message);
                System.Windows.Forms.MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + d.Message, ".__________.dEBUG NOTE 8 .__________.");
            }
        }
    }
}

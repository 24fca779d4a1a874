/*
 * Stops the test running on nozzle n when the user cancels it. It records the stop time and frees
 * the marker if this nozzle held it. It relabels the status and report as a user cancel, silences
 * any non-alert sound and widens the limits. It writes a failure reason into results still in
 * progress, switches the relief relays, writes a report row if none exists, and returns focus to
 * the barcode box. Any exception is logged and shown.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Media;

namespace ValneVik
{
    public partial class frmMain : Form
        {
        #region Definations

        #region CELL_COLOR




        #endregion


        #region FUNCTIONS
        public static void NozzelsStop_Click(int n)
        {
            try
            {


                Nozzels[n].StopTime = DateTime.Now;
                // MarkerNozzelNo is held as text, so nozzle 3 matches only "3".
                if (CurrentMarkQueue.MarkerNozzelNo == n.ToString()) MarkerIsBusy = false;
                if (Nozzels[n].OperationStatus.Contains("starts"))
                {
                    // The status keeps its first word, e.g. "Vacuum starts..." becomes "User
                    // cancel... Vacuum".
                    Nozzels[n].OperationStatus = "User cancel... " + Nozzels[n].OperationStatus.Substring(0, Nozzels[n].OperationStatus.IndexOf(" "));
                    Nozzels[n].FinalReport = "User cancel";
                    Nozzels[n].SequenceText = "User cancel";
                }

                // Playback is stopped unless the loaded sound is alert.wav from the startup
                // folder.
                if (sndPlayer.SoundLocation != Application.StartupPath + "\\alert.wav") sndPlayer.Stop();
                Nozzels[n].Starts = false;


                // Full decimal range as limits, so no later reading counts as out of range.
                Nozzels[n].TopLimit = decimal.MaxValue;
                Nozzels[n].BottomLimit = decimal.MinValue;

                // Default reason; the checks below replace it in order, so the last match wins,
                // e.g. "No Clamp" over "Blind Hole".
                string FailReason = "ایست از کاربر" + Environment.NewLine + "User cancel.";
                // A StepTimer already showing a "Total" is kept.
                if (!Nozzels[n].StepTimer.Contains("Total"))
                {
                    // Elapsed time in seconds, as the panel shows StepTimer, e.g. 12.34 s rounds to
                    // 12.3 and is stored as "12.3".
                    Nozzels[n].StepTimer = Math.Round((DateTime.Now - Nozzels[n].StartTime).TotalSeconds, 1).ToString();
                }
                if (Nozzels[n].FinalReport.Contains("Too high leakage"))
                {
                    FailReason = Environment.NewLine + "نشت بسیارزیاد";
                }
                if (Nozzels[n].FinalReport.Contains("NOT in range Pressure"))
                {
                    FailReason = Environment.NewLine + "فشار نادرست";
                }

                if (Nozzels[n].FinalReport.Contains("No Part Exist"))
                {
                    FailReason = Environment.NewLine + "پایانه بدون قطعه";
                }
                if (Nozzels[n].FinalReport.Contains("Blind Hole"))
                {
                    FailReason = "قطعه با" + Environment.NewLine + "سوراخ کور";
                }
                if (Nozzels[n].OperationStatus.Contains("No Clamp"))
                    FailReason = Environment.NewLine + "گيرش نادرست";

                // Only results still holding the in-progress word are overwritten with the reason.
                if (FailReason != "" && Nozzels[n].VacResult.Contains("آزمایش")) Nozzels[n].VacResult = FailReason;
                if (FailReason != "" && Nozzels[n].LowResult.Contains("آزمایش")) Nozzels[n].LowResult = FailReason;
                if (FailReason != "" && Nozzels[n].HighResult.Contains("آزمایش")) Nozzels[n].HighResult = FailReason;

                // With Relays 0b0011 and relief mask 0b0100 the AND is 0, so Relays becomes
                // 0b0100; with Relays 0b0110 the bits overlap and all relays clear to 0.
                if ((Nozzels[n].Relays & ProcessRelays(n, Nozzels[n].ReliefSolenoids)) == 0)
                    Nozzels[n].Relays = ProcessRelays(n, Nozzels[n].ReliefSolenoids);
                else
                    Nozzels[n].Relays = 0;

                if (Nozzels[n].OperationStatus.Contains("starts"))
                {
                    // E.g. "Vacuum starts..." becomes "Vacuum test ended".
                    Nozzels[n].OperationStatus = Nozzels[n].OperationStatus.Substring(0, Nozzels[n].OperationStatus.IndexOf(" ")) + " test ended";
                    if (Nozzels[n].FinalReport == "")
                    {
                        // Tab-separated row: date, time, barcode, six dash placeholders, then the
                        // reason with CRLF removed.
                        Nozzels[n].FinalReport = "\r\n\t" + Get_PersianDate("-") + "\t" + DateTime.Now.ToShortTimeString() + "\t \t " + txtBarcode.Text + " \t  - \t  - \t  - \t  - \t  - \t  - \t " + FailReason.Replace("\r\n", "");
                    }

                }
                Nozzels[n].BtnStopClicked = false;

                // Selecting the text lets the next scan replace it.
                txtBarcode.SelectAll();
                txtBarcode.Focus();
            }
            catch (Exception exp)
            {
                GetLog(exp.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:" + Environment.NewLine + Environment.NewLine + exp.Message, ".__________.dEBUG NOTE 15 .__________.");
            }

        }
        #endregion

        #endregion
    }
}

/*
 * Runs each nozzle's leak-test sequence one step at a time and grades the detection results.
 * GotoNextStep is called for each nozzle. It picks the next entry of the nozzle's tab-separated
 * ProcessList, sets its relay mask, limits and status, and returns the step's length in seconds.
 * When the step before was a detection, it calls GoLinearLeak to fit a line to the queued samples
 * and ShowLeak to grade that leak; a reject can move the index to the final report entry. StepTime
 * turns timing codes into tenths of a second, ProcessRelays turns relay digits into a mask, Curve
 * plots sample arrays and OutRelays queues a relay frame, while ProcessCmdKeys turns PLC and
 * virtual inputs into start and stop clicks. Most state lives in the shared static Nozzels array
 * and in static form fields.
 */
using System;
using System.IO.Ports;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace ValneVik
{

	public partial class frmMain : System.Windows.Forms.Form
	{

		/// <summary>
		/// Moves nozzle n to its next runnable step and returns that step's length in seconds. A
		/// return of 0 with the index stepped back means the step must be tried again on a later
		/// call. Exceptions are caught and shown with formerr, and the return value is then
		/// whatever Min held when the failure happened.
		/// </summary>
		public static decimal GotoNextStep(int n)
		{
			// Stage marker shown in the error box to place a failure inside this method. For
			// example, a process line missing a tab reports 10.
			int formerr = 0;
			// Step time in tenths of a second from StepTime; negative for a detection step.
			int Min = 0;
			try
			{
				decimal tmpLL = 0;
				string Currnet_Process = "Nothing";

				// Makes sure there is at least one character for the Substring below.
				if (Nozzels[n].OperationStatus.Length < 3) Nozzels[n].OperationStatus = "nothing yet";

				// Letter of the test system last started, read before OperationStatus is
				// overwritten: "Vacuum starts..." gives "v", "Low starts..." gives "l" and "High
				// starts..." gives "h". ShowLeak grades the detection that just ended by this
				// letter, and any other letter falls to its high branch.
				string Current_TestSystem = Nozzels[n].OperationStatus.Substring(0, 1).ToLower();
				formerr = 5;
				bool Charged = false;
				/* go for next process 
                 tttttttttttttttttttt  0  tttttttttttttttttttttttttttttttttt */
				while (true)
				{
					// The index moves first, so each call starts looking at the entry after the
					// current one.
					Nozzels[n].ProcessIndex++;
					if (Nozzels[n].ProcessIndex >= Nozzels[n].ProcessList.Length) break;
					formerr = 7;
					Currnet_Process = Nozzels[n].ProcessList[Nozzels[n].ProcessIndex];
					// From the first step containing "Grip" met in this scan onward, that step
					// included, any V, L or H step whose test button is not active is skipped.
					// Charged is local, so a later call skips nothing unless its own scan meets a
					// Grip step again.
					if (!Charged) Charged = Currnet_Process.Contains("Grip");
					if (Charged && (Currnet_Process.ToUpper().StartsWith("V") && BtnVac.BackColor != ActiveTestColor || Currnet_Process.ToUpper().StartsWith("L") && BtnLow.BackColor != ActiveTestColor || Currnet_Process.ToUpper().StartsWith("H") && BtnHigh.BackColor != ActiveTestColor)) continue;
					break;
				}

				formerr = 10;
				// SequenceText still holds the previous step's text here. After a hole-detect
				// step, a pre-average above AllowedHolePressure records a blind hole and jumps
				// straight to the last entry.
				if (Nozzels[n].SequenceText.Contains("سوراخ") && Nozzels[n].SequenceText.Contains("Detect"))
				{
					if (Nozzels[n].AbsPreAverage > AllowedHolePressure)
					{
						Nozzels[n].HighResult = "سوراخ کور\r\nBlind Hole";
						Nozzels[n].FinalReport = "Oops, سوراخ کور!Blind Hole";
						Nozzels[n].ProcessIndex = Nozzels[n].ProcessList.Length - 1;
						Currnet_Process = Nozzels[n].ProcessList[Nozzels[n].ProcessIndex];
					}
				}

				// The system letter is the first character of the whole process line, taken before
				// its tab fields are stripped.
				string Current_ProcessSystem = Currnet_Process.Substring(0, 1).ToLower();

				// The sequence ends when the list is used up or when none of the three test
				// buttons is active.
				if (Nozzels[n].ProcessIndex >= Nozzels[n].ProcessList.Length || (BtnVac.BackColor != ActiveTestColor & BtnLow.BackColor != ActiveTestColor & BtnHigh.BackColor != ActiveTestColor))
				{
					Nozzels[n].Starts = false;
					Nozzels[n].OperationStatus = "nothing else";
					GoReport(n);



				}
				else
				{


					/* if the currnet process is valid then goes on:
                    tttttttttttttttttttttttttttttttttt   1   ttttttttttttttttttttttttttttttttttt*/
					string This_SeqText = Currnet_Process.Substring(0, Currnet_Process.IndexOf("\t"));
					// The line holds tab-separated fields: step text, relay digits, timing code,
					// then the rest. For example, "Vac Test\t12\tTD\t..." gives text "Vac Test",
					// relays "12" and timing "TD". A field with no tab after it makes IndexOf
					// return -1, so Substring throws and control goes to the catch.
					Currnet_Process = Currnet_Process.Remove(0, Currnet_Process.IndexOf("\t") + 1);
					string This_CSRelays = Currnet_Process.Substring(0, Currnet_Process.IndexOf("\t"));
					Currnet_Process = Currnet_Process.Remove(0, Currnet_Process.IndexOf("\t") + 1);
					string ThisTiming = Currnet_Process.Substring(0, Currnet_Process.IndexOf("\t"));
					Currnet_Process = Currnet_Process.Remove(0, Currnet_Process.IndexOf("\t") + 1);
					// "TD" with DetectionTime 5 gives -50, so isDetecting becomes true below and
					// the method returns 5. A plain "2.5" gives 25 and returns 2.5.
					Min = StepTime(n, ThisTiming, This_CSRelays);
					// The message is rebuilt on every call, with one barcode prompt for each
					// running nozzle that needs a barcode before it ends but has none.
					LblMsg = "";
					for (int i = 0; i < NozzelsQty; i++)
					{
						if (Nozzels[i].Starts && Nozzels[i].BarcodeNeedtoEnd && Nozzels[i].Barcode == "")
							LblMsg = LblMsg + "\r\nلطفا بارکد " + (i + 1).ToString() + " را وارد کنید";
					}



					formerr = 30;
					bool DC1 = Nozzels[n].DontCheckDuplication;
					// Charge, Grip, Fix and hole steps are treated as shared between nozzles. A
					// nozzle holding no claim first checks what every other nozzle's current step
					// is.
					if (!Nozzels[n].DontCheckDuplication)
					{
						bool PreviousDetectedCharges = false;
						for (int i = 0; i < NozzelsQty; i++)
						{
							DC1 |= Nozzels[i].DontCheckDuplication;
							if (i != n)
							{
								PreviousDetectedCharges |= Nozzels[i].SequenceText.Contains("Charge");
								PreviousDetectedCharges |= Nozzels[i].SequenceText.Contains("Grip");
								PreviousDetectedCharges |= Nozzels[i].SequenceText.Contains("Fix");
								PreviousDetectedCharges |= Nozzels[i].SequenceText.Contains("سوراخ");
							}
						}

						// If no other nozzle is in such a step, tests are not linked and this step
						// is one of them, the nozzle claims it by setting DontCheckDuplication.
						// Later calls then skip this whole block.
						if (!PreviousDetectedCharges && Nozzels[n].ProcessIndex >= 0 && !IsLinkedTests && (This_SeqText.Contains("Charge") || This_SeqText.Contains("Grip") || This_SeqText.Contains("Fix") || This_SeqText.Contains("سوراخ")))
							Nozzels[n].DontCheckDuplication = true;

						Nozzels[n].Relays = ProcessRelays(n, This_CSRelays);

						// If another nozzle is in such a step, this one holds no claim and its V8
						// mask overlaps pastRelays, the nozzle backs off. Index and progress are
						// stepped back and 0 is returned, so the next call normally picks this
						// same step again.
						if (PreviousDetectedCharges && Nozzels[n].ProcessIndex >= 1 && !IsLinkedTests && !Nozzels[n].DontCheckDuplication && (Nozzels[n].ProcessList[Nozzels[n].ProcessIndex].Contains("Grip") || Nozzels[n].ProcessList[Nozzels[n].ProcessIndex].Contains("Fix") || Nozzels[n].ProcessList[Nozzels[n].ProcessIndex].Contains("Charge") || Nozzels[n].ProcessList[Nozzels[n].ProcessIndex].Contains("Detected")) && (Nozzels[n].V8 & pastRelays) > 0)
						{

							Nozzels[n].progressBarValue -= 1;
							Nozzels[n].ProcessIndex -= 1;
							return 0;
						}
					}

					// The claim lasts until a step whose text contains "Balance" clears it.
					Nozzels[n].DontCheckDuplication = Nozzels[n].DontCheckDuplication & !This_SeqText.Contains("Balance");
					formerr = 40;
					// isDetecting was set by the previous call, so this block evaluates the
					// detection step that just ended.
					if (Nozzels[n].isDetecting)
					{
						// If a required barcode is still empty, no leak is computed and the report
						// says so instead.
						if (Nozzels[n].BarcodeNeedtoEnd && Nozzels[n].Barcode == "")
						{
							LblMsg = "کو بارکد " + (n + 1).ToString();
							Nozzels[n].FinalReport = "Oops, No BarCode!";
						}
						else
						{

							Nozzels[n].isshowLeak = true;
							// GoLinearLeak empties the sample queue. ShowLeak may move
							// ProcessIndex to the last entry on a reject.
							tmpLL = GoLinearLeak(n);
							Nozzels[n].FinalReport = ShowLeak(n, Current_TestSystem, tmpLL);
							// When BtnRalriTor is visible, marker lines are written to the data
							// file around each detection.
							if (BtnRalriTor.Visible) File.AppendAllText(@"b:\datas.txt", "\r\n\r\n.........................................................................\r\nNozzel[" + n.ToString() + "] ends detection...\r\n.........................................................................\r\n\r\n");
						}

						Nozzels[n].StopTime = DateTime.Now;
					}

					formerr = 50;
					// A "TG" step opens a test system. Its result shows as in progress, the
					// progress bar restarts at 0 out of TotalTime(n), and StartTime is stamped.
					if (ThisTiming == "TG")
					{
						switch (Current_ProcessSystem)
						{
							case "v":
								{
									Nozzels[n].VacResult = "درحال \r\nآزمایش";
									Nozzels[n].OperationStatus = "Vacuum starts...";
									Nozzels[n].progressBarMax = TotalTime(n);
									Nozzels[n].progressBarValue = 0;
									Nozzels[n].StartTime = DateTime.Now;

									break;
								}

							case "l":
								{
									Nozzels[n].LowResult = "درحال \r\nآزمایش";
									Nozzels[n].OperationStatus = "Low starts...";
									Nozzels[n].progressBarMax = TotalTime(n);
									Nozzels[n].progressBarValue = 0;
									Nozzels[n].StartTime = DateTime.Now;

									break;
								}

							case "h":
								{
									Nozzels[n].HighResult = "درحال \r\nآزمایش";
									Nozzels[n].OperationStatus = "High starts...";
									Nozzels[n].progressBarMax = TotalTime(n);
									Nozzels[n].progressBarValue = 0;
									Nozzels[n].StartTime = DateTime.Now;

									break;
								}
						}
					}

					formerr = 60;
					// Limits apply only during "TD" steps: vacuum gets just a top limit, low just
					// a bottom limit and high both. Every other step opens the limits fully and
					// resets DPGrow.
					if (ThisTiming == "TD")
					{
						// A clamp that exists but is not closed sends the sequence to the report
						// entry. The rest of this step is still set up.
						if (Nozzels[n].ClampExist && !Nozzels[n].Clamped)
						{

							Nozzels[n].FinalReport = "Oops, No Clamp!";
							Nozzels[n].ProcessIndex = Nozzels[n].ProcessList.Length - 1;
						}

						switch (Current_ProcessSystem)
						{
							case "v":
								{
									Nozzels[n].TopLimit = VacuumeLimit;
									Nozzels[n].BottomLimit = decimal.MinValue;
									break;
								}

							case "l":
								{
									Nozzels[n].TopLimit = decimal.MaxValue;
									Nozzels[n].BottomLimit = LowLimit;
									break;
								}

							case "h":
								{
									Nozzels[n].TopLimit = HighTopLimit;
									Nozzels[n].BottomLimit = HighBottomLimit;
									break;
								}
						}
					}
					else
					{
						Nozzels[n].TopLimit = decimal.MaxValue;
						Nozzels[n].BottomLimit = decimal.MinValue;
						Nozzels[n].DPGrow = 0;
					}

					// Only the 'D' timing in StepTime yields a negative count, so this flag is set
					// for detection steps alone and cleared on every other step.
					Nozzels[n].isDetecting = Min < 0;
					if (BtnRalriTor.Visible && Nozzels[n].isDetecting) File.AppendAllText(@"b:\datas.txt", "\r\n\r\n-----------------------------------------------------------------------\r\nNozzel[" + n.ToString() + "] begins detection...\r\n-----------------------------------------------------------------------\r\n\r\n");
					// Relay mask for the chosen step, recomputed even when the block above already
					// set it.
					Nozzels[n].Relays = ProcessRelays(n, This_CSRelays);
					formerr = 70;

					// Stored so the next call reads it as the previous step's text.
					Nozzels[n].SequenceText = This_SeqText;
				}
			}

			catch (Exception telll)
			{
				GetLog(telll.Message);
				MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n" + formerr.ToString() + "\r\n" + telll.Message, ".__________.dEBUG NOTE 7 .__________.");
			}

			// Converts tenths back to seconds; dropping the sign makes a detection step return its
			// length as well.
			return Math.Abs((decimal)Min / 10);
		}

		/// <summary>
		/// Grades a leak for system "v", "l" or any other letter (the high branch) and stores the
		/// value, result and history on the nozzle. It returns the three current leaks joined by
		/// tabs, or "" if an exception was caught.
		/// </summary>
		public static string ShowLeak(int n, string چه_تستی, decimal CurrentLeak)
		{
			string shwLeak = "";

			try
			{
				decimal Gain;
				decimal Offset;
				decimal Allowed;

				switch (چه_تستی)
				{
					case "v":
						{
							Gain = Nozzels[n].VacLeakCof;
							Offset = Nozzels[n].VacLeakOff;
							Allowed = AllowedVacuumeLeak;
							break;
						}

					case "l":
						{
							Gain = Nozzels[n].LowLeakCof;
							Offset = Nozzels[n].LowLeakOff;
							Allowed = AllowedLowLeak;
							break;
						}

					case "h":
					default:
						{
							Gain = Nozzels[n].HighLeakCof;
							Offset = Nozzels[n].HighLeakOff;
							Allowed = AllowedHighLeak;
							break;
						}
				}



				// The reading is scaled by the gain, made absolute and rounded, and the offset is
				// taken off only when it is smaller than the reading. For example, leak -0.8 with
				// gain 2.5 gives 2.0, and offset 0.5 leaves 1.5, which is Good when Allowed is 2.
				// A reading equal to Allowed is rejected, since the test below is strict.
				CurrentLeak = Math.Round((decimal)Math.Abs(CurrentLeak * Gain), DecimalPlace);
				if (CurrentLeak > Offset)
					CurrentLeak = CurrentLeak - Offset;
				string Result = "";

				if (Math.Abs(CurrentLeak) < Allowed)
				{
					Result = "پذیرفته \r\nGood";
				}

				else
				{
					Result = "نادرست \r\nReject";
					Nozzels[n].ProcessIndex = Nozzels[n].ProcessList.Length - 1; //goto report
				}

				switch (چه_تستی)
				{
					case "v":
						{
							Nozzels[n].VacLeak = 0 + Math.Abs(CurrentLeak);
							Nozzels[n].VacResult = Result;
							// The history shifts one place toward its end, dropping the oldest
							// value. The new reading goes into slot 0, negated for a reject so
							// that its sign marks failures.
							for (int i = Nozzels[n].VacLeakHistory.Length - 1; i > 0; i -= 1)
								Nozzels[n].VacLeakHistory[i] = Nozzels[n].VacLeakHistory[i - 1];
							if (Result.Contains("Reject") || Result.Contains("Oops")) Nozzels[n].VacLeakHistory[0] = -Nozzels[n].VacLeak; else Nozzels[n].VacLeakHistory[0] = Nozzels[n].VacLeak;
							break;
						}

					case "l":
						{
							Nozzels[n].LowLeak = 0 + Math.Abs(CurrentLeak);
							Nozzels[n].LowResult = Result;
							for (int i = Nozzels[n].LowLeakHistory.Length - 1; i > 0; i -= 1)
								Nozzels[n].LowLeakHistory[i] = Nozzels[n].LowLeakHistory[i - 1];
							if (Result.Contains("Reject") || Result.Contains("Oops")) Nozzels[n].LowLeakHistory[0] = -Nozzels[n].LowLeak; else Nozzels[n].LowLeakHistory[0] = Nozzels[n].LowLeak;
							break;
						}

					case "h":
					default:
						{
							Nozzels[n].HighLeak = 0 + Math.Abs(CurrentLeak);
							Nozzels[n].HighResult = Result;
							for (int i = Nozzels[n].HighLeakHistory.Length - 1; i > 0; i -= 1)
								Nozzels[n].HighLeakHistory[i] = Nozzels[n].HighLeakHistory[i - 1];
							if (Result.Contains("Reject") || Result.Contains("Oops")) Nozzels[n].HighLeakHistory[0] = -Nozzels[n].HighLeak; else Nozzels[n].HighLeakHistory[0] = Nozzels[n].HighLeak;
							break;
						}
				}

				shwLeak = shwLeak + Nozzels[n].VacLeak + " \t " + Nozzels[n].LowLeak + " \t " + Nozzels[n].HighLeak;
				// Focus returns to the barcode box with its text selected, ready for the next
				// scan.
				txtBarcode.Focus();
				txtBarcode.SelectAll();
			}

			catch (Exception tell)
			{
				GetLog(tell.Message);
				MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + tell.Message, ".__________.dEBUG NOTE 26 .__________.");
			}

			return shwLeak;
		}

		static decimal GoLinearLeak(int n)
		{  // This function takes "Leak10msArr" array of measured mili wolts as input 
		   // and returns its leak with two different (compatible) units.
		   // 1)  Last_Leak  in  fraction,  2)  Last_ASCII or Last_mlpm in cc/min or mlpm or 1e-7 mbar.l/sec

			decimal P1 = 0;     //  Initial Pressure
			decimal P2 = 0;                                       // Final Pressure
			try
			{
				// With fewer than three samples, the status text after its first word is replaced
				// and -65535 is returned.
				if (Nozzels[n].DetectionSamples.Count < 3) // no data
				{
					Nozzels[n].OperationStatus = Nozzels[n].OperationStatus.Substring(0, Nozzels[n].OperationStatus.IndexOf(" ")) + " Oops, No data detected..!";

					return -65535;
				}

				// An even count drops the oldest sample, so the count is odd and the centred
				// offsets below are symmetric, for example -2..2 for five samples. Three or more
				// samples also keep sumtt above zero.
				if (Nozzels[n].DetectionSamples.Count % 2 == 0)
					Nozzels[n].DetectionSamples.Dequeue();
				Nozzels[n].LastDetectionSamples = new decimal[Nozzels[n].DetectionSamples.Count];
				Nozzels[n].CalculatedSamples = new decimal[Nozzels[n].DetectionSamples.Count];
				decimal sumPK = 0;   // sigma (PK)                                               'sum of Weight of All Data
				decimal sumPKt = 0;   // sigma (P*k*(T-t))                                       'sum of Distance * Weight of All Data
				decimal sumtt = 0;   // sigma ((T-t)^2)                                            'sum of Distance^2 * Weight of All Data
				decimal pave = 0;    // (sigma (P) / n) on last includes all n's
				decimal slopea = 0;  // (sigmaPKt  / sigmatt) = Slope(alpha)                      'Least Square (alpha)
				string Whole = "";
				decimal T_ave;
				decimal P_ave;
				decimal Scale = 1;
				int n_piece = Nozzels[n].DetectionSamples.Count;
				int n_Wrong = 0;
				decimal MV = 0;

				Nozzels[n].MaxValueDetectedSample = decimal.MinValue;
				Nozzels[n].MinValueDetectedSample = decimal.MaxValue;
				// Integer division: five samples give 3, so (k+1) - T_ave runs -2..2 and sums to
				// zero. That lets the slope be computed as the sum of P·t over the sum of t².
				T_ave = (decimal)(n_piece / 2 + 1);

				for (int k = 0; k < n_piece; k++)
				{
					Nozzels[n].LastDetectionSamples[k] = Nozzels[n].DetectionSamples.Dequeue();
					// n_Wrong counts drops in a row; MV starts at 0, so a negative first sample
					// counts as one. Past AllowedWrongs the status gets " Neg.Slope", but the fit
					// still goes on.
					if (Nozzels[n].LastDetectionSamples[k] >= MV)
					{
						n_Wrong = 0;
					}

					else
					{
						n_Wrong += 1;
						if (n_Wrong > AllowedWrongs)
						{
							Nozzels[n].OperationStatus = Nozzels[n].OperationStatus.Substring(0, Nozzels[n].OperationStatus.IndexOf(" ")) + " Neg.Slope";

						}
					}

					MV = Nozzels[n].LastDetectionSamples[k];
					if (Nozzels[n].MaxValueDetectedSample < MV) Nozzels[n].MaxValueDetectedSample = MV;
					if (Nozzels[n].MinValueDetectedSample > MV) Nozzels[n].MinValueDetectedSample = MV;
					sumPK = sumPK + MV;                                     // Sigma(PK)   All initial Data  
					sumPKt = sumPKt + MV * ((k + 1) - T_ave);               // Sigma (PK(T-t))
					sumtt = sumtt + ((k + 1) - T_ave) * ((k + 1) - T_ave);         // Sigma (k(T-t)^2)                    
				}

				// Worked example: samples 10, 12, 14, 16, 18 give pave 14, sumPKt 20, sumtt 10 and
				// slope 2.
				pave = sumPK / n_piece;           // sigma P/n    on last includes all n's          
				slopea = sumPKt / sumtt;  // Slope        sigmaPKt / sigmatt    
				P_ave = (Nozzels[n].MaxValueDetectedSample + Nozzels[n].MinValueDetectedSample) / 2.0M;


				// P1 is the line's value one step past the centre, and P2 its value
				// DetectionTime*1000/MainTimer.Interval steps past the centre. With pave 14, slope
				// 2 and 50 steps, P1 = 16 and P2 = 114, so the method returns 98.
				P1 = Scale * (pave + slopea * decimal.One);          // Initial Pressure 
				P2 = Scale * (pave + slopea * (DetectionTime * 1000 / MainTimer.Interval)); // Final Pressure

				Whole = "\t\t\t\tP1 = " + P1.ToString() + "\tP2 = " + P2.ToString() + "\tLeak=" + (P1 - P2).ToString() + "\talpha=" + pave.ToString() + "\tBeta=" + slopea.ToString() + "\r\n\t\t\t\twrongs=" + n_Wrong.ToString() + "\tsamples=" + n_piece.ToString() + "\tTAve=" + T_ave.ToString() + "\tPAve=" + P_ave.ToString() + "\r\n\r\n";
				VacuumStatusPanel.Text = n_piece.ToString();
				// The log text and the fitted array are filled for at most 1000 samples.
				if (n_piece > 1000) n_piece = 1000;
				for (int k = 0; k < n_piece; k++)
				{
					// The padding and the appended ".0000" make sure there is a decimal point with
					// at least six characters before it. Taking nine characters from six before
					// the first point lines the column up at that point.
					string strAdd = "            " + Nozzels[n].LastDetectionSamples[k].ToString() + ".0000";
					Whole = Whole + k.ToString() + "\t";

					Whole = Whole + strAdd.Substring(strAdd.IndexOf(".") - 6, 9) + "\t";
					// Uses the same centred offsets as the fit, since for an odd count k - n/2
					// equals (k+1) - T_ave. Max and min widen to include the fitted line so that
					// both curves share one scale.
					Nozzels[n].CalculatedSamples[k] = Scale * (pave + slopea * (k - n_piece / 2));

					if (Nozzels[n].MaxValueDetectedSample < Nozzels[n].CalculatedSamples[k]) Nozzels[n].MaxValueDetectedSample = Nozzels[n].CalculatedSamples[k];
					if (Nozzels[n].MinValueDetectedSample > Nozzels[n].CalculatedSamples[k]) Nozzels[n].MinValueDetectedSample = Nozzels[n].CalculatedSamples[k];

					strAdd = "            " + Nozzels[n].CalculatedSamples[k].ToString() + ".0000";
					Whole = Whole + strAdd.Substring(strAdd.IndexOf(".") - 6, 9) + "\r\n";
				}

				int Pointer = 0;
				try
				{
					// The 1-based nozzle number is inserted before "regressionLog.xls" in the
					// RegressionLog path, giving one log per nozzle. A failure here shows in
					// LblMsg instead of stopping the plot.
					File.AppendAllText(RegressionLog.Insert(RegressionLog.IndexOf("regressionLog.xls"), (n + 1).ToString()), Whole);
					LblMsg = "";
				}
				catch (Exception RLexc)
				{
					LblMsg = RLexc.Message;
				}

				Graphics g = Graphics.FromImage(PBCurve.Image);
				Pen PN = new Pen(Brushes.Pink, 4);
				// The left plot area is cleared. Then the raw samples (thick pink) and the fitted
				// line (thin lime) are drawn with the same offset and range.
				g.FillRectangle(Brushes.LightGray, Pointer, LeftYCoord, LeftWidth, LeftHight);
				Curve("LeakSamples", Nozzels[n].LastDetectionSamples, 0, 3, Nozzels[n].MinValueDetectedSample, 1, PBCurve, PN, Pointer + 1, LeftYCoord + 2, LeftWidth - 2, LeftHight - 2);
				PN.Dispose();
				PN = new Pen(Brushes.Lime, 1);
				Curve("CalculatedSamples", Nozzels[n].CalculatedSamples, 0, 3, Nozzels[n].MinValueDetectedSample, 1, PBCurve, PN, Pointer + 1, LeftYCoord + 2, LeftWidth - 2, LeftHight - 2);
				PN.Dispose();
				g.Dispose();
			}

			catch (Exception telll)
			{
				GetLog(telll.Message);
				MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + telll.Message, ".__________.dEBUG NOTE 5 .__________.");
			}

			return P2 - P1;
		}

		/// <summary>
		/// Turns a timing code into tenths of a second. T codes use the configured times times 10:
		/// G GriperTime, F FixtureTime, C ChargeTime, H HoleCheckTime, B BalanceTime, D
		/// DetectionTime negated (the only negative result) and R ReliefTime, which also stores the
		/// relay digits in ReliefSolenoids. E gives 1 and any other letter gives 0. Other strings
		/// are read as seconds, so "2.5" gives 25. A bare "T", text that won't parse, or a value
		/// outside the Int16 range throws and gives 0.
		/// </summary>
		private static int StepTime(int n, string timstr, string CSRelays)
		{
			try
			{
				if (timstr.StartsWith("T"))
				{
					switch (timstr[1])
					{
						case 'G':
							{
								return (int)(10f * GriperTime);
							}

						case 'F':
							{
								return (int)(10f * FixtureTime);
							}

						case 'C':
							{
								return (int)(10f * ChargeTime);
							}

						case 'H':
							{
								return (int)(10f * HoleCheckTime);
							}

						case 'B':
							{
								return (int)(10f * BalanceTime);
							}

						case 'D':
							{
								return (int)(-10 * DetectionTime);
							}

						case 'R':
							{
								Nozzels[n].ReliefSolenoids = CSRelays;
								return (int)(10f * ReliefTime);
							}

						case 'E':
							{
								return 1;
							}

						default:
							{
								return 0;
							}
					}
				}

				return Convert.ToInt16(double.Parse(timstr) * 10d);
			}

			catch (Exception exct)
			{
				GetLog(exct.Message);
				MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exct.Message, ".__________.dEBUG NOTE 31 .__________.");
				return 0;
			}
		}

		/// <summary>
		/// Draws CurveArray as one line on PB's image, reading the array as a ring that starts at
		/// pointer. X values spread evenly across Wdth from MinX. Y = Hght -
		/// gain·(Hght-MinY)·(value-offset)/Maximum, clamped to MinY..Hght. With Hght 100, MinY 10,
		/// offset 10, Maximum 3 and gain 1, the value 10 plots at 100, 11.5 at 55, and 13 or more
		/// at 10.
		/// </summary>
		public static void Curve(string caller, decimal[] CurveArray, int pointer, decimal Maximum, decimal offset, decimal gain, PictureBox PB, Pen PN, int MinX, int MinY, int Wdth, int Hght)
		{
			try
			{
				if (CurveArray.Length == 0) return;
				Graphics g = Graphics.FromImage(PB.Image);
				PointF[] InfoArr = new PointF[CurveArray.Length];

				for (int i = 0; i < CurveArray.Length; i++)
				{
					if (pointer > CurveArray.Length - 1) pointer = 0;
					InfoArr[i].X = i / (CurveArray.Length - 1f) * Wdth + MinX;
					InfoArr[i].Y = (float)(Hght + gain * (Hght - MinY) * (offset - CurveArray[pointer]) / Maximum);

					if (InfoArr[i].Y > Hght) InfoArr[i].Y = Hght;
					if (InfoArr[i].Y < MinY) InfoArr[i].Y = MinY;
					pointer++;
				}

				try
				{
					// A failure while drawing the lines is swallowed here, so it never reaches the
					// error box.
					g.DrawLines(PN, InfoArr);
				}
				catch (Exception excc)
				{
					string HaaL = excc.Message;
				}
				g.Dispose();
			}

			catch (Exception exct)
			{
				GetLog(exct.Message);
				MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exct.Message, ".__________.dEBUG NOTE 35 .__________.");
			}
		}

		/// <summary>
		/// Queues a frame that writes Relaystatus to the PLC relay address. The frame is
		/// TransmitterID, ThisUnitID, "r", the address as four hex digits, "02", then the status as
		/// four hex digits. For example, address 26 and status 261 give "...r001A020105". Only the
		/// low four hex digits of each value are kept.
		/// </summary>
		public static void OutRelays(int Relaystatus)
		{
			try
			{
				string PLCSetAdd = "0000" + RelaysAddress.ToString("X");
				PLCSetAdd = PLCSetAdd.Substring(PLCSetAdd.Length - 4, 4);
				string SndStr = TransmitterID + ThisUnitID + "r" + PLCSetAdd + "02";
				PLCSetAdd = "0000" + Relaystatus.ToString("X");
				PLCSetAdd = PLCSetAdd.Substring(PLCSetAdd.Length - 4, 4);
				SndStr = SndStr + PLCSetAdd;
				SndStr = SndStr + CheckSum(SndStr) + "\r" + "\n" + "";
				// The frame is queued for the sender with its checksum, CR and LF.
				SendToLeak.Enqueue(SndStr);
			}

			catch (Exception exit)
			{
				GetLog(exit.Message);
				MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exit.Message, ".__________.dEBUG NOTE 16 .__________.");
			}
		}

		/// <summary>
		/// Reads every nozzle's start and stop inputs once and turns them into BtnStartClicked and
		/// BtnStopClicked flags. The virtual inputs are used once and set to zero after each pass.
		/// </summary>
		public static void ProcessCmdKeys()
		{
			bool OnClickStart = true;
			try
			{
				int digIn = 0;
				bool KeyStrt = false;
				bool Clicked = false;
				bool Clicked1 = false;
				for (int n = 0; n < NozzelsQty; n++)
				{
					// The high byte comes from DigitalInput1 and the low byte from DigitalInput0,
					// then the result is ORed with the virtual word. Since + binds tighter than |,
					// the two virtual bytes are combined first.
					digIn = PLC_RAM[Nozzels[n].DigitalInput1] * 256 + PLC_RAM[Nozzels[n].DigitalInput0];
					digIn = digIn | VDigitalInput2 * 256 + VDigitalInput1;
					KeyStrt = (digIn & Nozzels[n].StartKeyBit) > 0;
					// In ProxyStart mode the input counts only while the V9 bit is set in Relays.
					// Input on during a run stops it as "No Part Exist". Input on while idle
					// restarts ProxyTimer and re-arms PartTested. Input off for over 300 ms since
					// last seen on, while idle, starts the nozzle once, and PartTested blocks a
					// second start until the input comes on again.
					if (Nozzels[n].ProxyStart)
					{
						bool DecRelay = (Relays & Nozzels[n].V9) > 0;
						if (DecRelay)
						{
							if ((Nozzels[n].Starts & KeyStrt))
							{
								Nozzels[n].FinalReport = "No Part Exist";
								Nozzels[n].StopNow = true;
							}
							else if ((!(Nozzels[n].Starts)) & KeyStrt)
							{
								Nozzels[n].ProxyTimer = DateTime.Now;
								Nozzels[n].PartTested = false;
							}
							else if ((!Nozzels[n].Starts && !KeyStrt && !Nozzels[n].PartTested && (DateTime.Now - Nozzels[n].ProxyTimer).TotalMilliseconds > 300))
							{
								Nozzels[n].StartNow = Nozzels[n].StartNow | OnClickStart;
								Nozzels[n].PartTested = true;
							}

							Nozzels[n].StartKey = KeyStrt;
						}
					}
					else
					{
						// Otherwise a start fires only on the rising edge of the key.
						Nozzels[n].StartNow = Nozzels[n].StartNow | ((!Nozzels[n].StartKey) & KeyStrt);
						Nozzels[n].StartKey = KeyStrt;
					}

					KeyStrt = (digIn & Nozzels[n].StopKeyBit) > 0;
					// A stop fires on the falling edge: the key was on in the previous pass and is
					// off now.
					Nozzels[n].StopNow = Nozzels[n].StopNow | (Nozzels[n].StopKey & (!KeyStrt));
					Nozzels[n].StopKey = KeyStrt;
					if (Nozzels[n].StartNow)
					{
						// A request becomes a click only for an enabled nozzle. Clicked records
						// that some nozzle asked to start.
						Nozzels[n].BtnStartClicked = Nozzels[n].Enabled;
						Nozzels[n].StartNow = false;
						Clicked = true;
					}

					if (Nozzels[n].StopNow)
					{
						Nozzels[n].BtnStopClicked = Nozzels[n].Enabled;
						Nozzels[n].StopNow = false;
						Clicked1 = true;
					}
				}

				VDigitalInput1 = 0;
				VDigitalInput2 = 0;
				// With linked tests, a start or stop on any nozzle is passed on to every enabled
				// nozzle.
				for (int n = 0; n < NozzelsQty && IsLinkedTests; n++)
				{
					Nozzels[n].BtnStartClicked = Nozzels[n].BtnStartClicked | (Nozzels[n].Enabled & Clicked);
					Nozzels[n].BtnStopClicked = Nozzels[n].BtnStopClicked | (Nozzels[n].Enabled & Clicked1);
				}
			}

			catch (Exception exit)
			{
				GetLog(exit.Message);
				MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exit.Message, ".__________.dEBUG NOTE 19 .__________.");
			}
		}

		/// <summary>
		/// With BtnRalriTor visible, the supervisor form opens as a modal dialog. Otherwise the
		/// button is disabled and the password dialog is shown instead.
		/// </summary>
		private void btnSupervisor_Click(object sender, EventArgs e)
		{
			try
			{
				if (BtnRalriTor.Visible)
				{
					Forms.frmSupervisor f = new Forms.frmSupervisor();
					f.ShowDialog();
				}

				else
				{
					btnSupervisor.Enabled = false;
					Forms.frmInputPass InPass = new Forms.frmInputPass();
					InPass.ShowDialog();
				}
			}

			catch (Exception exit)
			{
				GetLog(exit.Message);
				MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exit.Message, ".__________.dEBUG NOTE 36 .__________.");
			}
		}

		/// <summary>
		/// Adds nozzle n's V1 to V9 masks, one for each digit 1 to 9 in RelaysStatus. Other
		/// characters are ignored and "" gives 0. For example, "129" gives V1 + V2 + V9.
		/// </summary>
		public static int ProcessRelays(int n, string RelaysStatus)
		{
			int Relays = 0;
			try
			{
				string StrngRlys = RelaysStatus;
				for (int i = 0; i < StrngRlys.Length; i++)
				{
					char rlychr = StrngRlys[i];
					switch (rlychr.ToString().ToUpper() ?? "")
					{
						case "1":
							{
								Relays = Relays + Nozzels[n].V1;
								break;
							}

						case "2":
							{
								Relays = Relays + Nozzels[n].V2;
								break;
							}

						case "3":
							{
								Relays = Relays + Nozzels[n].V3;
								break;
							}

						case "4":
							{
								Relays = Relays + Nozzels[n].V4;
								break;
							}

						case "5":
							{
								Relays = Relays + Nozzels[n].V5;
								break;
							}

						case "6":
							{
								Relays = Relays + Nozzels[n].V6;
								break;
							}

						case "7":
							{
								Relays = Relays + Nozzels[n].V7;
								break;
							}

						case "8":
							{
								Relays = Relays + Nozzels[n].V8;
								break;
							}

						case "9":
							{
								Relays = Relays + Nozzels[n].V9;
								break;
							}
					}
				}
			}

			catch (Exception exit)
			{
				GetLog(exit.Message);
				MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exit.Message, ".__________.dEBUG NOTE 20 .__________.");
			}

			return Relays;
		}

		/// <summary>
		/// Clicking the visible link picture unlinks the tests, and the unlink picture links them
		/// again. ShowLink then swaps which picture is visible.
		/// </summary>
		private void linkPic_Click(object sender, EventArgs e)
		{
			IsLinkedTests = false;
			ShowLink();
		}

		private void unlinkPic_Click(object sender, EventArgs e)
		{
			IsLinkedTests = true;
			ShowLink();
		}

		/// <summary>
		/// Shows the picture that matches IsLinkedTests and saves the settings so the link state is
		/// kept.
		/// </summary>
		public static void ShowLink()
		{
			try
			{
				if (IsLinkedTests)
				{
					linkPic.Visible = true;
					unlinkPic.Visible = false;
				}
				else
				{
					linkPic.Visible = false;
					unlinkPic.Visible = true;
				}

				SaveSetting();
				linkPic.Refresh();
				linkPic.Select();
			}

			catch (Exception exit)
			{
				GetLog(exit.Message);
				MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exit.Message, ".__________.dEBUG NOTE 37 .__________.");
			}
		}




		/// <summary>
		/// The settings are saved each time the barcode box or the part number box loses focus.
		/// </summary>
		private void txtBarcode_Leave(object sender, EventArgs e)
		{
			SaveSetting();
		}

		private void txtPartNo_Leave(object sender, EventArgs e)
		{
			SaveSetting();
		}



		private void RS232_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
		}
	}
}

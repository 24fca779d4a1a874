/*
 * Paints one nozzle's column of a multi-nozzle test screen onto a shared Graphics surface. Each
 * column holds a square analog gauge with its scale, live pressure curves, a digital reading,
 * three leak-result rows with history, relay indicators and Start/Stop buttons. The column's
 * horizontal slot comes from the nozzle index counted from the right. Rows stack downward by
 * adding the fractional heights BorderPercent, TimePercent, AGPercent, DABSPercent, DDPPercent,
 * VacPercent and LowPercent, each times the visible height. Values are read from the static
 * Nozzels array and form-level settings; the only state written back is ShowAll and the button
 * rectangles on the nozzle, both set again on every call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValneVik
{
    public partial class frmMain : Form
    {
		/// <summary>
		/// Draws the column for Nozzels[n] and should be called once per nozzle in each paint. n
		/// must be a valid index into Nozzels; any exception ends this nozzle's drawing and goes to
		/// the catch at the end.
		/// </summary>
		public static void NozzelShow(int n, Graphics gr)
		{
			try
			{
				// Sets full-column mode on every call, so the background covers the whole clip
				// height and the Start/Stop button block further down is drawn.
				ShowAll = true;
				// One pen is reused for all the curves; its color and width are set again before
				// each DrawLines.
				var pen = new Pen(Brushes.Red, 2f);
				// d picks the column slot and equals n except in the single-nozzle case below.
				var d = n;
				var rt = AnlgGaugeLocation;
				// e is the left margin that centres a square of side rt.Height inside the wider
				// gauge rectangle; for example, width 300 and height 200 give e = 50.
				var e = (rt.Width - rt.Height) / 2;
				int quo;
				// Math.DivRem returns the quotient and puts the remainder in its out argument, so
				// quo is n % 2. Even nozzles get WhiteSmoke and odd ones Lavender, which
				// alternates the column shading.
				Math.DivRem(n, 2, out quo);
				var brsh = Brushes.Lavender;
				if (quo == 0)
					brsh = Brushes.WhiteSmoke;

				// With a single nozzle the slot is forced to 0 and the column gets its own colour,
				// so the only column fills the surface whatever n is.
				if (NozzelsQty == 1)
				{
					d = 0; brsh = Brushes.Khaki;
				}
			    
				// Columns are laid out right to left: slot = NozzelsQty - d - 1. For a 1200-wide
				// surface with 4 nozzles, the column width is 300, nozzle 0 lands in slot 3 at
				// offset 900 and nozzle 3 at offset 0. The width is truncated to int before
				// multiplying.
				rt.X = rt.X + (int)(gr.VisibleClipBounds.Width / NozzelsQty) * (NozzelsQty - d - 1) + e;
				// Makes the gauge square; the scale, bar and curves all map values into this
				// rt.Height by rt.Height box.
				rt.Width = rt.Height;
				
				// Fills this nozzle's column background from the column's left edge, without the e
				// offset, so adjacent columns tile with no gaps.
				if (ShowAll)
					gr.FillRectangle(brsh, (float)(int)(gr.VisibleClipBounds.Width / NozzelsQty) * (NozzelsQty - d - 1), gr.VisibleClipBounds.Y, (int)(gr.VisibleClipBounds.Width / NozzelsQty), gr.VisibleClipBounds.Height);
				else
					gr.FillRectangle(brsh, (float)(int)(gr.VisibleClipBounds.Width / NozzelsQty) * (NozzelsQty - d - 1), rt.Y , (int)(gr.VisibleClipBounds.Width / NozzelsQty), (rt.Y + rt.Height + 10f));

				// Slow Gauge          
				gr.FillRectangle(AnlgBakColor.Brush, rt.X + 2f, rt.Y + rt.Height - (float)(Nozzels[n].AbsAverage / CurveCoff / AnlgScaleDivision) * rt.Height + rt.Height * (float)(AnlgMinValue / AnlgScaleDivision), rt.Width - 2f, (float)(Nozzels[n].AbsAverage / CurveCoff / AnlgScaleDivision) * rt.Height + -rt.Height * (float)(AnlgMinValue / AnlgScaleDivision));
				// A value v maps to the fraction (v / CurveCoff - AnlgMinValue) /
				// AnlgScaleDivision of the gauge height measured from the bottom. The slow bar
				// above, the ticks and the curves below all share this mapping. With height 200,
				// 10 divisions, CurveCoff 1 and minimum 0, an AbsAverage of 5 gives a bar 100 high
				// whose top is at rt.Y + 100.
				for (int ixm = 0; ixm <= AnlgScaleDivision; ixm++)
				{
					// Minor ticks are 6 px long and major ticks 12 px, both drawn to the left of
					// the gauge. Minor ticks are skipped on the top major division, so nothing is
					// drawn above the gauge.
					for (int jxm = 0; jxm < AnlgScaleSubDivision; jxm++)
					{
						if (ixm < AnlgScaleDivision)
							gr.DrawLine(new Pen(AnlgSubScaleColor.Brush, 1f), rt.X - 8f, rt.Y + rt.Height - rt.Height * ixm / (float)AnlgScaleDivision - rt.Height * jxm / (float)AnlgScaleSubDivision / (float)AnlgScaleDivision, rt.X - 2f, rt.Y + rt.Height - rt.Height * ixm / (float)AnlgScaleDivision - rt.Height * jxm / (float)AnlgScaleSubDivision / (float)AnlgScaleDivision);
					}
					// The loop bound is inclusive (<=), so AnlgScaleDivision + 1 major ticks are
					// drawn, covering the bottom and top edges.
					gr.DrawLine(new Pen(AnlgScaleColor.Brush, 1f), rt.X - 12f, rt.Y + rt.Height - rt.Height * ixm / (float)AnlgScaleDivision, rt.X - 2f, rt.Y + rt.Height - rt.Height * ixm / (float)AnlgScaleDivision);
					// Each major label is the division number plus AnlgMinValue, so scale readings
					// are in units of value / CurveCoff. This matches the "x CurveCoff" legend
					// drawn in the gauge corner.
					gr.DrawString(((int)(ixm + AnlgMinValue)).ToString(), new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 178), Brushes.Blue, new PointF(rt.X - 25f, rt.Y + rt.Height - rt.Height * ixm / (float)AnlgScaleDivision - 10f));
				}

				// StepTimer is a string; a leading "." is padded to "0." so a value like ".75" is
				// shown as "0.7".
				var a = Nozzels[n].StepTimer;
				if (a.StartsWith(".")) a = "0" + a;
				// Keeps one digit after the decimal point, so "12.345" becomes "12.3" and "12."
				// becomes "12.0". A whole number such as "12" is shown as it is.
				if (a.Contains(".")) a = (a + "0").Substring(0, a.IndexOf(".") + 2);
				// Shows the step time in parentheses above the sequence text, both placed near the
				// gauge centre.
				gr.DrawString("(" + a + "s)", new Font("Arial", 15f, FontStyle.Regular, GraphicsUnit.Point, 178), AnlgForeColor.Brush, new PointF(rt.X + rt.Width / 2f - 70f, rt.Y + rt.Height / 2f - 35f));
				gr.DrawString(Nozzels[n].SequenceText, new Font("B Titr", 15f, FontStyle.Bold, GraphicsUnit.Point, 178), AnlgForeColor.Brush, new PointF(rt.X + rt.Width / 2f - 70f, rt.Y + rt.Height / 2f - 10f));
				gr.DrawString("x " + CurveCoff.ToString() + " " + PressureUnit, new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 178), Brushes.Blue, new PointF(rt.X + 5f, rt.Y + rt.Height - 15f));

				// Curve
				pen.Color = Color.Blue;
				pen.Width = 3f;
				// Both arrays are sized from AbsSamples. PolyLine2 is filled only when ACShow is
				// set and is drawn only under the same check.
				var PolyLine1 = new PointF[Nozzels[n].AbsSamples.Length];
				var PolyLine2 = new PointF[Nozzels[n].AbsSamples.Length];
				// AbsSamples is read as a ring buffer starting at AbsPointer and wrapping to 0.
				// For example, with length 5 and pointer 3 the read order is 3, 4, 0, 1, 2, so the
				// curve runs from index 3 across the gauge width.
				var j = Nozzels[n].AbsPointer;

				for (int m = 0; m < Nozzels[n].AbsSamples.Length; m++)
				{
					if (j > Nozzels[n].AbsSamples.Length - 1)
						j = 0;

					// Points are spread evenly from rt.X to rt.X + rt.Width, so the first sample
					// sits on the left edge and the last on the right.
					PolyLine1[m].X = m / (Nozzels[n].AbsSamples.Length - 1f) * rt.Width + rt.X;
					PolyLine1[m].Y = rt.Y + (rt.Height - rt.Height * (float)(Nozzels[n].AbsSamples[j] / CurveCoff / AnlgScaleDivision)) + rt.Height * (float)(AnlgMinValue / AnlgScaleDivision);

					if (Nozzels[n].ACShow)
					{
						PolyLine2[m].X = (float)m / (Nozzels[n].AbsSamples.Length - 1) * rt.Width + rt.X;
						// The AC curve plots each sample's deviation from AbsPreAverage magnified
						// 200 times, on the same vertical mapping as the main curve.
						PolyLine2[m].Y = rt.Y + (rt.Height - rt.Height * (float)((Nozzels[n].AbsSamples[j] - Nozzels[n].AbsPreAverage) * 200 / CurveCoff / AnlgScaleDivision)) + rt.Height * (float)(AnlgMinValue / AnlgScaleDivision);
					}

					j++;
				}

				gr.DrawLines(pen, PolyLine1);

				if (Nozzels[n].ACShow)
				{
					pen.Width = 2f; pen.Color = Color.Magenta;
					gr.DrawLines(pen, PolyLine2);
				}

				// The leak overlay needs more than three calculated samples. The loop runs over
				// LastDetectionSamples' length and indexes CalculatedSamples with the same m, so
				// CalculatedSamples must be at least as long, or the index error ends drawing
				// here.
				if (Nozzels[n].isshowLeak && Nozzels[n].CalculatedSamples.Length > 3)
				{
					PolyLine2 = new PointF[Nozzels[n].CalculatedSamples.Length];
					PolyLine1 = new PointF[Nozzels[n].LastDetectionSamples.Length];

					for (int m = 0; m < Nozzels[n].LastDetectionSamples.Length; m++)
					{
						PolyLine1[m].X = (float)m / (Nozzels[n].LastDetectionSamples.Length - 1) * rt.Width + rt.X;
						// Both leak curves are offset by MinValueDetectedSample and divided by 10
						// rather than by CurveCoff, so they sit on their own scale above the gauge
						// floor.
						PolyLine1[m].Y = rt.Y + (rt.Height - rt.Height * (float)((Nozzels[n].LastDetectionSamples[m] - Nozzels[n].MinValueDetectedSample) / 10 / AnlgScaleDivision)) + rt.Height * (float)(AnlgMinValue / AnlgScaleDivision);
						PolyLine2[m].X = (float)m / (Nozzels[n].CalculatedSamples.Length - 1) * rt.Width + rt.X;
						PolyLine2[m].Y = rt.Y + (rt.Height - rt.Height * (float)((Nozzels[n].CalculatedSamples[m] - Nozzels[n].MinValueDetectedSample) / 10 / AnlgScaleDivision)) + rt.Height * (float)(AnlgMinValue / AnlgScaleDivision);

					}
					pen.Color = Color.LimeGreen;
					pen.Width = 5f;
					gr.DrawLines(pen, PolyLine1);
					pen.Color = Color.Black;
					pen.Width = 1f;
					gr.DrawLines(pen, PolyLine2);

				}

				// The differential-pressure curve is drawn only when the sum of these four fields
				// is non-zero.
				if (Nozzels[n].DPY2 + Nozzels[n].DPY1 + Nozzels[n].A2DDPX2 + Nozzels[n].A2DDPX1 != 0)
				{
					pen.Color = Color.Red;
					pen.Width = 1f;
					PolyLine1 = new PointF[Nozzels[n].DpSamples.Length];
					j = Nozzels[n].DpPointer;

					for (int m = 0; m < Nozzels[n].DpSamples.Length; m++)
					{
						if (j > Nozzels[n].DpSamples.Length - 1)
							j = 0;

						PolyLine1[m].X = m / (Nozzels[n].DpSamples.Length - 1f) * rt.Width + rt.X;
						// DpSamples is read as a ring buffer from DpPointer, like AbsSamples. The
						// numericUpDown1 value sets how much of DpPreAverage is removed: at 1
						// nothing is subtracted, at 2 one DpPreAverage is. There is no CurveCoff
						// division.
						PolyLine1[m].Y = rt.Y + (rt.Height - rt.Height * (float)((Nozzels[n].DpSamples[j] - Nozzels[n].DpPreAverage * (numericUpDown1.Value - 1m)) / AnlgScaleDivision)) + rt.Height * (float)(AnlgMinValue / AnlgScaleDivision);
						j++;
					}

					gr.DrawLines(pen, PolyLine1);
				}

				// Digital Gauge
				var cl = Math.Round(Nozzels[n].DigitalGauge, DecimalPlace).ToString("0.00000000".Substring(0, DecimalPlace + 2));
				// Marks groups of four integer digits: "12345.67" has its point at index 5, so an
				// apostrophe goes at index 1, giving "1'2345.67". Text without a point gets
				// IndexOf = -1 and is left unchanged.
				if (cl.IndexOf('.') > 4) cl = cl.Insert(cl.IndexOf('.') - 4, "'");
				gr.DrawString(Nozzels[n].SelectedCal, new Font("Arial", DDPPercent * gr.VisibleClipBounds.Height / 1.5f, FontStyle.Regular, GraphicsUnit.Point, 178), Brushes.LightGray,
				new PointF(rt.X - 20f , gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent / 3f) * gr.VisibleClipBounds.Height));
				gr.DrawString(cl, new Font("Digiface", DABSPercent * gr.VisibleClipBounds.Height / 1.5f, FontStyle.Regular, GraphicsUnit.Point, 178), Brushes.Black, new PointF(rt.X, gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent) * gr.VisibleClipBounds.Height));
				gr.DrawString("DP=" + Math.Round(Nozzels[n].DpPreAverage, DecimalPlace).ToString() + " " + PressureUnit, new Font("Arial", DDPPercent * gr.VisibleClipBounds.Height / 1.5f, FontStyle.Regular, GraphicsUnit.Point, 178), Brushes.Black, new PointF(rt.X, gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent) * gr.VisibleClipBounds.Height));
				// The history header moves right as columns get wider: its offset is 190 + 23·(4 -
				// NozzelsQty)², which is 190 for four nozzles and 397 for one.
				gr.DrawString("تاریخچه" + "\r\n" + "History" + "\r\n" + "(" + PressureUnit + "):", new Font("Arial", VacPercent * gr.VisibleClipBounds.Height / 7f, FontStyle.Regular, GraphicsUnit.Point, 178), Brushes.SaddleBrown, new PointF(rt.X + 190f + 23 * (4 - NozzelsQty) * (4 - NozzelsQty), gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent) * gr.VisibleClipBounds.Height - 38f));
				rt.X -= e;
				{
					// bt and dt are the left and top of the vacuum result band, 10 px inside the
					// start of the Vac row.
					var bt = rt.X - 10f; var dt = gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent) * gr.VisibleClipBounds.Height + 10f;
					
					// The band background is chosen in priority order: Good gives light green,
					// Reject gives pink, otherwise a progress bar is shown while OperationStatus
					// starts with "v" in any case. The bar width scales with progressBarValue /
					// progressBarMax. All three bands use LowPercent for their height.
					if (Nozzels[n].VacResult.Contains("Good"))
					{
						gr.FillRectangle(Brushes.LightGreen, bt, dt - 5f, gr.VisibleClipBounds.Width / NozzelsQty - 15f, LowPercent * gr.VisibleClipBounds.Height - 10f);
					}
					else if (Nozzels[n].VacResult.Contains("Reject"))
					{
						gr.FillRectangle(Brushes.Pink, bt, dt - 5f, gr.VisibleClipBounds.Width / NozzelsQty - 15f, LowPercent * gr.VisibleClipBounds.Height - 10f);
					}
					else if (Nozzels[n].OperationStatus.ToLower().StartsWith("v"))
					{
						gr.FillRectangle(ProgressBarBrush, bt, dt - 5f, (gr.VisibleClipBounds.Width / NozzelsQty - 15f) * (float)(Nozzels[n].progressBarValue / Nozzels[n].progressBarMax), LowPercent * gr.VisibleClipBounds.Height - 10f);
					}
					// The text colour starts blue and is changed by each later check, so Good or
					// Reject/Oops override the magenta in-progress colour. The in-progress colour
					// switches to dark magenta whenever BlinkFlag is set.
					var p = Brushes.Blue;
					if (Nozzels[n].VacResult.Contains("آزمایش"))
					{
						p = Brushes.Magenta;
						if (BlinkFlag) p = Brushes.DarkMagenta;
					}
					if (Nozzels[n].VacResult.Contains("Good")) p = Brushes.Green;
					if (Nozzels[n].VacResult.Contains("Reject") || Nozzels[n].VacResult.Contains("Oops")) p = Brushes.Red;
					gr.DrawString("Leak =" + "\r\n" + "Vaccum" + "\r\n" + "نشت وکیوم", new Font("Arial Narrow", 12f, FontStyle.Italic, GraphicsUnit.Point, 178), p, new PointF(rt.X - 5f, dt));
					string cl1;
					// Leak values at or above Burst are replaced by a fixed text instead of the
					// number.
					if (Nozzels[n].VacLeak < Burst)
						cl1 = Nozzels[n].VacLeak.ToString();
					else
						cl1 = "بی\u200Cحد";

					gr.DrawString(cl1, new Font("Digiface", VacPercent * gr.VisibleClipBounds.Height / 2f, FontStyle.Regular, GraphicsUnit.Point, 178), p, new PointF(rt.X + 60f, gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent) * gr.VisibleClipBounds.Height));
					gr.DrawString(Nozzels[n].VacResult, new Font("B Titr", VacPercent * gr.VisibleClipBounds.Height / 6f, FontStyle.Bold, GraphicsUnit.Point, 178), p, new PointF(rt.X + 180f, gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent) * gr.VisibleClipBounds.Height));
					// A full-width grey separator marks the top of the vacuum row; the low and
					// high rows get their own separators below.
					gr.DrawLine(new Pen(Brushes.Gray, 1f), gr.VisibleClipBounds.X, gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent) * gr.VisibleClipBounds.Height, gr.VisibleClipBounds.X + gr.VisibleClipBounds.Width, gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent) * gr.VisibleClipBounds.Height);
					// Moves the band origin down by VacPercent to the low-pressure row, which
					// repeats the vacuum row's logic with LowResult, LowLeak and status prefix
					// "l".
					bt = rt.X - 10f; dt = gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent + VacPercent) * gr.VisibleClipBounds.Height + 10f;
					
					if (Nozzels[n].LowResult.Contains("Good"))
					{
						gr.FillRectangle(Brushes.LightGreen, bt, dt - 5f, gr.VisibleClipBounds.Width / NozzelsQty - 15f, LowPercent * gr.VisibleClipBounds.Height - 10f);
					}
					else if (Nozzels[n].LowResult.Contains("Reject"))
					{
						gr.FillRectangle(Brushes.Pink, bt, dt - 5f, gr.VisibleClipBounds.Width / NozzelsQty - 15f, LowPercent * gr.VisibleClipBounds.Height - 10f);
					}
					else if (Nozzels[n].OperationStatus.ToLower().StartsWith("l"))
					{
						gr.FillRectangle(ProgressBarBrush, bt, dt - 5f, (gr.VisibleClipBounds.Width / NozzelsQty - 15f) * (float)(Nozzels[n].progressBarValue / Nozzels[n].progressBarMax), LowPercent * gr.VisibleClipBounds.Height - 10f);
					}
					p = Brushes.Blue;
					if (Nozzels[n].LowResult.Contains("آزمایش"))
					{
						p = Brushes.Magenta;
						if (BlinkFlag) p = Brushes.DarkMagenta;
					}
					if (Nozzels[n].LowResult.Contains("Good")) p = Brushes.Green;
					if (Nozzels[n].LowResult.Contains("Reject") || Nozzels[n].LowResult.Contains("Oops")) p = Brushes.Red;
					gr.DrawString("Leak =" + "\r\n" + "Low" + "\r\n" + "نشت کم\u200Cفشار", new Font("Arial Narrow", 12f, FontStyle.Italic, GraphicsUnit.Point, 178), p, new PointF(rt.X - 5f, dt));
					if (Nozzels[n].LowLeak < Burst)
						cl1 = Nozzels[n].LowLeak.ToString();
					else
						cl1 = "بی\u200Cحد";
					gr.DrawString(cl1, new Font("Digiface", LowPercent * gr.VisibleClipBounds.Height / 2f, FontStyle.Regular, GraphicsUnit.Point, 178), p, new PointF(rt.X + 60f, gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent + VacPercent) * gr.VisibleClipBounds.Height));
					gr.DrawString(Nozzels[n].LowResult, new Font("B Titr", VacPercent * gr.VisibleClipBounds.Height / 6f, FontStyle.Bold, GraphicsUnit.Point, 178), p, new PointF(rt.X + 180f, gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent + VacPercent) * gr.VisibleClipBounds.Height));
					gr.DrawLine(new Pen(Brushes.Gray, 1f), gr.VisibleClipBounds.X, gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent + VacPercent) * gr.VisibleClipBounds.Height, gr.VisibleClipBounds.X + gr.VisibleClipBounds.Width, gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent + VacPercent) * gr.VisibleClipBounds.Height);
					// Moves down by LowPercent to the high-pressure row, which uses HighResult,
					// HighLeak and status prefix "h".
					bt = rt.X - 10f; dt = gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent + VacPercent + LowPercent) * gr.VisibleClipBounds.Height + 10f;
				
					if (Nozzels[n].HighResult.Contains("Good"))
					{
						gr.FillRectangle(Brushes.LightGreen, bt, dt - 5f, gr.VisibleClipBounds.Width / NozzelsQty - 15f, LowPercent * gr.VisibleClipBounds.Height - 10f);
					}
					else if (Nozzels[n].HighResult.Contains("Reject"))
					{
						gr.FillRectangle(Brushes.Pink, bt, dt - 5f, gr.VisibleClipBounds.Width / NozzelsQty - 15f, LowPercent * gr.VisibleClipBounds.Height - 10f);
					}
					else if (Nozzels[n].OperationStatus.ToLower().StartsWith("h"))
					{
						gr.FillRectangle(ProgressBarBrush, bt, dt - 5f, (gr.VisibleClipBounds.Width / NozzelsQty - 15f) * (float)(Nozzels[n].progressBarValue / Nozzels[n].progressBarMax), LowPercent * gr.VisibleClipBounds.Height - 10f);
					}
					p = Brushes.Blue;
					if (Nozzels[n].HighResult.Contains("آزمایش"))
					{
						p = Brushes.Magenta;
						if (BlinkFlag) p = Brushes.DarkMagenta;
					}
					if (Nozzels[n].HighResult.Contains("Good")) p = Brushes.Green;
					if (Nozzels[n].HighResult.Contains("Reject") || Nozzels[n].HighResult.Contains("Oops")) p = Brushes.Red;
					gr.DrawString("Leak =" + "\r\n" + "High" + "\r\n" + "نشت پرفشار", new Font("Arial Narrow", 12f, FontStyle.Italic, GraphicsUnit.Point, 178), p, new PointF(rt.X - 5f, dt));
					if (Nozzels[n].HighLeak < Burst)
						cl1 = Nozzels[n].HighLeak.ToString();
					else
						cl1 = "بی\u200Cحد";
					gr.DrawString(cl1, new Font("Digiface", HiPercent * gr.VisibleClipBounds.Height / 2f, FontStyle.Regular, GraphicsUnit.Point, 178), p, new PointF(rt.X + 60f, gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent + VacPercent + LowPercent) * gr.VisibleClipBounds.Height));
					gr.DrawString(Nozzels[n].HighResult, new Font("B Titr", VacPercent * gr.VisibleClipBounds.Height / 6f, FontStyle.Bold, GraphicsUnit.Point, 178), p, new PointF(rt.X + 180f, gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent + VacPercent + LowPercent) * gr.VisibleClipBounds.Height));
					gr.DrawLine(new Pen(Brushes.Gray, 1f), gr.VisibleClipBounds.X, gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent + VacPercent + LowPercent) * gr.VisibleClipBounds.Height, gr.VisibleClipBounds.X + gr.VisibleClipBounds.Width, gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent + VacPercent + LowPercent) * gr.VisibleClipBounds.Height);
					// Each history list shows exactly four entries, one per line, so each history
					// array needs at least four items. Vacuum entries keep their sign, but the low
					// and high lists show Math.Abs of each value.
					cl1 = "";
					
					for (int ixm = 0; ixm < 4; ixm++)
					{
						if (Math.Abs(Nozzels[n].VacLeakHistory[ixm]) < Burst)
							cl1 = cl1 + Nozzels[n].VacLeakHistory[ixm].ToString() + "\r\n";
						else
							cl1 += "بی\u200Cحد" + "\r\n";
					}
					
					// The history lists move right with wider columns by 50·(4 - NozzelsQty)² px,
					// lining up with their row's top.
					gr.DrawString(cl1, new Font("Arial Narrow", VacPercent * gr.VisibleClipBounds.Height / 7f, FontStyle.Regular, GraphicsUnit.Point, 178), Brushes.SaddleBrown, new PointF(rt.X + 250f + 50 * (4 - NozzelsQty) * (4 - NozzelsQty), gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent) * gr.VisibleClipBounds.Height + 5f));
					cl1 = "";
					
					for (int ixm = 0; ixm < 4; ixm++)
					{
						if (Math.Abs(Nozzels[n].LowLeakHistory[ixm]) < Burst)
							cl1 = cl1 + Math.Abs(Nozzels[n].LowLeakHistory[ixm]).ToString() + "\r\n";
						else
							cl1 += "بی\u200Cحد" + "\r\n";
					}
					
					gr.DrawString(cl1, new Font("Arial Narrow", VacPercent * gr.VisibleClipBounds.Height / 7f, FontStyle.Regular, GraphicsUnit.Point, 178), Brushes.Brown, new PointF(rt.X + 250f + 50 * (4 - NozzelsQty) * (4 - NozzelsQty), gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent + VacPercent) * gr.VisibleClipBounds.Height + 5f));
					cl1 = "";
					
					for (int ixm = 0; ixm < 4; ixm++)
					{
						if (Math.Abs(Nozzels[n].HighLeakHistory[ixm]) < Burst)
							cl1 = cl1 + Math.Abs(Nozzels[n].HighLeakHistory[ixm]).ToString() + "\r\n";
						else
							cl1 += "بی\u200Cحد" + "\r\n";
					}
					
					gr.DrawString(cl1, new Font("Arial Narrow", VacPercent * gr.VisibleClipBounds.Height / 7f, FontStyle.Regular, GraphicsUnit.Point, 178), Brushes.SaddleBrown, new PointF(rt.X + 250f + 50 * (4 - NozzelsQty) * (4 - NozzelsQty), gr.VisibleClipBounds.Y + (BorderPercent + TimePercent + AGPercent + DABSPercent + DDPPercent + VacPercent + LowPercent) * gr.VisibleClipBounds.Height + 5f));
					rt.X = AnlgGaugeLocation.X + (int)(gr.VisibleClipBounds.Width / NozzelsQty) * (NozzelsQty - d - 1) + e;
					rt.Width = rt.Height;
					gr.DrawRectangle(new Pen(Color.White, 1f), rt.X, rt.Y, rt.Width, rt.Height);
					gr.DrawString("ID= " + Nozzels[n].Barcode, new Font("Tahoma", 15f, FontStyle.Regular, GraphicsUnit.Point, 178), Brushes.LightSkyBlue, new PointF(rt.X + 5f, rt.Y + 0f + rt.Height * 0f / 12f));
					p = Brushes.Gray;
					// Each of the nine letters turns red when that nozzle's mask shares a set bit
					// with Relays and is grey otherwise. They are stacked down the gauge's right
					// side at rt.Height/12 steps.
					if ((Nozzels[n].V1 & Relays) > 0) p = Brushes.Red;
					gr.DrawString("V", new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Point, 178), p, new PointF(rt.X + rt.Width + 5f, rt.Y + rt.Height * 0f / 12f));
					p = Brushes.Gray;
					if ((Nozzels[n].V2 & Relays) > 0) p = Brushes.Red;
					gr.DrawString("L", new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Point, 178), p, new PointF(rt.X + rt.Width + 5f, rt.Y + rt.Height * 1f / 12f));
					p = Brushes.Gray;
					if ((Nozzels[n].V3 & Relays) > 0) p = Brushes.Red;
					gr.DrawString("H", new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Point, 178), p, new PointF(rt.X + rt.Width + 5f, rt.Y + rt.Height * 2f / 12f));
					p = Brushes.Gray;
					if ((Nozzels[n].V4 & Relays) > 0) p = Brushes.Red;
					gr.DrawString("R", new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Point, 178), p, new PointF(rt.X + rt.Width + 5f, rt.Y + rt.Height * 3f / 12f));
					p = Brushes.Gray;
					if ((Nozzels[n].V5 & Relays) > 0) p = Brushes.Red;
					gr.DrawString("5", new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Point, 178), p, new PointF(rt.X + rt.Width + 5f, rt.Y + rt.Height * 4f / 12f));
					p = Brushes.Gray;
					if ((Nozzels[n].V6 & Relays) > 0) p = Brushes.Red;
					gr.DrawString("6", new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Point, 178), p, new PointF(rt.X + rt.Width + 5f, rt.Y + rt.Height * 5f / 12f));
					p = Brushes.Gray;
					if ((Nozzels[n].V7 & Relays) > 0) p = Brushes.Red;
					gr.DrawString("7", new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Point, 178), p, new PointF(rt.X + rt.Width + 5f, rt.Y + rt.Height * 6f / 12f));
					p = Brushes.Gray;
					if ((Nozzels[n].V8 & Relays) > 0) p = Brushes.Red;
					gr.DrawString("G", new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Point, 178), p, new PointF(rt.X + rt.Width + 5f, rt.Y + rt.Height * 7f / 12f));
					p = Brushes.Gray;
					if ((Nozzels[n].V9 & Relays) > 0) p = Brushes.Red;
					gr.DrawString("F", new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Point, 178), p, new PointF(rt.X + rt.Width + 5f, rt.Y + rt.Height * 8f / 12f));
					if (ShowAll)
					{
						// Button rectangles are computed from the current layout and stored on the
						// nozzle on every paint, so they follow resizing. Start is a quarter of
						// the gauge width starting 20 px left of it; Stop follows it; both are 27
						// px high and sit above the gauge by the time row plus 10 px.
						Nozzels[n].BtnStartX = (int)(rt.X - 20f);
						Nozzels[n].BtnStartY = (int)(rt.Y - 10f - TimePercent * gr.VisibleClipBounds.Height);
						Nozzels[n].BtnStartWidth = (int)(rt.Width / 4f);
						Nozzels[n].BtnStartHight = 27;

						Nozzels[n].BtnStopX = (int)(rt.X + rt.Width / 4f - 10f);
						Nozzels[n].BtnStopY = (int)(rt.Y - 10f - TimePercent * gr.VisibleClipBounds.Height);
						Nozzels[n].BtnStopWidth = (int)(rt.Width / 4f);
						Nozzels[n].BtnStopHight = 27;
						brsh = Brushes.PeachPuff;
						// A clicked button is filled black. Enabled nozzles get green Start and
						// red Stop text, while disabled ones show light grey.
						if (Nozzels[n].BtnStartClicked) brsh = Brushes.Black;
						gr.FillRectangle(brsh, Nozzels[n].BtnStartX, Nozzels[n].BtnStartY, Nozzels[n].BtnStartWidth, Nozzels[n].BtnStartHight);
						p = Brushes.LightGray;
						if (Nozzels[n].Enabled) p = Brushes.Green;
						gr.DrawString("Start", new Font("Arial", 16f, FontStyle.Bold, GraphicsUnit.Point, 178), p, new PointF(Nozzels[n].BtnStartX, Nozzels[n].BtnStartY));
						brsh = Brushes.PeachPuff;
						if (Nozzels[n].BtnStopClicked) brsh = Brushes.Black;
						gr.FillRectangle(brsh, Nozzels[n].BtnStopX, Nozzels[n].BtnStopY, Nozzels[n].BtnStopWidth, Nozzels[n].BtnStopHight);
						p = Brushes.LightGray;
						if (Nozzels[n].Enabled) p = Brushes.Red;
						gr.DrawString("Stop", new Font("Arial", 16f, FontStyle.Bold, GraphicsUnit.Point, 178), p, new PointF(Nozzels[n].BtnStopX, Nozzels[n].BtnStopY));
						pen = new Pen(Color.DarkOliveGreen, 15f);
						if (Nozzels[n].Enabled) pen = new Pen(Color.Lime, 15f);
						// The status lamp is a thick dark-cyan ring overdrawn with a lime
						// (enabled) or dark olive ring, plus a small highlight dot.
						gr.DrawArc(new Pen(Color.DarkCyan, 19f), Nozzels[n].BtnStopX + Nozzels[n].BtnStopWidth + 15, Nozzels[n].BtnStopY + 5, 15, 15, 0, 360);
						gr.DrawArc(pen, Nozzels[n].BtnStopX + Nozzels[n].BtnStopWidth + 15, Nozzels[n].BtnStopY + 5, 15, 15, 0, 360);
						pen = new Pen(Color.LemonChiffon, 4f);
						gr.DrawArc(pen, Nozzels[n].BtnStopX + Nozzels[n].BtnStopWidth + 27, Nozzels[n].BtnStopY + 5, 3, 3, 0, 360);
						p = Brushes.LightGray;
						if (Nozzels[n].Enabled) p = Brushes.Navy;
						// Elapsed time is rounded to whole tenths of a second, then a point is put
						// before the last digit. For example, 12345 ms gives 123.45, rounded to
						// 123, shown as "12.3". Anything under 50 ms rounds to 0 and shows as
						// ".0".
						cl = Math.Round((Nozzels[n].StopTime - Nozzels[n].StartTime).TotalMilliseconds / 100).ToString();
						cl = cl.Insert(cl.Length - 1, ".");
						// The nozzle number is shown 1-based, followed by the elapsed time.
						gr.DrawString("پایانه " + (n + 1).ToString() + "\r\n" + cl + " s", new Font("B Titr", 15f, FontStyle.Bold, GraphicsUnit.Point, 178), p, new PointF(Nozzels[n].BtnStopX + Nozzels[n].BtnStopWidth + 45, Nozzels[n].BtnStopY - 5));
					}
					// Only the fourth nozzle's call draws the report box, and only while CB1 is
					// checked. The box is placed at PBCurve's left edge and aligned with that
					// nozzle's Start button row.
					if (n == 3)
					{
						if (CB1.Checked)
						{
							gr.FillRectangle(Brushes.Bisque, PBCurve.Location.X, Nozzels[n].BtnStartY - 10, PBCurve.Width / 2, 600);
							gr.DrawString(rprt, new Font("Arial", 10f, FontStyle.Regular, GraphicsUnit.Point, 178), Brushes.Blue, new PointF(PBCurve.Location.X, Nozzels[n].BtnStartY));
						}
					}
				}
            }
            catch (Exception ex)
            {
                // The error is logged and then shown in a dialog, which blocks until it is closed.
                // Whatever this nozzle had not yet drawn stays missing.
                GetLog(ex.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:" + "\r\n\r\n" + ex.Message, ".__________.dEBUG NOTE 13 .__________.");
            }
        }
    }
}

/*
 * Handles the main form's events for a nozzle test station: clicks on a curve picture,
 * Ctrl-modified clicks that push data to a marker over a serial port, queued serial traffic,
 * report-folder shortcuts, shutdown, and pressure-unit changes. Serial writes go out through two
 * ports: RS232 carries the marker and leak queues, and RS232Marker takes direct writes.
 * Online_Click only fills SendToLeak, and RS485Timer_Tick later drains SendToLeak and SendToMarker
 * one message per tick. The key handlers set the shared CTRL flag, which the barcode and
 * success-box click handlers read, so Ctrl must be held down when those clicks arrive. A
 * pressure-unit change rescales every stored limit and nozzle value by one factor, then records
 * the new unit and saves the settings.
 */
namespace ValneVik
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public partial class frmMain : Form
    {
        private void button1_Click(object sender, EventArgs e)
        {
            // Starts the Windows on-screen keyboard through the shell, by its executable name
            // alone.
            Process.Start("osk.exe");
        }

        private void RTBReport_TextChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception exception)
            {
                // Every catch in these handlers follows the same pattern: log the message through
                // GetLog, then show it in a box whose title carries a distinct note number, so a
                // screenshot identifies which handler failed.
                GetLog(exception.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exception.Message, ".__________.dEBUG NOTE 42 .__________.");
            }
        }

        private void PBCurve_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // The label shows two lines: the raw screen position, then the position mapped
                // into the curve image's own pixel space.
                string text = Control.MousePosition.ToString();
                // The X term is the screen X less the form and box offsets, scaled by image width
                // over box width, less a quarter of the width difference between form and box.
                // Example: screen X 500, form X 100 and box X 50 give 350; image 800 wide in a box
                // 400 wide gives 700; form 1000 wide gives (1000-400)/4 = 150, so 550. Y is only
                // offset, less a fixed 20, and is not scaled.
                text = text + "\r\n" + Math.Round((double) ((((Control.MousePosition.X - base.Location.X) - PBCurve.Location.X) * PBCurve.Image.PhysicalDimension.Width) / PBCurve.Width - ((base.Width - PBCurve.Width) / 4))) + " , " + Math.Round((double) ((Control.MousePosition.Y - base.Location.Y) - PBCurve.Location.Y - 20));
                LblMouse.Text = text;
            }
            catch (Exception exception)
            {
                GetLog(exception.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exception.Message, ".__________.dEBUG NOTE 18 .__________.");
            }
        }

        private void PBCurve_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the same mapping as PBCurve_MouseMove, so the coordinates shown in LblMouse
                // are exactly the ones hit-tested here.
                double mouseX = Math.Round((double) ((((Control.MousePosition.X - base.Location.X) - PBCurve.Location.X) * PBCurve.Image.PhysicalDimension.Width) / PBCurve.Width - ((base.Width - PBCurve.Width) / 4)));
                double mouseY = Math.Round((double) ((Control.MousePosition.Y - base.Location.Y) - PBCurve.Location.Y - 20));
                // Draws straight into the bitmap behind the picture box, so the feedback marks
                // stay in the image until something else redraws it.
                Graphics graphics = Graphics.FromImage(PBCurve.Image);
                // For each nozzle, three regions are tested in order: start, then stop, then the
                // enable toggle to the right of stop. The first match wins. Only the start region
                // requires the nozzle to be enabled. All bounds are strict, so a click exactly on
                // an edge matches nothing.
                for (int i = 0; i < NozzelsQty; i++)
                {
                    if (Nozzels[i].Enabled && ((((mouseX > Nozzels[i].BtnStartX) && (mouseX < (Nozzels[i].BtnStartX + Nozzels[i].BtnStartWidth))) && (mouseY > Nozzels[i].BtnStartY)) && (mouseY < (Nozzels[i].BtnStartY + Nozzels[i].BtnStartHight))))
                    {
                        // Whites out the start button as click feedback and raises
                        // BtnStartClicked. This handler never clears the flag.
                        graphics.FillRectangle(Brushes.White, Nozzels[i].BtnStartX, Nozzels[i].BtnStartY, Nozzels[i].BtnStartWidth, Nozzels[i].BtnStartHight);
                        Nozzels[i].BtnStartClicked = true;
                        // With linked tests, a start on one nozzle copies each nozzle's Enabled
                        // value into its start flag. Every enabled nozzle is marked started, and a
                        // disabled one has its flag cleared.
                        if (IsLinkedTests)
                        {
                            for (int j = 0; j < NozzelsQty; j++)
                            {
                                Nozzels[j].BtnStartClicked = Nozzels[j].Enabled;
                            }
                        }
                    }
                    else if (((mouseX > Nozzels[i].BtnStopX) && (mouseX < (Nozzels[i].BtnStopX + Nozzels[i].BtnStopWidth))) && ((mouseY > Nozzels[i].BtnStopY) && (mouseY < (Nozzels[i].BtnStopY + Nozzels[i].BtnStopHight))))
                    {
                        graphics.FillRectangle(Brushes.White, Nozzels[i].BtnStopX, Nozzels[i].BtnStopY, Nozzels[i].BtnStopWidth, Nozzels[i].BtnStopHight);
                        Nozzels[i].BtnStopClicked = true;
                        if (IsLinkedTests)
                        {
                            for (int k = 0; k < NozzelsQty; k++)
                            {
                                // The same linking rule as for start: each stop flag takes the
                                // nozzle's Enabled value.
                                Nozzels[k].BtnStopClicked = Nozzels[k].Enabled;
                            }
                        }
                    }
                    else if (((mouseX > (Nozzels[i].BtnStopX + Nozzels[i].BtnStopWidth + 5)) && (mouseX < ((Nozzels[i].BtnStopX + Nozzels[i].BtnStopWidth) + 40))) && ((mouseY > Nozzels[i].BtnStopY) && (mouseY < (Nozzels[i].BtnStopY + Nozzels[i].BtnStopHight))))
                    {
                        // A 20-pixel pen around a 19 by 19 circle, placed 13 past the stop
                        // button's right edge and 5 below its top, paints a solid dark green dot.
                        // It is drawn whichever state the toggle ends in.
                        using (Pen pen = new Pen(Color.DarkGreen, 20f)) graphics.DrawArc(pen, ((Nozzels[i].BtnStopX + Nozzels[i].BtnStopWidth) + 13), (Nozzels[i].BtnStopY + 5), 0x13, 0x13, 0, 360);
                        Nozzels[i].Enabled = !Nozzels[i].Enabled;
                    }
                    // Repaints the box after each nozzle's tests so the marks drawn into the image
                    // become visible. This runs once per nozzle, even when nothing was hit.
                    PBCurve.Refresh();
                }
                graphics.Dispose();
                // ShowAll is raised after every click that reaches this point, whether or not any
                // region was hit.
                ShowAll = true;
            }
            catch (Exception exception)
            {
                GetLog(exception.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exception.Message, ".__________.dEBUG NOTE 17 .__________.");
            }
        }

        private void BtnVac_Click(object sender, EventArgs e)
        {
            BtnTestChange(BtnVac);
            // BtnTestChange runs first, so the RTS line on RS232 follows the vacuum button's state
            // after the change: asserted only while it shows ActiveTestColor. The low and high
            // buttons leave RTS alone.
            RS232.RtsEnable = BtnVac.BackColor == ActiveTestColor;
        }

        private void BtnLow_Click(object sender, EventArgs e)
        {
            BtnTestChange(BtnLow);
        }

        private void BtnHigh_Click(object sender, EventArgs e)
        {
            BtnTestChange(BtnHigh);
        }

        private void frmMain_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Releasing Ctrl removes every dot from the button
                // text, not just the trailing one.
                if (e.KeyCode == Keys.ControlKey)
                {
                    CTRL = false;
                    BtnOSK.Text = BtnOSK.Text.Replace(".", "");
                }
            }
            catch (Exception exception)
            {
                GetLog(exception.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exception.Message, ".__________.dEBUG NOTE 43 .__________.");
            }
        }

        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // e.Control is true for any key pressed while Ctrl is down. KeyUp, by contrast,
                // reacts only to the Ctrl key itself.
                if (e.Control)
                {
                    CTRL = true;
                    // Appends a dot, then collapses a double dot, so auto-repeat while Ctrl is
                    // held keeps a single trailing dot. Example: "OSK" becomes "OSK.", and a
                    // repeat gives "OSK.." which becomes "OSK." again.
                    BtnOSK.Text = (BtnOSK.Text + ".").Replace("..", ".");
                }
            }
            catch (Exception exception)
            {
                GetLog(exception.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exception.Message, ".__________.dEBUG NOTE 44 .__________.");
            }
        }

        private void txtBarcode_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Without Ctrl held, the click only resets the background to white.
                if (CTRL)
                {
                    txtBarcode.BackColor = Color.Lime;
                    // Lets the lime background paint before the serial write and the sleep block
                    // the UI thread.
                    Application.DoEvents();
                    // Left-pads with 20 spaces and keeps the last 20 characters, giving a
                    // right-aligned 20-character field. Example: "AB12" is sent as 16 spaces then
                    // "AB12". Text longer than 20 keeps only its last 20 characters. A carriage
                    // return ends the line.
                    string padded = "                    " + txtBarcode.Text;
                    if (RS232Marker.IsOpen)
                    {
                        RS232Marker.Write(padded.Substring(padded.Length - 20, 20) + "\r");
                    }
                    Thread.Sleep(50);
                }
                txtBarcode.BackColor = Color.White;
            }
            catch (Exception exception)
            {
                GetLog(exception.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exception.Message, ".__________.dEBUG NOTE 45 .__________.");
            }
        }

        private void labelH_Click(object sender, EventArgs e)
        {
            BtnRalriTor.Visible = !BtnRalriTor.Visible;
        }

        private void txtSuccess_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Ctrl with text starting "-" sends a fixed six-byte frame ten times over. Ctrl
                // with text of at most two characters sends that text, read as hex, as one
                // character. Any other text does nothing.
                if (CTRL && txtSuccess.Text.StartsWith("-"))
                {
                    // The frame is Header_char, three fixed bytes, 1, then Return_char. Ten copies
                    // fill 60 of the 255 buffer bytes.
                    byte[] bytes = new byte[0xff];
                    int count = 0;
                    for (int i = 0; i < 10; i++)
                    {
                        bytes[count] = Header_char;
                        count++;
                        bytes[count] = 0;
                        count++;
                        bytes[count] = 0;
                        count++;
                        bytes[count] = 0x24;
                        count++;
                        bytes[count] = 1;
                        count++;
                        bytes[count] = Return_char;
                        count++;
                    }
                    // Bytes go out one at a time with a 2 ms pause after each, so 60 bytes take at
                    // least 120 ms, during which the UI thread is blocked.
                    for (int j = 0; j < count; j++)
                    {
                        if (RS232Marker.IsOpen)
                        {
                            RS232Marker.Write(bytes, j, 1);
                        }
                        Thread.Sleep(2);
                    }
                }
                else if (CTRL && (txtSuccess.Text.Length < 3))
                {
                    // Parses base 16. Example: "1B" gives 27, which is written as the single
                    // character with that code. Text that is not valid hex throws and ends in the
                    // catch.
                    byte code = Convert.ToByte(txtSuccess.Text, 0x10);
                    string character = " ";
                    character = ((char) code).ToString();
                    RS232Marker.Write(character);
                }
            }
            catch (Exception exception)
            {
                GetLog(exception.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exception.Message, ".__________.dEBUG NOTE 46 .__________.");
            }
        }

        public static void BtnReportFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // The batch file lives at a relative path, so it resolves against the current
                // directory rather than the startup folder. It is deleted first because
                // AppendAllText would otherwise add a second line to an old file.
                if (File.Exists("ReportAll.bat"))
                {
                    File.Delete("ReportAll.bat");
                }
                // The batch holds one command: explorer on the "Leak Report" folder under the
                // startup path, quoted so spaces in the path survive.
                string contents = "explorer \"" + Application.StartupPath + @"\Leak Report\" + "\"";
                Thread.Sleep(20);
                // Encoding.Default writes the text in the system's ANSI code page.
                File.AppendAllText("ReportAll.bat", contents, Encoding.Default);
                Process.Start("ReportAll.bat");
            }
            catch (Exception exception)
            {
                GetLog(exception.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exception.Message, ".__________.dEBUG NOTE 47 .__________.");
            }
        }

        public static void Online_Click(object sender, EventArgs e)
        {
            if (RS232.IsOpen)
            {
                // Only queues the message. RS485Timer_Tick writes it on its leak turn. While RS232
                // is closed, nothing is queued at all.
                SendToLeak.Enqueue("6603r002F0101DB\r\n");
            }
        }

        private void BtnShutdown_Click(object sender, EventArgs e)
        {
            // A visible BtnRalriTor marks service mode, and in that mode shutdown is refused and
            // only a status message is set.
            if (BtnRalriTor.Visible)
            {
                LblMsg = "سرویس مد، خاموش نمیشیم!";
            }
            else
            {
                // MainTimer is stopped first so its ticks cannot run while the ports are being
                // closed. RTS is dropped on both ports before each is closed.
                MainTimer.Enabled = false;
                RS232.RtsEnable = false;
                RS232.Close();
                RS232Marker.RtsEnable = false;
                RS232Marker.Close();
                try
                {
                    // A failure to launch the shutdown command is only logged, so the application
                    // still exits on the next line.
                    Process.Start(ShtDwnFilePath, ShutdownParam);
                }
                catch (Exception exception)
                {
                    GetLog(exception.Message);
                }
                // Ends this thread's message loop, which closes the form's message handling.
                Application.ExitThread();
            }
        }

        public static void Offline_Click(object sender, EventArgs e)
        {
            // Passes nulls and so performs exactly the same enqueue as Online_Click.
            Online_Click(null, null);
        }

        /// <summary>
        /// Round-robin over three slots: 1 sends at most one marker message, 2 sends at most one
        /// leak message, and any other value is the DIO slot, which writes nothing and resets to 1.
        /// Each queue therefore gets one turn every third tick. Both queues share the RS232 port.
        /// While that port is closed, the sequence does not advance.
        /// </summary>
        private void RS485Timer_Tick(object sender, EventArgs e)
        {
            if (RS232.IsOpen)
            {
                switch (MarkerLeakDIO_seq)
                {
                    case 1:
                        if (SendToMarker.Count > 0)
                        {
                            try
                            {
                                // The message is dequeued before the write, so a message whose
                                // write throws is lost rather than retried.
                                string markerMessage = SendToMarker.Dequeue();
                                RS232.Write(markerMessage);
                                // Per-message send logging happens only in service mode, which is
                                // shown by the visible BtnRalriTor button.
                                if (BtnRalriTor.Visible)
                                {
                                    File.AppendAllText(OutRelaysPath, "at:" + DateTime.Now.TimeOfDay.ToString() + " sent to Marker: " + markerMessage + "\r\n");
                                }
                            }
                            catch (Exception exception)
                            {
                                GetLog(exception.Message);
                                // The failure line carries neither the message text nor a line
                                // break, so the next log entry continues on the same line.
                                File.AppendAllText(OutRelaysPath, "failed to send: ");
                            }
                        }
                        MarkerLeakDIO_seq++;
                        break;

                    case 2:
                        if (SendToLeak.Count > 0)
                        {
                            if (RS232.IsOpen)
                            {
                                try
                                {
                                    string leakMessage = SendToLeak.Dequeue();
                                    RS232.Write(leakMessage);
                                    if (BtnRalriTor.Visible)
                                    {
                                        File.AppendAllText(OutRelaysPath, "at:" + DateTime.Now.TimeOfDay.ToString() + " sent to leak: " + leakMessage + "\r\n");
                                    }
                                }
                                catch (Exception exception2)
                                {
                                    GetLog(exception2.Message);
                                    File.AppendAllText(OutRelaysPath, "failed to send: ");
                                }
                            }
                        }
                        MarkerLeakDIO_seq++;
                        break;

                    default:
                        // The DIO slot only logs in service mode. It sends nothing over the port.
                        if (BtnRalriTor.Visible)
                        {
                            File.AppendAllText(OutRelaysPath, "at:" + DateTime.Now.TimeOfDay.ToString() + " sent to DIO: \r\n");
                        }
                        MarkerLeakDIO_seq = 1;
                        break;
                }
            }
        }

        /// <summary>
        /// Renders bytes as printable text. Bytes from 0x20 to 0x7F appear as characters, and every
        /// other byte appears as a backslash plus two uppercase hex digits. A Header_char byte, met
        /// outside an escape run, starts a run in which it and the next four bytes are all shown as
        /// hex, whatever their value. An empty array gives "".
        /// </summary>
        public static string BinArrayToString(byte[] BinArray)
        {
            int escapeCount = 0;
            string result = "";
            foreach (byte value in BinArray)
            {
                if (escapeCount < 1)
                {
                    if (value == Header_char)
                    {
                        // The count of 5 is decremented once per byte, covering the header and
                        // four more. Example: a header followed by "ABCDE" renders the header's
                        // hex, then \41\42\43\44, then E as a plain character.
                        escapeCount = 5;
                    }
                    else
                    {
                        // Outside a run the counter is reset to 0 and then decremented to -1, so
                        // it never falls below -1.
                        escapeCount = 0;
                    }
                }
                if (((value > 0x1f) && (value < 0x80)) && (escapeCount < 1))
                {
                    result = result + ((char) value).ToString();
                }
                else
                {
                    // Prefixing "0" and keeping the last two digits zero-pads single-digit values.
                    // Example: 0x0A gives "0A" and then \0A, while 0xFF gives "0FF" and then \FF.
                    string hex = "0" + value.ToString("X");
                    hex = @"\" + hex.Substring(hex.Length - 2, 2);
                    result = result + hex;
                }
                escapeCount--;
            }
            return result;
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
        }

        private void BtnStopMarker_Click(object sender, EventArgs e)
        {
            // Drops the marks that wait and takes the marker as free. Nothing is sent to it.
            MarkerQueue.Clear();
            MarkerIsBusy = false;
            // Clears the queue text and count shown on the form to match the emptied MarkerQueue.
            sbQueue.Text = "";
            RTBMarkerQueue.Text = "";
            sbMarkerQueueCount.Text = "0";
        }

        private void BtnTodayReport_Click(object sender, EventArgs e)
        {
            try
            {
                // Rebuilds RLReport.bat in the startup folder with a single Explorer command on
                // ReportFileName, then runs it so the shell opens that path.
                string path = Application.StartupPath + "\\RLReport.bat";
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                FileStream stream = new FileStream(path, FileMode.Create);
                string target = "\"" + ReportFileName + "\"\r\n";
                // The same string is encoded twice: once for the bytes and once for their length,
                // so the two always agree.
                stream.Write(Encoding.Default.GetBytes("Explorer " + target), 0, Encoding.Default.GetBytes("Explorer " + target).Length);
                // The file is flushed and closed before Process.Start, so the batch is complete on
                // disk when it is launched.
                stream.Flush();
                stream.Close();
                Process.Start(path);
            }
            catch (Exception exception)
            {
                GetLog(exception.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exception.Message, ".__________.dEBUG NOTE 35 .__________.");
            }
        }

        /// <summary>
        /// Builds a frame and writes it to RS232Marker if that port is open. The frame is 6, a
        /// command byte, an address high byte, an address low byte, then the data's low byte. The
        /// command byte is 8 for read or 0 for write, combined with the memory type's bits. A
        /// Memory value matching no case sends only the leading 6.
        /// </summary>
        public static void SendEX(int Address, int Data, bool IsRead, string Memory)
        {
            try
            {
                byte command;
                byte[] bytes = new byte[0xff];
                int count = 5;
                count = 0;
                bytes[count] = 6;
                count++;
                if (IsRead)
                {
                    command = 8;
                }
                else
                {
                    command = 0;
                }
                switch (Memory)
                {
                    case "RAM":
                        // RAM sends 0 as the high byte, so only the low 8 bits of Address reach
                        // the device. Example: a write to 0x1234 with data 0x56 gives 06 00 00 34
                        // 56.
                        bytes[count] = command;
                        count++;
                        bytes[count] = 0;
                        count++;
                        bytes[count] = (byte) (Address & 0xff);
                        count++;
                        bytes[count] = (byte) (Data & 0xff);
                        count++;
                        break;

                    case "CLOCK":
                        // CLOCK sets 0xA0 in the command byte. Example: a read gives 0xA8. As with
                        // RAM, only the address's low byte is sent.
                        bytes[count] = (byte) (command | 160);
                        count++;
                        bytes[count] = 0;
                        count++;
                        bytes[count] = (byte) (((byte) Address) & 0xff);
                        count++;
                        bytes[count] = (byte) (Data & 0xff);
                        count++;
                        break;

                    case "FLACK":
                        // FLACK ORs in 0xA1 and sends Address divided by 256, cast to byte, as the
                        // high byte. The cast keeps only the low 8 bits of that quotient.
                        bytes[count] = (byte) (command | 0xa1);
                        count++;
                        bytes[count] = (byte) (Address / 0x100);
                        count++;
                        bytes[count] = (byte) (Address & 0xff);
                        count++;
                        bytes[count] = (byte) (Data & 0xff);
                        count++;
                        break;

                    case "FLASH":
                    {
                        // Bit 16 of Address selects the bank and lands in the command's lowest
                        // bit. Example: a read at 0x1ABCD gives 8 | 0xA2 | 1 = 0xAB, then 0xAB and
                        // 0xCD as the address bytes.
                        byte bank = (byte) (Address / 0x10000);
                        bank = (byte) (bank & 1);
                        bytes[count] = (byte) ((command | 0xa2) | bank);
                        count++;
                        bytes[count] = (byte) (Address / 0x100);
                        count++;
                        bytes[count] = (byte) (Address & 0xff);
                        count++;
                        bytes[count] = (byte) (Data & 0xff);
                        count++;
                        break;
                    }
                }
                if (RS232Marker.IsOpen)
                {
                    RS232Marker.Write(bytes, 0, count);
                }
            }
            catch (Exception exception)
            {
                // Logs straight to Log.txt in the startup folder rather than through GetLog, then
                // shows the full exception text.
                File.AppendAllText(Application.StartupPath + "\\Log.txt", "SendEX failed \r\n" + exception.Message + "\r\n", Encoding.Default);
                MessageBox.Show("SendEX failed \r\n\r\n" + (exception?.ToString()), "لطفا این عکس را بفرستید", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void BtnStart1_Click(object sender, EventArgs e)
        {
            // Simulates a digital input bit for nozzle start: 1, 2, 4 and 8 are used for nozzles 1
            // to 4. With no tester data coming in, the command keys are processed twice by hand.
            VDigitalInput1 = 1;
            if (sbMessages.Text.Contains("No data received"))
            {
                ProcessCmdKeys();
                ProcessCmdKeys();
            }
        }

        private void BtnStart2_Click(object sender, EventArgs e)
        {
            VDigitalInput1 = 2;
            if (sbMessages.Text.Contains("No data received"))
            {
                ProcessCmdKeys();
                ProcessCmdKeys();
            }
        }

        private void BtnStart3_Click(object sender, EventArgs e)
        {
            VDigitalInput1 = 4;
            if (sbMessages.Text.Contains("No data received"))
            {
                ProcessCmdKeys();
                ProcessCmdKeys();
            }
        }

        private void BtnStart4_Click(object sender, EventArgs e)
        {
            VDigitalInput1 = 8;
            if (sbMessages.Text.Contains("No data received"))
            {
                ProcessCmdKeys();
                ProcessCmdKeys();
            }
        }

        private void cmbPressureUnit_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PressureUnit_Changed();
        }

        /// <summary>
        /// Both events run the same routine. After the first run PressureUnit already equals the
        /// box text, so a second run gets a factor of 1 and only saves again.
        /// </summary>
        private void cmbPressureUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            PressureUnit_Changed();
        }

        /// <summary>
        /// Converts from the stored unit PressureUnit to the unit now in the box. The factor is how
        /// many new units equal one old unit. Example: mBar to Pascal gives 100, so a LowLimit of
        /// 2.5 becomes 250. A name missing from either table leaves the factor at 1. The mmHg and
        /// Torr rows and columns carry the same factors.
        /// </summary>
        private void PressureUnit_Changed()
        {
            string pressureUnit = PressureUnit;
            string text = cmbPressureUnit.Text;
            decimal factor = 1M;
            switch (pressureUnit)
            {
                case "mmH2O":
                    switch (text)
                    {
                        case "mmH2O":
                            factor = 1M;
                            break;

                        case "inH2O":
                            factor = 0.039370M;
                            break;

                        case "mBar":
                            factor = 0.098067M;
                            break;

                        case "Pascal":
                            factor = 9.80665M;
                            break;

                        case "PSI":
                            factor = 0.001422M;
                            break;

                        case "mmHg":
                            factor = 0.073556M;
                            break;

                        case "Atmospher":
                            factor = 0.000097M;
                            break;

                        case "Kg/cm2":
                            factor = 0.0001M;
                            break;

                        case "inHg":
                            factor = 0.002896M;
                            break;

                        case "Torr":
                            factor = 0.073556M;
                            break;
                    }
                    break;

                case "inH2O":
                    switch (text)
                    {
                        case "mmH2O":
                            factor = 25.4M;
                            break;

                        case "inH2O":
                            factor = 1M;
                            break;

                        case "mBar":
                            factor = 2.490889M;
                            break;

                        case "Pascal":
                            factor = 249.08891M;
                            break;

                        case "PSI":
                            factor = 0.036127M;
                            break;

                        case "mmHg":
                            factor = 1.868326M;
                            break;

                        case "Atmospher":
                            factor = 0.002458M;
                            break;

                        case "Kg/cm2":
                            factor = 0.00254M;
                            break;

                        case "inHg":
                            factor = 0.073556M;
                            break;

                        case "Torr":
                            factor = 1.868326M;
                            break;
                    }
                    break;

                case "mBar":
                    switch (text)
                    {
                        case "mmH2O":
                            factor = 10.197162M;
                            break;

                        case "inH2O":
                            factor = 0.401463M;
                            break;

                        case "mBar":
                            factor = 1M;
                            break;

                        case "Pascal":
                            factor = 100M;
                            break;

                        case "PSI":
                            factor = 0.014504M;
                            break;

                        case "mmHg":
                            factor = 0.750064M;
                            break;

                        case "Atmospher":
                            factor = 0.000987M;
                            break;

                        case "Kg/cm2":
                            factor = 0.00102M;
                            break;

                        case "inHg":
                            factor = 0.02953M;
                            break;

                        case "Torr":
                            factor = 0.750064M;
                            break;
                    }
                    break;

                case "Pascal":
                    switch (text)
                    {
                        case "mmH2O":
                            factor = 0.101972M;
                            break;

                        case "inH2O":
                            factor = 0.004015M;
                            break;

                        case "mBar":
                            factor = 0.01M;
                            break;

                        case "Pascal":
                            factor = 1M;
                            break;

                        case "PSI":
                            factor = 0.000145M;
                            break;

                        case "mmHg":
                            factor = 0.007501M;
                            break;

                        case "Atmospher":
                            factor = 0.00001M;
                            break;

                        case "Kg/cm2":
                            factor = 0.00001M;
                            break;

                        case "inHg":
                            factor = 0.000295M;
                            break;

                        case "Torr":
                            factor = 0.007501M;
                            break;
                    }
                    break;

                case "PSI":
                    switch (text)
                    {
                        case "mmH2O":
                            factor = 703.06958M;
                            break;

                        case "inH2O":
                            factor = 27.679905M;
                            break;

                        case "mBar":
                            factor = 68.947573M;
                            break;

                        case "Pascal":
                            factor = 6894.757293M;
                            break;

                        case "PSI":
                            factor = 1M;
                            break;

                        case "mmHg":
                            factor = 51.715075M;
                            break;

                        case "Atmospher":
                            factor = 0.068046M;
                            break;

                        case "Kg/cm2":
                            factor = 0.070307M;
                            break;

                        case "inHg":
                            factor = 2.036021M;
                            break;

                        case "Torr":
                            factor = 51.715075M;
                            break;
                    }
                    break;

                case "mmHg":
                    switch (text)
                    {
                        case "mmH2O":
                            factor = 13.59506M;
                            break;

                        case "inH2O":
                            factor = 0.535239M;
                            break;

                        case "mBar":
                            factor = 1.33322M;
                            break;

                        case "Pascal":
                            factor = 133.322M;
                            break;

                        case "PSI":
                            factor = 0.019337M;
                            break;

                        case "mmHg":
                            factor = 1M;
                            break;

                        case "Atmospher":
                            factor = 0.001316M;
                            break;

                        case "Kg/cm2":
                            factor = 0.001360M;
                            break;

                        case "inHg":
                            factor = 0.039370M;
                            break;

                        case "Torr":
                            factor = 1M;
                            break;
                    }
                    break;

                case "Atmospher":
                    switch (text)
                    {
                        case "mmH2O":
                            factor = 10332.274528M;
                            break;

                        case "inH2O":
                            factor = 406.782462M;
                            break;

                        case "mBar":
                            factor = 1013.25M;
                            break;

                        case "Pascal":
                            factor = 101325M;
                            break;

                        case "PSI":
                            factor = 14.695949M;
                            break;

                        case "mmHg":
                            factor = 760.0021M;
                            break;

                        case "Atmospher":
                            factor = 1M;
                            break;

                        case "Kg/cm2":
                            factor = 1.033227M;
                            break;

                        case "inHg":
                            factor = 29.921261M;
                            break;

                        case "Torr":
                            factor = 760.0021M;
                            break;
                    }
                    break;

                case "Kg/cm2":
                    switch (text)
                    {
                        case "mmH2O":
                            factor = 10000M;
                            break;

                        case "inH2O":
                            factor = 393.700787M;
                            break;

                        case "mBar":
                            factor = 980.665M;
                            break;

                        case "Pascal":
                            factor = 98066.5M;
                            break;

                        case "PSI":
                            factor = 14.223343M;
                            break;

                        case "mmHg":
                            factor = 735.561273M;
                            break;

                        case "Atmospher":
                            factor = 0.967841M;
                            break;

                        case "Kg/cm2":
                            factor = 1M;
                            break;

                        case "inHg":
                            factor = 28.959027M;
                            break;

                        case "Torr":
                            factor = 735.561273M;
                            break;
                    }
                    break;

                case "inHg":
                    switch (text)
                    {
                        case "mmH2O":
                            factor = 345.315475M;
                            break;

                        case "inH2O":
                            factor = 13.595097M;
                            break;

                        case "mBar":
                            factor = 33.86388M;
                            break;

                        case "Pascal":
                            factor = 3386.388M;
                            break;

                        case "PSI":
                            factor = 0.491154M;
                            break;

                        case "mmHg":
                            factor = 25.400069M;
                            break;

                        case "Atmospher":
                            factor = 0.033421M;
                            break;

                        case "Kg/cm2":
                            factor = 0.034532M;
                            break;

                        case "inHg":
                            factor = 1M;
                            break;

                        case "Torr":
                            factor = 25.400069M;
                            break;
                    }
                    break;

                case "Torr":
                    switch (text)
                    {
                        case "mmH2O":
                            factor = 13.59506M;
                            break;

                        case "inH2O":
                            factor = 0.535239M;
                            break;

                        case "mBar":
                            factor = 1.33322M;
                            break;

                        case "Pascal":
                            factor = 133.322M;
                            break;

                        case "PSI":
                            factor = 0.019337M;
                            break;

                        case "mmHg":
                            factor = 1M;
                            break;

                        case "Atmospher":
                            factor = 0.001316M;
                            break;

                        case "Kg/cm2":
                            factor = 0.00136M;
                            break;

                        case "inHg":
                            factor = 0.03937M;
                            break;

                        case "Torr":
                            factor = 1M;
                            break;
                    }
                    break;
            }
            try
            {
                // Every limit and every per-nozzle Y value, coefficient and offset is multiplied
                // by the same factor. Rescaling is cumulative, so values drift only by the
                // rounding in the factors as units change back and forth.
                VacuumeLimit *= factor;
                LowLimit *= factor;
                HighBottomLimit *= factor;
                HighTopLimit *= factor;
                for (int i = 0; i < NozzelsQty; i++)
                {
                    Nozzels[i].VacY1 *= factor;
                    Nozzels[i].VacY2 *= factor;
                    Nozzels[i].LowY1 *= factor;
                    Nozzels[i].LowY2 *= factor;
                    Nozzels[i].HighY1 *= factor;
                    Nozzels[i].HighY2 *= factor;
                    Nozzels[i].DPY1 *= factor;
                    Nozzels[i].DPY2 *= factor;
                    Nozzels[i].VacLeakCof *= factor;
                    Nozzels[i].LowLeakCof *= factor;
                    Nozzels[i].HighLeakCof *= factor;
                    Nozzels[i].VacLeakOff *= factor;
                    Nozzels[i].LowLeakOff *= factor;
                    Nozzels[i].HighLeakOff *= factor;
                }
                // CurveCoff becomes 1000 for mBar and 10000 for every other listed unit. Text
                // matching no case leaves it as it was.
                switch (cmbPressureUnit.Text)
                {
                    case "mmH2O":
                        CurveCoff = 10000M;
                        break;

                    case "inH2O":
                        CurveCoff = 10000M;
                        break;

                    case "mBar":
                        CurveCoff = 1000M;
                        break;

                    case "Pascal":
                        CurveCoff = 10000M;
                        break;

                    case "PSI":
                        CurveCoff = 10000M;
                        break;

                    case "mmHg":
                        CurveCoff = 10000M;
                        break;

                    case "Atmospher":
                        CurveCoff = 10000M;
                        break;

                    case "Kg/cm2":
                        CurveCoff = 10000M;
                        break;

                    case "inHg":
                        CurveCoff = 10000M;
                        break;

                    case "Torr":
                        CurveCoff = 10000M;
                        break;
                }
            }
            catch (Exception exception)
            {
                // After this message the unit is still recorded and saved by the lines below.
                MessageBox.Show("\r\n.تغییراتی که داده اید، ذخیره نمیشوند\r\nگویا پارامتری غلط تنظیم شده است\r\n\r\n" + exception.Message, "________________________________________________________:توجه کنید__________");
            }
            // Recording the new unit makes it the source for the next conversion. SaveSetting then
            // persists it together with the rescaled values.
            PressureUnit = cmbPressureUnit.Text;
            SaveSetting();
            // Returns focus to the barcode box with its text selected, so the next entry replaces
            // the text.
            txtBarcode.Focus();
            txtBarcode.SelectAll();
        }

        protected override void Dispose(bool disposing)
        {
            // The standard form pattern: designer components are disposed only on an explicit
            // Dispose, not from a finalizer, and the base class runs in both cases.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

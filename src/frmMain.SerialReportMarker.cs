/*
 * Handles serial traffic, keyboard input, barcode entry, test reports and marking for the main
 * form, and all of these share static state. RS232Incom drains two ports in one pass. It splits
 * the unit's text stream into the Packets array. It decodes 5-byte marker frames into Marker_RAM
 * and reacts to the marker's "+=" reply. ProcessDataPacket checks a single text packet and copies
 * its data into PLC_RAM and the moving sums in A2DCHANNEL. GoReport writes one report line once
 * results are ready and queues marks through MarkItQueue, which fills MarkerQueue. MarkIt builds
 * and sends the command frames for one mark.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ValneVik.Forms;
using System.IO.Ports;
using System.Collections;
using System.Timers;


namespace ValneVik
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Works in two independent try blocks, so a failure while parsing text packets does not
        /// stop handling of the marker reply. The bytes in b1 come from the first block and are
        /// used again in the second. Leftover partial data stays in the static buffers for the next
        /// call.
        /// </summary>
        public static void RS232Incom()
        {
            string BuzData = "";
            // The marker's bytes of this call: read once, then scanned for binary frames and for
            // its text replies.
            byte[] b1 = new byte[0];
            try
            {
                if (RS232.IsOpen)
                {
                    // ReadExisting returns whatever text is already buffered, and it is appended
                    // so that a packet split across calls is joined again.
                    string rcv = RS232.ReadExisting();
                    SerialCharInputs += rcv;
                }
                // Keeps the text buffer bounded while no separator has arrived. If ThisUnitID is
                // absent, the buffer is cleared and the port is closed and reopened. Otherwise
                // everything before the ID is dropped. Example: with 60 characters and the ID at
                // 10, 10 are removed, 50 are left, and the loop ends.
                while (SerialCharInputs.Length > 50 && SerialCharInputs.IndexOf((char)Seperator) < 0)
                {
                    if (SerialCharInputs.IndexOf(ThisUnitID) < 0)
                    {
                        SerialCharInputs = "";
                        RS232.Close();
                        Thread.Sleep(100);
                        RS232.Open();
                    }
                    else
                        SerialCharInputs = SerialCharInputs.Remove(0, SerialCharInputs.IndexOf(ThisUnitID));
                    // If the ID already sat at the front, removing up to it changes nothing.
                    // Dropping two more characters lets the next pass look for a later ID, or
                    // clear the buffer.
                    if (SerialCharInputs.Length > 50)
                        SerialCharInputs = SerialCharInputs.Remove(0, 2);
                }
                // Every complete packet is moved into Packets. The stored text runs up to and
                // including the first '\r', and the buffer is then cut just past the first
                // separator character.
                while (SerialCharInputs.IndexOf((char)Seperator) > -1)
                {
                    // The pointer is raised before the store, so the newest packet sits at
                    // PacketsPointer itself.
                    PacketsPointer++;
                    Packets[PacketsPointer] = SerialCharInputs.Substring(0, SerialCharInputs.IndexOf('\r') + 1);
                    SerialCharInputs = SerialCharInputs.Remove(0, SerialCharInputs.IndexOf((char)Seperator) + 1);
                }

                int i = -1;
                // BytesToRead is taken once, and exactly that many bytes are read into b1. b1 is
                // reused below for the text-reply scan.
                if ((RS232Marker.IsOpen) && (RS232Marker.BytesToRead > 0))
                {
                    b1 = new byte[RS232Marker.BytesToRead];
                    RS232Marker.Read(b1, 0, b1.Length);
                    // The raw incoming bytes are logged only while BtnRalriTor is visible.
                    if (BtnRalriTor.Visible)
                    { File.AppendAllText(OutRelaysPath, "at:" + DateTime.Now.TimeOfDay + " Received<-----: " + BinArrayToString(b1) + "\r\n\r\n"); }

                    // The new bytes are appended after the old content, so a frame split over two
                    // reads is joined here.
                    i = SerialByteInputs.Length;
                    Array.Resize(ref SerialByteInputs, SerialByteInputs.Length + b1.Length);
                    b1.CopyTo(SerialByteInputs, i);
                    // i becomes the first header byte in the whole buffer, or -1 if there is none.
                    i = Array.FindIndex(SerialByteInputs, (bt => bt == Header_char));
                }
                // The loop runs only while more than four bytes follow the 0x06. A partial frame
                // stays in SerialByteInputs until more bytes arrive. Without new marker bytes i
                // stays -1 and nothing is read again.
                while (i > -1 && SerialByteInputs.Length - i > 4)
                {
                    // Only type 0x00 is handled. Any other type is stepped over: the search for
                    // the next 0x06 goes on after it.
                    switch (SerialByteInputs[i + 1])
                    {
                        case 0x00:
                            // Bytes 2 and 3 form a big-endian address. For example, 0x00 then 0x22
                            // gives 0x22, and the value byte at i + 4 is stored there.
                            int ldData = SerialByteInputs[i + 2] * 256 + SerialByteInputs[i + 3];
                            Marker_RAM[ldData] = SerialByteInputs[i + 4];
                            if (BtnRalriTor.Visible)
                            {
                                // CB1 shows three Marker_RAM cells in hex. OnlineTimeout is reset
                                // only in this visible-button mode.
                                CB1.Text = "22 = " + Marker_RAM[0x22].ToString("x") + "\r\n" +
                                           "31 = " + Marker_RAM[0x31].ToString("x") + "\r\n" +
                                           "26 = " + Marker_RAM[0x26].ToString("x");
                                OnlineTimeout = 10;
                            }
                            // Only a write to 0x22 turns CB1 green. A write to 0x26 sets the
                            // pictureBox1 colour and tooltip from bit 8 of that cell.
                            if (ldData == 0x22)
                                CB1.ForeColor = Color.Green;
                            else if (ldData == 0x26)
                                if ((Marker_RAM[0x26] & 8) == 0)
                                {
                                    pictureBox1.BackColor = Color.GreenYellow;
                                    toolTip1.SetToolTip(pictureBox1, "قلم فعال است");
                                }
                                else
                                {
                                    pictureBox1.BackColor = Color.LightSteelBlue;
                                    toolTip1.SetToolTip(pictureBox1, "قلم فعال نیست");
                                }
                            // This test runs after every 0x00 frame, not only after writes to
                            // 0x22. Either bit 0x10 or bit 0x20 clears MarkerIsBusy.
                            if ((Marker_RAM[0x22] & 0x30) != 0)
                                MarkerIsBusy = false;
                            // Removes the 5-byte frame at i by shifting the tail down and
                            // shrinking the array. Example: length 12 and i 3 gives rest length 4,
                            // bytes 8..11 move to 3..6, and the new length is 7. Bytes before i
                            // are kept.
                            byte[] rest = new byte[SerialByteInputs.Length - i - 5];
                            Buffer.BlockCopy(SerialByteInputs, i + 5, rest, 0, rest.Length);
                            Buffer.BlockCopy(rest, 0, SerialByteInputs, i, rest.Length);
                            Array.Resize(ref SerialByteInputs, SerialByteInputs.Length - 5);
                            break;
                        default:
                            i++;
                            break;
                    }
                    // After a handled frame, i already points at the byte that followed it. After
                    // an unknown type, the i++ above makes the search skip the current header.
                    i = Array.FindIndex(SerialByteInputs, i, (bt => bt == Header_char));
                }
            }
            catch (Exception strAl)
            {
                // The error is always logged. sbMessages shows the message only when BlinkFlag is
                // set and is blanked otherwise.
                GetLog("RS232_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e):\r\n" +
                       strAl.Message);
                if (BlinkFlag)
                    sbMessages.Text = strAl.Message;
                else
                    sbMessages.Text = "";
            }

            // This block does nothing unless marker bytes were read above, because b1 starts
            // empty.
            try
            {
                // Trims the display to its last 100 characters before more text is added.
                if (RTBMarkerIncom.Text.Length > 100)
                {
                    RTBMarkerIncom.Text = RTBMarkerIncom.Text.Remove(0, RTBMarkerIncom.Text.Length - 100);
                }
                if ((RS232Marker.IsOpen) && (b1.Length > 0))
                {
                    string MarkMsg = "";
                    // MarkerStartTime is refreshed on every batch of marker bytes, whether or not
                    // it holds a reply.
                    MarkerStartTime = DateTime.Now;
                    string sar = RS232Marker.Encoding.GetString(b1);
                    MarkerSerialCharInputs += sar;
                    // A reply counts only once at least one character follows "+=". That character
                    // becomes BuzData. Example: "ab+=3" gives "3", while "ab+=" waits for more
                    // bytes.
                    if (MarkerSerialCharInputs.Contains("+=") && MarkerSerialCharInputs.Length > (MarkerSerialCharInputs.IndexOf("+=") + 2))
                    {
                        BuzData = MarkerSerialCharInputs.Substring((MarkerSerialCharInputs.IndexOf("+=") + 2), 1);
                        MarkMsg = BuzData;
                        sar = MarkerSerialCharInputs.Insert(MarkerSerialCharInputs.IndexOf("+="), "\r\n");
                        sar = sar.Insert((sar.IndexOf("+=") + 2), "> ");
                        sar = sar.Insert((sar.IndexOf("+=") + 5), " ( " + MarkedNozzelNo + " )\r\n");
                    // GoParkMarker(0) is called for every complete reply, before the serial number
                    // is advanced.
                    GoParkMarker(0);

                        // Adds SerNoCount to a digit field inside txtBarcode. SerNoEnd and
                        // SerNoYekan count from the end of the text to the first and last digit of
                        // the field.
                        if (SerNoCount != 0)
                    {
                        try
                        {
                            // Example: "AB0099X" has length 7. With SerNoEnd 5 and SerNoYekan 2,
                            // the start index is 2 and the end index is 5, so the field is "0099".
                            int SerBegIndx = txtBarcode.Text.Length - SerNoEnd;
                            int SerEndIndx = txtBarcode.Text.Length - SerNoYekan;
                            string SerLeftPart = txtBarcode.Text.Substring(0, SerBegIndx);
                            // The sum is padded with leading zeros so that the original width can
                            // be cut from its right end. Example: 99 + 1 gives "…0000100".
                            string SerMidPart = ("00000000000000000000" +
                                               (decimal.Parse(txtBarcode.Text.Substring(SerBegIndx, SerEndIndx - SerBegIndx + 1)) + SerNoCount).ToString());
                            // Keeps the last end - start + 1 digits, so "0100" here. A sum wider
                            // than the field loses its high digits, so 9999 + 1 gives "0000".
                            SerMidPart = SerMidPart.Substring(SerMidPart.Length - (SerEndIndx - SerBegIndx) - 1,
                                                              SerEndIndx - SerBegIndx + 1);
                            // The text after the field is kept when it exists ("X" in the
                            // example), giving "AB0100X".
                            string SerRightPart = (SerEndIndx + 1) < (txtBarcode.Text.Length) ? txtBarcode.Text.Substring(SerEndIndx + 1) : ("");
                            txtBarcode.Text = SerLeftPart + SerMidPart + SerRightPart;
                            // A successful update clears an earlier serial-settings error from
                            // LblMsg, but leaves other messages alone.
                            if (LblMsg.Contains("تنظیمات شمارنده سریال"))
                                LblMsg = "";
                        }
                        catch (Exception ex99)
                        {
                            // A non-numeric field or out-of-range indexes land here, and the
                            // barcode text stays unchanged.
                            LblMsg = "تنظیمات شمارنده سریال درست نیست\r\n" + ex99.Message;
                        }
                    }

                        // Logs the marked nozzle number and the reply character.
                        RTBMarkerIncom.Text = RTBMarkerIncom.Text + "( " + MarkedNozzelNo + " >> " + BuzData + " )\r\n";
                    }
                    sar = "";
                    // Consumes the reply from the buffer through the character after "+=".
                    // Example: "xx+=2yy" loses its first 5 characters and keeps "yy". MarkerIsBusy
                    // is cleared as well.
                    if (MarkerSerialCharInputs.Contains("+=") &&
                        MarkerSerialCharInputs.Length > (MarkerSerialCharInputs.IndexOf("+=") + 2))
                    {
                        try
                        {
                            MarkerIsBusy = false;
                            sar = MarkerSerialCharInputs.Substring((MarkerSerialCharInputs.IndexOf("+=") + 2), 1);
                            MarkerSerialCharInputs =
                                MarkerSerialCharInputs.Remove(0, MarkerSerialCharInputs.IndexOf("+=") + 3);
                        }
                        catch (Exception ex99)
                        {
                            sar = ex99.Message;
                        }
                    }
                    // BuzData stays empty unless a reply was found in this call. Only "1" to "4"
                    // act, and each sets the stop flag of nozzle BuzData - 1.
                    switch (BuzData)
                    {
                        case "1":case "2":case "3":case "4":
                            Nozzels[Convert.ToInt16(int.Parse(BuzData)) - 1].BtnStopClicked = true;
                            break;
                    }
                }
            }
            catch (Exception strAl)
            {
                GetLog("RS232_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e):\r\n" +
                       strAl.Message);
                if (BlinkFlag)
                    sbMessages.Text = strAl.Message;
                else
                    sbMessages.Text = "";
            }
        }

        /// <summary>
        /// Decodes a hex text packet that starts at ThisUnitID. It returns true whenever no
        /// exception occurs, even when the checksum does not match, and returns false after logging
        /// any parse failure.
        /// </summary>
        public static bool ProcessDataPacket(string ReciveStr)
        {
            string CheckSumData = "";
            string receiveUnitF = "";
            string receiveAddress = "";
            string receivehLen = "";
            string receiveData = "";
            try
            {
                // Everything before the unit ID is dropped. If the ID is missing, IndexOf gives -1
                // and Remove throws, which goes to the catch.
                ReciveStr = ReciveStr.Remove(0, ReciveStr.IndexOf(ThisUnitID));
                // Layout from the ID: two characters of ID, two of transmitter ID, one function
                // character, four hex address digits, two hex length digits (N bytes), 2N data
                // characters, then two checksum characters.
                TransmitterID = ReciveStr.Substring(2, 2);
                receiveUnitF = ReciveStr.Substring(4, 1);
                receiveAddress = ReciveStr.Substring(5, 4);
                receivehLen = ReciveStr.Substring(9, 2);
                // Example: length "02" takes 4 data characters from index 11, and the checksum is
                // then read at index 15.
                receiveData = ReciveStr.Substring(11, Int32.Parse(receivehLen, System.Globalization.NumberStyles.HexNumber) * 2);
                CheckSumData = ReciveStr.Substring(Int32.Parse(receivehLen, System.Globalization.NumberStyles.HexNumber) * 2 + 11, 2);
                // The checksum covers every field before it, including the local ID.
                if (CheckSumData == CheckSum(ThisUnitID + TransmitterID + receiveUnitF + receiveAddress + receivehLen + receiveData))
                {
                    // Reached only with a valid checksum, whatever the function character is.
                    OnlineTimeout = 10;
                    // Both sides get bit 128 set before comparing, so the test matches 'r' and
                    // also 'r' with its high bit already set. 'R' does not match.
                    if ((((char.Parse(receiveUnitF)) | 128).ToString("X")) == ((('r') | 128).ToString("X")))
                    {
                        // The first four data characters are kept as text in Status_Keys.
                        Status_Keys = receiveData.Substring(0, 4);
                        // Copies N bytes from the hex data to PLC_RAM, starting at the packet
                        // address. Example: address "0060" and data "0A0B" set PLC_RAM[96] = 0x0A
                        // and PLC_RAM[97] = 0x0B.
                        for (int i = 0; i < Int32.Parse(receivehLen, System.Globalization.NumberStyles.HexNumber); i++)
                            PLC_RAM[Int32.Parse(receiveAddress, System.Globalization.NumberStyles.HexNumber) + i] = byte.Parse(receiveData.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);

                        // Keeps a moving sum over the values held in the PLC9899 queue. The oldest
                        // value is removed, the newest (high byte * 256 + low byte) is added and
                        // then queued. Example: queue 10,20,30 with sum 60 and new value 40 gives
                        // sum 90 and queue 20,30,40. An empty queue makes Dequeue throw.
                        A2DCHANNEL[CH98] = A2DCHANNEL[CH98] - PLC9899.Dequeue() + PLC_RAM[98] * 256 + PLC_RAM[99];
                        PLC9899.Enqueue(PLC_RAM[98] * 256 + PLC_RAM[99]);
                        // The same sum is also copied into fixed slot 98, and the next three pairs
                        // repeat this pattern for slots 100, 102 and 104.
                        A2DCHANNEL[98] = A2DCHANNEL[CH98];
                        A2DCHANNEL[CH100] = A2DCHANNEL[CH100] - PLC100101.Dequeue() + PLC_RAM[100] * 256 + PLC_RAM[101];
                        PLC100101.Enqueue(PLC_RAM[100] * 256 + PLC_RAM[101]);
                        A2DCHANNEL[100] = A2DCHANNEL[CH100];
                        A2DCHANNEL[CH102] = A2DCHANNEL[CH102] - PLC102103.Dequeue() + PLC_RAM[102] * 256 + PLC_RAM[103];
                        PLC102103.Enqueue(PLC_RAM[102] * 256 + PLC_RAM[103]);
                        A2DCHANNEL[102] = A2DCHANNEL[CH102];
                        A2DCHANNEL[CH104] = A2DCHANNEL[CH104] - PLC104105.Dequeue() + PLC_RAM[104] * 256 + PLC_RAM[105];
                        PLC104105.Enqueue(PLC_RAM[104] * 256 + PLC_RAM[105]);
                        A2DCHANNEL[104] = A2DCHANNEL[CH104];
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                GetLog("ProcessDataPacket(string ReciveStr):\r\n"+ ReciveStr + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Shortcut keys work only while the barcode box lacks focus, so scanner input typed into
        /// that box is never treated as a command.
        /// </summary>
        private void frmMain_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (!txtBarcode.Focused)
                {
                    // The key is upper-cased, so 'h' and 'H' both match 72.
                    char[] chrKey = e.KeyChar.ToString().ToUpper().ToCharArray();
                    switch ((int)chrKey[0])
                    {
                        case 72: //H
                            // After each action, focus moves to linkPic and away from the clicked
                            // button. Q, A, Z and R only move the focus.
                            BtnRalriTor.PerformClick();
                            linkPic.Select();
                            break;
                        case 80: //P
                            btnSupervisor.PerformClick();
                            linkPic.Select();
                            break;
                        case 81: //Q
                            linkPic.Select();
                            break;
                        case 65: //A
                            linkPic.Select();
                            break;
                        case 90: //Z
                            linkPic.Select();
                            break;
                        case 0x55: // U
                            BtnVac.PerformClick();
                            linkPic.Select();
                            break;
                        case 0x4A: // J
                            BtnLow.PerformClick();
                            linkPic.Select();
                            break;
                        case 0x4E: // N
                            BtnHigh.PerformClick();
                            linkPic.Select();
                            break;
                        case 32: // Space
                            // Space toggles linked-test mode, and ShowLink redraws its state.
                            IsLinkedTests = !IsLinkedTests;
                            ShowLink();
                            linkPic.Select();
                            break;
                        case 77: //M
                            BtnMark.PerformClick();
                            linkPic.Select();
                            break;
                        case 82: //R
                            linkPic.Select();
                            break;
                        case 27: //esc
                            // Esc stops the marker only when its stop button is enabled. Otherwise
                            // it clears LeftisshowLeak.
                            if (BtnStopMarker.Enabled)
                                BtnStopMarker.PerformClick();
                            else
                                LeftisshowLeak = false;
                            break;
                    }
                }
            }
            catch (Exception ex22)
            {
                GetLog(ex22.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + ex22.Message, ".__________.dEBUG NOTE 38 .__________.");
            }
        }

        /// <summary>
        /// On Return, the scanned text decides which nozzles take the barcode and which of them
        /// start.
        /// </summary>
        private void txtBarcode_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // The key is compared as a single byte against Return_char.
                if ((byte)e.KeyChar == Return_char)
                {
                    bool[] EnbSrt = new bool[Nozzels.Length];
                    bool BarcodeDone = false;
                    for (int sn = 0; sn < Nozzels.Length; sn++)
                    {
                        // A nozzle matches when the text contains its BarcodeID, or when its
                        // BarcodeID contains the fixed word shown here. Nozzles of that second
                        // kind accept any scan.
                        EnbSrt[sn] = (txtBarcode.Text.Contains(Nozzels[sn].BarcodeID)) ||
                                     (Nozzels[sn].BarcodeID.Contains("بارکد"));
                        if (EnbSrt[sn])
                            Nozzels[sn].Barcode = txtBarcode.Text;
                        // Starting is allowed if at least one matching nozzle has BarcodeTestStart
                        // set.
                        BarcodeDone |= EnbSrt[sn] && Nozzels[sn].BarcodeTestStart;
                    }
                    for (int sn = 0; sn < Nozzels.Length; sn++)
                    {
                        // The flag is assigned, not OR-ed, so a nozzle that does not qualify has
                        // any pending start cleared. In linked mode, every enabled nozzle starts
                        // together.
                        Nozzels[sn].BtnStartClicked = Nozzels[sn].Enabled && BarcodeDone && (IsLinkedTests || (Nozzels[sn].BarcodeTestStart && EnbSrt[sn]));
                        // If a matching nozzle marks, the scan is remembered. If a matching nozzle
                        // does not mark, the remembered text is put back. Nozzles are visited in
                        // index order, so a later one decides what the box finally shows.
                        if ((EnbSrt[sn]) && Nozzels[sn].MarkEnable)
                            oldBarcode = txtBarcode.Text;
                        if ((EnbSrt[sn]) && !Nozzels[sn].MarkEnable)
                            txtBarcode.Text = oldBarcode;
                    }
                    // Settings are saved and the text is selected, so the next scan replaces it.
                    SaveSetting();
                    txtBarcode.SelectAll();
                    txtBarcode.Focus();
                }
            }
            catch (Exception ex22)
            {
                GetLog(ex22.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + ex22.Message, ".__________.dEBUG NOTE 30 .__________.");
            }
        }
        private void txtSuccess_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((byte)e.KeyChar == Return_char)
            {
                SaveSetting();
            }
        }
        private void txtFail_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((byte)e.KeyChar == Return_char)
            {
                SaveSetting();
            }
        }
        private void txtPartNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((byte)e.KeyChar == Return_char)
            {
                SaveSetting();
            }
        }
        private void txtBarcode_Enter(object sender, EventArgs e)
        {
        }
        private void txtSuccess_Enter(object sender, EventArgs e)
        {
        }
        private void txtFail_Enter(object sender, EventArgs e)
        {
        }
        private void txtPartNo_Enter(object sender, EventArgs e)
        {
        }
        private void label13_Click(object sender, EventArgs e)
        {
            btnSupervisor.PerformClick();
        }
        private void PBHeader_Click(object sender, EventArgs e)
        {
        }

        public static void BtnTestChange(Button Bttn)
        {
            try
            {
                // Any colour other than InactiveTestColor counts as active and switches back to
                // inactive.
                if (Bttn.BackColor == InactiveTestColor)
                {
                    Bttn.BackColor = ActiveTestColor;
                    Bttn.ForeColor = ForeActiveColor;
                }
                else
                {
                    Bttn.BackColor = InactiveTestColor;
                    Bttn.ForeColor = Color.Gray;
                }
            }
            catch (Exception ex22)
            {
                GetLog(ex22.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + ex22.Message, ".__________.dEBUG NOTE 39 .__________.");
            }

        }

        private void BtnMark_Click(object sender, EventArgs e)
        {
            try
            {
                // numericUpDown1 is 1-based while nozzle indexes are 0-based. Passing true takes
                // the mark text from txtBarcode.
                MarkItQueue((int)(numericUpDown1.Value - 1), true);
            }
            catch (Exception ex22)
            {
                GetLog(ex22.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + ex22.Message, ".__________.dEBUG NOTE 40 .__________.");
            }
        }

        /// <summary>
        /// Returns the summed absolute step times for nozzle n. If an entry is malformed, or
        /// OperationStatus is empty, it shows the error and returns the partial total reached so
        /// far.
        /// </summary>
        public static int TotalTime(int n)
        {
            int Total = 0;
            try
            {
                for (int i = 0; i < Nozzels[n].ProcessList.Length; i++)
                {
                    string tmpTimeList = Nozzels[n].ProcessList[i];
                    // Steps are chosen by matching their first letter with the current
                    // OperationStatus. The rest of the entry is tab-separated: the second field is
                    // the time and the third is the unit passed to StepTime.
                    if (tmpTimeList.ToLower().StartsWith(Nozzels[n].OperationStatus.Substring(0, 1).ToLower()))
                    {
                        // ReliefIndex ends up at the last matching entry that contains "Relief".
                        if (tmpTimeList.Contains("Relief"))
                            Nozzels[n].ReliefIndex = i;
                        // The second and third fields are cut out between tabs. The third field
                        // must also be followed by a tab, otherwise Substring gets -1 and throws.
                        // Example: "V…\t12\ts\t…" gives tm "12" and unit "s".
                        tmpTimeList = tmpTimeList.Remove(0, tmpTimeList.IndexOf("\t") + 1);
                        string tm = tmpTimeList.Substring(0, tmpTimeList.IndexOf("\t"));
                        tmpTimeList = tmpTimeList.Remove(0, tmpTimeList.IndexOf("\t") + 1);
                        tmpTimeList = tmpTimeList.Substring(0, tmpTimeList.IndexOf("\t"));
                        // Math.Abs keeps a negative StepTime from lowering the total.
                        Total += Math.Abs(StepTime(n, tmpTimeList, tm));
                    }
                }
            }
            catch (Exception ex22)
            {
                GetLog(ex22.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + ex22.Message, ".__________.dEBUG NOTE 29 .__________.");
            }

            return Total;
        }
        //______________________________________________________________________________________________________
        public static void GoReport(int n)
        {
            // Appends sample dumps for nozzle n. Then, once results are ready or tests are
            // unlinked, it writes one report line, updates the counters, queues the mark and sets
            // the relays for a pass or a fail.
            try
            {
                LblMsg = "ثبت گزارش نازل  " + (n + 1);
                // Lets pending window messages run before the file work starts.
                Application.DoEvents();
                string MinSamples = "\r\n\r\n[ DetectionSample - MinValueDetectedSample ]\r\n(MinValueDetectedSample=" +
                                    Nozzels[n].MinValueDetectedSample.ToString("0.0000") + ")\r\n";
                string RepairedSamples = "\r\n\r\n[ CalculatedSamples - MinValueDetectedSample ]\r\n(MinValueDetectedSample=" +
                                         Nozzels[n].MinValueDetectedSample.ToString("0.0000") + ")\r\n";

                for (int i = 0; i < Nozzels[n].LastDetectionSamples.Length; i++)
                {
                    // Each sample minus the minimum is rounded to 2 decimals, printed with 8, and
                    // cut to DecimalPlace decimals. Example: 1.23456 - 0.5 rounds to 0.73, and
                    // DecimalPlace 3 gives "0.730". CalculatedSamples must be at least as long as
                    // LastDetectionSamples.
                    string SampTemp = Math.Round(Nozzels[n].LastDetectionSamples[i] - Nozzels[n].MinValueDetectedSample, 2).ToString("0.00000000");
                    MinSamples += SampTemp.Substring(0, SampTemp.IndexOf(".") + DecimalPlace + 1) + "\r\n";
                    SampTemp = Math.Round(Nozzels[n].CalculatedSamples[i] - Nozzels[n].MinValueDetectedSample, 2).ToString("0.00000000");
                    RepairedSamples += SampTemp.Substring(0, SampTemp.IndexOf(".") + DecimalPlace + 1) + "\r\n";
                }
                // Both files are appended to, so every call adds one more block.
                File.AppendAllText("b:\\" + (n + 1) + "DetectionSamples.xls", MinSamples, Encoding.Default);
                File.AppendAllText("b:\\" + (n + 1) + "clculatedDetectionSamples.xls", RepairedSamples, Encoding.Default);

                bool AllResultReady = true;
                bool AllResultGood = true;

                // Ready means each of the first NozzelsQty nozzles is either disabled or has a
                // FinalReport.
                for (int i = NozzelsQty - 1; i > -1; i--)
                    AllResultReady &= (Nozzels[i].FinalReport != "") || (!Nozzels[i].Enabled);
                // In linked mode, only the call that finds every result ready writes the report.
                if (AllResultReady || !IsLinkedTests)
                {
                    try
                    {
                        // The "0" prefix turns an empty box into 0, so the part number becomes 1.
                        // Text that is not a number resets it to "0".
                        txtPartNo.Text = (int.Parse("0" + txtPartNo.Text) + 1).ToString();
                    }
                    catch
                    {
                        txtPartNo.Text = "0";
                    }
                    // The line starts with a tab, then date, time and part number, and the nozzle
                    // fields follow.
                    string tmpReport = "\t" + Get_PersianDate("-") + "\t" + DateTime.Now.ToShortTimeString() + "\t" + txtPartNo.Text + " \t ";
                    // Nozzles are written from the last to the first.
                    for (int i = Nozzels.Length - 1; i > -1; i--)
                    {
                        // A barcode is written for marking nozzles and for active ones. One-use
                        // barcodes are cleared once written.
                        if (Nozzels[i].MarkEnable || (i < NozzelsQty))
                        {
                            tmpReport += Nozzels[i].Barcode + " \t";
                            if (Nozzels[i].OneUseBarcode)
                                Nozzels[i].Barcode = "";
                        }
                        // A nozzle already tagged "(reported)" prints three dash fields. That
                        // keeps an earlier result from being written twice in linked mode.
                        if (Nozzels[i].OperationStatus.Contains("reported"))
                            tmpReport += " ---\t ---\t ---\t";
                        else if (i < NozzelsQty)
                        {
                            // A finished result (Good or Reject) prints its leak value. Otherwise
                            // the status text prints with the fixed phrase replaced by "~~~" and
                            // line breaks removed.
                            if ((Nozzels[i].VacResult.Contains("Good")) || (Nozzels[i].VacResult.Contains("Reject")))
                                tmpReport += Nozzels[i].VacLeak + " \t ";
                            else
                                tmpReport += Nozzels[i].VacResult.Replace("درحال \r\nآزمایش", "~~~").Replace("\r\n", "") + " \t ";

                            if ((Nozzels[i].LowResult.Contains("Good")) || (Nozzels[i].LowResult.Contains("Reject")))
                                tmpReport += Nozzels[i].LowLeak + " \t ";
                            else
                                tmpReport += Nozzels[i].LowResult.Replace("درحال \r\nآزمایش", "~~~").Replace("\r\n", "") + " \t ";

                            if ((Nozzels[i].HighResult.Contains("Good")) || (Nozzels[i].HighResult.Contains("Reject")))
                                tmpReport += Nozzels[i].HighLeak + " \t ";
                            else
                                tmpReport += Nozzels[i].HighResult.Replace("درحال \r\nآزمایش", "~~~").Replace("\r\n", "") + " \t ";
                            // The tag makes the next report print dashes for this nozzle.
                            Nozzels[i].OperationStatus += "(reported)";
                        }
                        // Unlinked, only nozzle n is judged. Linked, every nozzle in the array
                        // must show "Good" or "---" in all three results.
                        AllResultGood &= ((i != n) && (!IsLinkedTests)) || ((Nozzels[i].VacResult.Contains("Good") ||
                                          Nozzels[i].VacResult.Contains("---")) &&
                                          (Nozzels[i].LowResult.Contains("Good") ||
                                           Nozzels[i].LowResult.Contains("---")) &&
                                          (Nozzels[i].HighResult.Contains("Good") ||
                                           Nozzels[i].HighResult.Contains("---")));
                    }

                    // A pass plays OK.wav when NotifyEnable is set, resets the bad and wait
                    // counters and increments txtSuccess.
                    if (AllResultGood)
                    {
                        tmpReport += "پذیرفتهGood+";
                        sndPlayer.SoundLocation = Application.StartupPath + "\\OK.wav";
                        if (NotifyEnable)
                            sndPlayer.Play();
                        BadStatus = 0;
                        WaitStatus = 0;
                        try
                        {
                            txtSuccess.Text = (int.Parse("0" + txtSuccess.Text) + 1).ToString();
                        }
                        catch
                        {
                            txtSuccess.Text = "1";
                        }
                        // Marking is queued only when the global MarkEnable is on. MarkItQueue
                        // also checks the nozzle's own flag.
                        if (MarkEnable)
                            MarkItQueue(n, false);
                        // With marking on, only the bits in V8 stay set. Otherwise every relay bit
                        // is cleared.
                        if (MarkEnable)
                            Nozzels[n].Relays &= Nozzels[n].V8;
                        else
                            Nozzels[n].Relays = 0;
                    }
                    else
                    {
                        tmpReport += "نادرستRejected-";
                        sndPlayer.SoundLocation = Application.StartupPath + "\\alarm.WAV";
                        GoodStatus = 0;
                        WaitStatus = 0;

                        try
                        {
                            txtFail.Text = (int.Parse("0" + txtFail.Text) + 1).ToString();
                        }
                        catch
                        {
                            txtFail.Text = "1";
                        }
                        // Auto-repeat queues a mark even after a reject.
                        if (CBAutoRepeat.Checked)
                            MarkItQueue(n, false);
                        // Linked mode resets every active nozzle's status to its final report, and
                        // unlinked mode resets only nozzle n.
                        if (IsLinkedTests)
                            for (int i1 = 0; i1 < NozzelsQty; i1++)
                            { Nozzels[i1].OperationStatus = Nozzels[i1].FinalReport;
                        }
                        else
                            Nozzels[n].OperationStatus = Nozzels[n].FinalReport;

                        if (AlarmEnable)
                            sndPlayer.Play();
                            // This assignment runs whatever AlarmEnable is, because only Play is
                            // conditional.
                            Nozzels[n].Relays = Nozzels[n].V9;
                    }
                    LblMsg = "";

                    // The allowed leak limits and pressure unit close the line.
                    tmpReport += " \t  V<" + AllowedVacuumeLeak + ",L<" + AllowedLowLeak + ",H<" + AllowedHighLeak + " (" + PressureUnit + ")  \t\r\n";
                    for (int i = 0; i < NozzelsQty; i++)
                    {
                        // Any active nozzle reporting "No BarCode" replaces LblMsg with the
                        // repeat-test notice.
                        if (Nozzels[i].FinalReport.Contains("No BarCode"))
                            LblMsg = "     آزمون را تکرار کنید     \r\nبدون بارکد آزمون ثبت نمیشود";
                    }
                    try
                    {
                        string will = "                                        ";
                        // dferd keeps the full line, and that copy is the one appended to
                        // tempReport.txt.
                        string dferd = tmpReport;
                        tmpReport = tmpReport.Remove(0, tmpReport.IndexOf("\t") + 1);
                        tmpReport = tmpReport.Remove(0, tmpReport.IndexOf("\t") + 1);
                        tmpReport = tmpReport.Remove(0, tmpReport.IndexOf("\t") + 1);
                        tmpReport = tmpReport.Insert(tmpReport.IndexOf("\t"), will.Substring(0, 10 - tmpReport.IndexOf("\t")) + "\t");
                        tmpReport = tmpReport.Replace("\t\t", "");
                        File.AppendAllText(Application.StartupPath + "\\tempReport.txt", dferd, Encoding.Default);

                        // The status text keeps everything from "--" on and gets the report file's
                        // length in characters put in front. Without "--", Remove throws and the
                        // error is logged.
                        sbReportSize.Text = sbReportSize.Text.Remove(0, sbReportSize.Text.IndexOf("--"));
                        will = File.ReadAllText(Application.StartupPath + "\\tempReport.txt");
                            sbReportSize.Text = will.Length.ToString() + " " + sbReportSize.Text;
                    }
                    catch (Exception ex22)
                    {
                        // A locked report file is recognised by its exception text and shown in
                        // LblMsg. Other errors are only logged.
                        if (ex22.Message.Contains("The process cannot access the file"))
                            LblMsg = "    دسترسی به فایل گزارش قطع شده    \r\n          گزارشها ثبت نمیشوند!ـ";
                        else
                            GetLog(ex22.Message);
                    }
                }
            }
            catch (Exception ex22)
            {
                GetLog(ex22.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + ex22.Message, ".__________.dEBUG NOTE 6 .__________.");
            }
        }

        /// <summary>
        /// Queues a mark for nozzle n, or for the park position when n &lt; 0. Nothing is queued
        /// when both the chosen text and txtBarcode are empty.
        /// </summary>
        public static void MarkItQueue(int n, bool DoTxtBarcode)
        {
            try
            {
                // n < 0 is the park position that GoParkMarker queues; MarkIt handles it.
                if (n < 0 || Nozzels[n].MarkEnable)
                {
                    // The log line shows n + 1, so the park position appears as 0.
                    RTBMarkerIncom.Text = RTBMarkerIncom.Text + "--->   " + (n + 1) + "    Queued.\r\n";
                    MarkInfo mi = new MarkInfo();
                    mi.MarkerNozzelNo = "" + n;
                    // By default the nozzle's stored barcode is used. DoTxtBarcode and parking
                    // take the barcode box instead.
                    mi.MarkerString = (DoTxtBarcode || n < 0) ? "" : Nozzels[n].Barcode;
                    if (mi.MarkerString == "")
                        mi.MarkerString = txtBarcode.Text;
                    // sbQueue gets the 1-based nozzle number appended, and RTBMarkerQueue mirrors
                    // it.
                    if (mi.MarkerString != "")
                    {
                        MarkerQueue.Enqueue(mi);
                        sbMarkerQueueCount.Text = "" + MarkerQueue.Count;
                        RTBMarkerQueue.Text = "";
                        sbQueue.Text += "" + (n + 1);
                        RTBMarkerQueue.Text = sbQueue.Text;
                    }
                }
            }
            catch (Exception ex22)
            {
                GetLog(ex22.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + ex22.Message, ".__________.dEBUG NOTE 12 .__________.");
            }
        }
        //______________________________________________________________________________________________________
        public static void MarkIt(int n, string MarkText)
        {
            // Shows the nozzle in numericUpDown1, writes the remote command file and then sends
            // the six setting frames and the text to the marker.
            try
            {
                if (n >= 0)
                    numericUpDown1.Value = n + 1;
                string cmd = "";
                // The file is deleted first, so the appends below leave only this mark's commands
                // in it.
                string RemoteCMDFile = "b:\\RemoteCMD.txt";
                if (File.Exists(RemoteCMDFile))
                    File.Delete(RemoteCMDFile);

                // One line per nozzle, and only line n carries the text. Example: NozzelsQty 3, n
                // 1 and "AB12" give "$F1$=", "$F2$=AB12", "$F3$=".
                for (int ik = 0; ik < NozzelsQty; ik++)
                {
                    if (ik == n)
                        cmd += "$F" + (ik + 1) + "$=" + MarkText + "\r\n";
                    else
                        cmd += "$F" + (ik + 1) + "$=\r\n";
                }
                File.AppendAllText(RemoteCMDFile, cmd, Encoding.Default);
                // Appending empty text creates GoMark.end when it does not already exist.
                File.AppendAllText(RemoteCMDFile.Replace("RemoteCMD.txt", "GoMark.end"), "");

                int snd = 0;
                byte c;
                // Six 6-byte frames take 36 bytes, and the text plus '\r' follow them. Text longer
                // than 218 characters overruns dd, and the catch runs before anything is sent.
                byte[] dd = new byte[255];
                string msg;
                // The loop body runs exactly once.
                for (int t = 0; t < 1; t++)
                {
                    int vlY = 0;
                    // Scales the mark's Y location to marker pixels. Example: 25 * 4000 / 100
                    // gives 1000 (0x03E8). Park uses 4/5 of MarkerPixelsY.
                    if (n >= 0)
                        vlY = (int)(Nozzels[n].MarkLocationY * MarkerPixelsY / MarkerExtentY);
                    else
                        vlY = (int)(MarkerPixelsY * 4M / 5M);
                    // The string goes to SendToMarker, separately from the bytes written below.
                    SendToMarker.Enqueue(6 + "" + 0 + "" + 0 + "" + 36 + "" + 1 + "" + 13);
                    snd = 0;
                    // Every frame is the header byte, two bytes, a register byte, the value and
                    // Return_char.
                    dd[snd] = Header_char;
                    snd++;
                    dd[snd] = 0;
                    snd++;
                    dd[snd] = 0;
                    snd++;
                    dd[snd] = 93;
                    snd++;
                    dd[snd] = (byte)SerNoSpeed;
                    snd++;
                    dd[snd] = Return_char;
                    snd++;
                    //___________________________
                    dd[snd] = Header_char;
                    snd++;
                    dd[snd] = 0;
                    snd++;
                    dd[snd] = 0;
                    snd++;
                    dd[snd] = SERNO_FEEDBACK;
                    snd++;
                    // Only the first digit of n + 1 is sent: n 0 gives '1' and park gives '0'.
                    // MarkedNozzelNo keeps it for the reply display in RS232Incom.
                    dd[snd] = (byte)("" + (n + 1))[0];
                    MarkedNozzelNo = "" + (char)dd[snd];
                    snd++;
                    dd[snd] = Return_char;
                    snd++;
                    //___________________________
                    dd[snd] = Header_char;
                    snd++;
                    dd[snd] = 161;
                    snd++;
                    dd[snd] = 0;
                    snd++;
                    dd[snd] = SERNO_X0_FLACK;
                    snd++;
                    // The Y value goes into the SERNO_X0 and SERNO_X1 frames as its low and high
                    // byte. In the example these are 0xE8 and 0x03. Bits above 16 are lost.
                    dd[snd] = (byte)(vlY & 0xff);
                    snd++;
                    dd[snd] = Return_char;
                    snd++;
                    //___________________________
                    dd[snd] = Header_char;
                    snd++;
                    dd[snd] = 161;
                    snd++;
                    dd[snd] = 0;
                    snd++;
                    dd[snd] = SERNO_X1_FLACK;
                    snd++;
                    dd[snd] = (byte)((vlY & 0xff00) / 0x100);
                    snd++;
                    dd[snd] = Return_char;
                    snd++;
                    // The X location is scaled the same way and sent in the SERNO_Y0 and SERNO_Y1
                    // frames.
                    if (n >= 0)
                        vlY = (int)(Nozzels[n].MarkLocationX * MarkerPixelsX / MarkerExtentX);
                    else
                        switch ((int)numericUpDown1.Value)
                        {
                            // Park X is the midpoint between the shown nozzle and a neighbour: the
                            // next one for values 1 and 2, the previous one for 3 and 4. For any
                            // other value, vlY keeps the Y result.
                            case 1:
                                vlY =
                                    (int)
                                    ((Nozzels[(int)numericUpDown1.Value - 1].MarkLocationX + Nozzels[(int)numericUpDown1.Value].MarkLocationX) /
                                     2M * MarkerPixelsX / MarkerExtentX);
                                break;
                            case 2:
                                vlY =
                                    (int)
                                    ((Nozzels[(int)numericUpDown1.Value - 1].MarkLocationX + Nozzels[(int)numericUpDown1.Value].MarkLocationX) /
                                     2M * MarkerPixelsX / MarkerExtentX);
                                break;
                            case 3:
                                vlY = (int)((Nozzels[(int)numericUpDown1.Value - 1].MarkLocationX + Nozzels[(int)numericUpDown1.Value - 2].MarkLocationX) / 2M * MarkerPixelsX / MarkerExtentX);
                                break;
                            case 4:
                                vlY = (int)((Nozzels[(int)numericUpDown1.Value - 1].MarkLocationX + Nozzels[(int)numericUpDown1.Value - 2].MarkLocationX) / 2M * MarkerPixelsX / MarkerExtentX);
                                break;
                        }

                    //___________________________
                    dd[snd] = Header_char;
                    snd++;
                    dd[snd] = 161;
                    snd++;
                    dd[snd] = 0;
                    snd++;
                    dd[snd] = SERNO_Y0_FLACK;
                    snd++;
                    dd[snd] = (byte)(vlY & 0xff);
                    snd++;
                    dd[snd] = Return_char;
                    snd++;
                    //___________________________
                    dd[snd] = Header_char;
                    snd++;
                    dd[snd] = 161;
                    snd++;
                    dd[snd] = 0;
                    snd++;
                    dd[snd] = SERNO_Y1_FLACK;
                    snd++;
                    dd[snd] = (byte)((vlY & 0xff00) / 0x100);
                    snd++;
                    dd[snd] = Return_char;
                    snd++;
                }
                //---------------------------
                msg = MarkText;
                for (int i = 0; i < msg.Length; i++) // Add The Text
                {
                    // Each character is cut to its low 8 bits.
                    c = (byte)msg[i];
                    dd[snd] = c;
                    snd++;
                }
                dd[snd] = Return_char; // Add End of Line (="\r")
                snd++;
                // Bytes go out one at a time with a 2 ms pause, so the calling thread blocks for
                // about 2 ms per byte. Nothing is sent while the port is closed.
                for (int i = 0; i < snd; i++)
                {
                    if (RS232Marker.IsOpen)
                    {
                        RS232Marker.Write(dd, i, 1);
                        Thread.Sleep(2);
                    }
                }
                Thread.Sleep(10);
                if (CBAutoStart.Checked)
                {
                    // Picks a start nozzle from the current millisecond: ms*Qty/1000 + 1 gives 1 to
                    // NozzelsQty.
                    snd = (DateTime.Now.Millisecond * NozzelsQty) / 1000 + 1;
                    Nozzels[snd - 1].BtnStartClicked = true;
                }
            }
            catch (Exception ex22)
            {
                GetLog(ex22.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + ex22.Message, ".__________.dEBUG NOTE 11 .__________.");
            }
        }
        //______________________________________________________________________________________________________
        private void BtnRalriTor_Click(object sender, EventArgs e)
        {
            try
            {
                // The manufacture form runs modally and blocks this handler until it closes.
                frmManufacture hc = new frmManufacture();
                hc.ShowDialog();
            }
            catch (Exception ex22)
            {
                GetLog(ex22.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + ex22.Message, ".__________.dEBUG NOTE 63 .__________.");
            }
        }

        private void BtnShowCurve_Click(object sender, EventArgs e)
        {
            
            try
            {
                // The dialog is configured here, but the samples are read from smpls1.txt in the
                // start-up folder.
                OpenFileDialog od = new OpenFileDialog();
                od.Filter = "Text samples (*.txt)|*.txt|All files (*.*)|*.*";
                od.FilterIndex = 0;
                od.InitialDirectory = Application.StartupPath;
                od.Multiselect = false;
                
                Queue<double> Smpl = new Queue<double>();
                string[] line = File.ReadAllLines(Application.StartupPath+"//smpls1.txt");
                for (int i = 0; i < line.Length; i++)
                {
                    // Each line must parse as a double, and a bad line aborts into the catch. A
                    // small offset is added to every value.
                    Smpl.Enqueue(double.Parse(line[i]) + .000001);
                }
                // LeftisshowLeak is set before GoLinearLeak(0), and PBCurve is then repainted.
                LeftisshowLeak = true;
                GoLinearLeak(0);
                PBCurve.Refresh();
            }
            catch (Exception ex22)
            {
                GetLog(ex22.Message);
                MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + ex22.Message, ".__________.dEBUG NOTE 41 .__________.");
            }
        }
    }
}

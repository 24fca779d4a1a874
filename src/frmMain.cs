/*
 * Starts the leak tester's main window and holds its shared helpers for serial ports, logging and
 * configuration. The Load handler plays a start sound, queues one frame for the tester port and
 * clears old log and capture files. It then reads config.ini into WholeConfig, calls LoadSetting,
 * opens the tester and marker serial ports and shows a modal splash before enabling MainTimer. It
 * writes a header into the daily report file only when that file is new, then sizes and zero-fills
 * each nozzle's sample buffers and the four PLC queues. GetLog and ReadArgument are static and
 * depend on logFilename and WholeConfig, which the Load handler fills.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Media;
using System.Windows.Forms;
using File_Folder_Displays;
namespace ValneVik
{
    public partial class frmMain : Form
    {
        private const byte Header_char = 0x06;
        private const byte Return_char = 0x0d;
        private const byte LineFeed_char = 0x0a;
        private const byte XON_char = 0x01;
        private const byte XOFF_char = 0x02;
        private const byte IN_XOn_Char = 0x11;
        private const byte IN_XOff_Char = 0x13;
        private const byte START_Char = 0x05;
        private const byte COMMANDS = 0x23;
        private const byte CONFIGUR2 = 0x2F;
        public static DateTime MarkerStartTime;
        Random rnd = new Random();
        private System.ComponentModel.IContainer components = null;
        public static string Versiontxt;
        public static string logFilename;
        public ComboBox cmbPressureUnit;
        public GroupBox groupBox9;
        public Button BtnKEY2;
        public Button BtnKEY1;
        public Button BtnKEY4;
        public Button BtnKEY3;
        public static Panel MarkerPanel;
        public Button BtnTodayReport;
        public static PictureBox pictureBox1;
        public Timer RS485Timer;
        public static CheckBox CB1;
        public Button BtnShutdown;
        public Label label6;
        public Button BtnReportFolder;
        public static CheckBox CBAutoStart;
        public static RichTextBox RTBMarkerQueue;
        public static NumericUpDown numericUpDown1;
        public Panel panel2;
        public NumericUpDown NUDLeakShowGain;
        public static CheckBox CBAutoRepeat;
        public NumericUpDown NUDacGain;
        public CheckBox CBACshow;
        public static ToolTip toolTip1;
        public Button BtnOSK;
        public Label labelH;
        public static Button BtnRalriTor;
        public StatusBarPanel sbFails;
        public static StatusBarPanel sbPortstatus;
        public Label label8;
        public Label label9;
        public Label label14;
        public static Button BtnHigh;
        public static Button BtnVac;
        public static PictureBox PBCurve;
        public Label LblHeader;
        public PictureBox PBHeader;
        public StatusBarPanel sbLMercuryStatus;
        public StatusBarPanel sbRMercuryStatus;
        public static StatusBarPanel sbMarkerQueueCount;
        public static StatusBarPanel sbQueue;
        public static StatusBarPanel sbReportSize;
        public Label label13;
        public Label label5;
        public Label label4;
        public PictureBox Offline;
        public PictureBox Online;
        public BackgroundWorker BwProcessDataPacket;
        public static SerialPort RS232;
        public Label LblTime;
        public Label LblDate;
        public static PictureBox unlinkPic;
        public static PictureBox linkPic;
        public Panel panel1;
        public GroupBox groupBox1;
        public static Button btnSupervisor;
        public Button BtnMark;
        public Button BtnStopMarker;
        public static TextBox txtFail;
        public Label label3;
        public static TextBox txtSuccess;
        public Label label2;
        public StatusBar Sbar;
        public static Timer MainTimer;
        public static StatusBarPanel VacuumStatusPanel;
        public static StatusBarPanel sbLLow;
        public static StatusBarPanel sbLHigh;
        public static StatusBarPanel sbMessages;
        public StatusBarPanel sbPackCount;
        public static TextBox txtBarcode;
        public Label label10;
        public static TextBox txtPartNo;
        public Label label1;
        public Label label12;
        public Label LblMouse;
        public static Button BtnLow;
        public Label LblPubMsg;
        public static SerialPort RS232Marker;
        public static StatusBarPanel sbPortstatusMarker;
        public static RichTextBox RTBMarkerIncom;
        public CheckBox CBMarkOnly;

        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any exception jumps to the final catch and skips the rest of startup, so a failure
        /// before MainTimer.Enabled leaves the timer off. WholeConfig is read before LoadSetting
        /// runs, and ReadArgument only searches that array.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
                #region Load
                // The sound file sits next to the executable, and the player is disposed right
                // after Play is called.
                sndPlayer.SoundLocation = Application.StartupPath + @"\alert.wav";
                sndPlayer.Play();
                sndPlayer.Dispose();

                #region Hidden Relay Close
                try
                {
                    // The frame is queued here, before SetRS232 opens the tester port, so it
                    // waits in the queue until the port is open.
                    SendToLeak.Enqueue("6603r002F0101DB\r\n");
                }
                catch (Exception exneg)
                { GetLog(exneg.Message); MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exneg.Message, ".__________.dEBUG NOTE 33 .__________."); }
                #endregion
                // The window icon is the small icon of the program's own executable.
                Icon = clsGetSystemIcons.GetFileIcon(Application.StartupPath+ "\\Pnumatic Leak Tester.exe", clsGetSystemIcons.IconSize.Small, false);
                LblPubMsg.Text = "بارگذاری تنظیمات";

                #region Clear old files
                // The serial capture file is cleared only when the RalriTor button is visible.
                if (BtnRalriTor.Visible)
                {
                    if (File.Exists(@"b:\SerialDatas.txt"))
                    { File.Delete(@"b:\SerialDatas.txt"); }
                }
                // Clears the service log at every start; it is the same file GetLog appends to.
                if (File.Exists(Application.StartupPath + @"\Log.txt"))
                { File.Delete(Application.StartupPath + @"\Log.txt"); }
                if (File.Exists(@"b:\OutRelays.txt"))
                { File.Delete(@"b:\OutRelays.txt"); }
                // The Leak Report folder must exist before logFilename points into it, or every
                // second append in GetLog would fail.
                if (!Directory.Exists(Application.StartupPath + @"\Leak Report"))
                { Directory.CreateDirectory(Application.StartupPath + @"\Leak Report"); }
                // panel2 shows when any one of three files is in the startup folder. PLT.pdb is
                // moved to PLTT.pdb further down whenever a new report file is created, so on
                // later starts it no longer counts.
                panel2.Visible = (File.Exists(Application.StartupPath + @"\Pnumatic Leak Tester.pdb") || File.Exists(Application.StartupPath + @"\security.dll"))|| File.Exists(Application.StartupPath + @"\PLT.pdb");
                #endregion
                // One detail log per date, named from Get_PersianDate with "-" as separator. From
                // here on GetLog has both of its target paths.
                logFilename = Application.StartupPath + @"\Leak Report\Log " + Get_PersianDate("-") + ".txt";
                // Encoding.Default reads the file with the system's ANSI code page. ReadArgument
                // only sees lines present at this moment.
                WholeConfig= File.ReadAllLines(Application.StartupPath + @"\config.ini", System.Text.Encoding.Default);
                LoadSetting();
                SetRS232();
                SetRS232Marker();
                Splash frm = new Splash();
                frm.TopMost = true;
                OutRelays(0);
                // RalriTor mode also puts a tooltip on txtSuccess.
                if (BtnRalriTor.Visible)
                {
                    frm.timer1.Interval = 500;
                    toolTip1.SetToolTip(txtSuccess, "عدد یک بایتی به فرمت هگز تایپ کنید" + "\r\nکلید کنترل را فشرده و کلیک تا برای حکاک ارسال شود");
                }
                else { frm.timer1.Interval = 5000; }
                // Blocks until the splash closes, so MainTimer starts only afterwards. The splash
                // shows for 500 ms in RalriTor mode and 5000 ms otherwise.
                frm.ShowDialog();

                MainTimer.Enabled = true;
                GetLog("Start of RalriTor Leak Tester");

                // The date and ".xls" are appended to whatever ReportFileName already holds, so
                // the file name changes once per day. The handler runs once per form, so the
                // suffix is added only once.
                ReportFileName += Get_PersianDate("-") + ".xls";
                // An existing file for today keeps its content and the counters keep their values.
                // Only a new day's file gets the header, and only then are the three counters set
                // to "0".
                if (File.Exists(ReportFileName))
                #region No File Yet In Folder
                {
                }
                else
                {
                    #region Clear and set Successes count num
                    txtPartNo.Text = "0";
                    txtSuccess.Text = "0";
                    txtFail.Text = "0";
                    #endregion
                    #region Report File Out
                    ReportHeader = "\t\t\t\t\t" + ManufactureName + "\r\n" + "\t\t\t\t\t\tRalriTor Leak Reports" + "\t\t\t" + ":راهنما:" + "\t\t" + "( ~~~ ) = In test process." + "\t\t\t" + "( --- ) = Not in work. " + "\t" + "\r\n\r\n";
                    ReportHeader += "---\t" + "تاریخ\t" + "ساعت\t" + "شماره امروز";
                    // Columns go from the highest nozzle down to nozzle 1. Example: 4 nozzles,
                    // NozzelsQty 2, only nozzle 4 mark-enabled gives barcode4, then barcode2 with
                    // its three pressure columns, then barcode1 with its three, and nothing for
                    // nozzle 3.
                    for (int i = Nozzels.Length; i > 0; i--)
                    {
                        if (Nozzels[i-1].MarkEnable || i <= NozzelsQty) { ReportHeader += "\t" + "بارکد" + i; }
                        if (i <= NozzelsQty)
                        {
                            ReportHeader += "\t" + "وکیوم" + i + "\t" + "کم\u200Cفشار" + i + "\t پرفشار" + i;
                        }
                    }
                    ReportHeader += "\t>      نتیجه    <" + "\t" + "نشتی مجازتنظیمی" + "    " + "\r\n";
                    // AppendAllText creates the file, so the header is its first content.
                    File.AppendAllText(ReportFileName, ReportHeader, System.Text.Encoding.Default);
                    #region PLT.pdb file
                    // A PLTT.pdb left over from an earlier start is overwritten.
                    if (File.Exists(Application.StartupPath + @"\PLT.pdb"))
                    {
                        File.Copy((Application.StartupPath + @"\PLT.pdb"), (Application.StartupPath + @"\PLTT.pdb"), true);
                        File.Delete(Application.StartupPath + @"\PLT.pdb");
                    }
                    #endregion
                    #endregion
                }
                #endregion
                GetLog("Report File Initialized.");
                // Packets gets a fixed 100000 slots here, after the report is set up.
                Packets = new string[100000];

                // Each pre-sample queue starts with PreSamplesLength zeros, so it is full from the
                // first reading. Results start as "---", the mark that the header legend gives for
                // a nozzle not in work.
                for (int i = 0; i < Nozzels.Length; i++)
                {
                    for (int po = 0; po < PreSamplesLength; po++)
                    {
                        Nozzels[i].AbsPreSamples.Enqueue(decimal.Zero);
                        Nozzels[i].DpPreSamples.Enqueue(decimal.Zero);
                    }
                    Nozzels[i].AbsSamples = new decimal[SamplesLength];
                    Nozzels[i].DpSamples = new decimal[SamplesLength];
                    Nozzels[i].SequenceText = "پایانه " + (i + 1);
                    Nozzels[i].VacResult = "---";
                    Nozzels[i].LowResult = "---";
                    Nozzels[i].HighResult ="---";
                    #region Check existance of process sequences

                    // A missing sequence file only raises a warning. Loading goes on, and the
                    // message says no test can start without it.
                    String TestfileName = Application.StartupPath + @"\ProcessSequence" + (i + 1) + ".hmx";
                    if (File.Exists(TestfileName))
                    { }
                    else
                    { MessageBox.Show("!فایل ترتیب آزمون اینجا نیست" + "\r\n" + "بدون آن تست انجام نمی شود" + "\r\n" + "File:" + "\r\n\r\n" + TestfileName + "\r\n" + "\r\n" + "is not exists." + "\r\n" + "It can not starts a leak test!"); }
                    #endregion
                    // The nozzle number goes in just before "regressionLog.xls", so
                    // "...\regressionLog.xls" becomes "...\1regressionLog.xls" for nozzle 1. If
                    // that text is absent, IndexOf gives -1, Insert throws and the outer catch
                    // ends the load.
                    String NozzelRegressionLog = RegressionLog.Insert(RegressionLog.IndexOf("regressionLog.xls"), (i + 1).ToString());
                    if (File.Exists(NozzelRegressionLog))
                    { File.Delete(NozzelRegressionLog); }
                }
                LblPubMsg.Text = "";

                #endregion
                // Each of the four PLC queues starts with 16 zeros.
                for (int i = 0; i < 16; i++)
                {
                    PLC9899.Enqueue(decimal.Zero);
                    PLC100101.Enqueue(decimal.Zero);
                    PLC102103.Enqueue(decimal.Zero);
                    PLC104105.Enqueue(decimal.Zero);
                }
            }
            catch (Exception exneg)
            { GetLog(exneg.Message); MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exneg.Message, ".__________.dEBUG NOTE 32 .__________."); }
        }

        /// <summary>
        /// Runs every time the form gains focus, not only once. It maximizes the window again and
        /// selects all of the barcode text so the next scan replaces it.
        /// </summary>
        private void frmMain_Activated(object sender, EventArgs e)
        {
            try
            {
                LblMsg = "";
                LblHeader.Text = ManufactureName;
                LblHeader.BackColor = Color.White;
                LblHeader.ForeColor = Color.Red;
                this.Text = MainCaption + "  " + Versiontxt;
                cmbPressureUnit.Text = PressureUnit;
                ShowLink();
                WindowState = FormWindowState.Maximized;
                PBCurve.BorderStyle = BorderStyle.FixedSingle;
                txtBarcode.SelectAll();
                txtBarcode.Focus();
            }
            catch (Exception exneg)
            { GetLog(exneg.Message); MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exneg.Message, ".__________.dEBUG NOTE 33 .__________."); }
        }
        /// <summary>
        /// Closes the port first so it can be reconfigured and reopened at any time. Both buffers
        /// are set to 16777216 bytes (2^24). RTS is raised only while BtnVac shows ActiveTestColor.
        /// On failure the exception text goes to sbPortstatus and the method returns false, and
        /// unlike the marker port the border style is left as it was.
        /// </summary>
        public static bool SetRS232()
        {
            try
            {
                if (RS232.IsOpen) RS232.Close();
                RS232.PortName = ComPort;
                RS232.BaudRate = (int)BaudRate;
                RS232.ReadBufferSize = 16777216;
                RS232.WriteBufferSize = 16777216;
                RS232.Handshake = System.IO.Ports.Handshake.None;
                RS232.Parity = System.IO.Ports.Parity.None;
                RS232.StopBits = System.IO.Ports.StopBits.One;
                RS232.Open();
                RS232.RtsEnable = BtnVac.BackColor == ActiveTestColor;
                sbPortstatus.Text = RS232.PortName + " open";
                sbPortstatus.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            }
            catch (Exception ex)
            {
                sbPortstatus.Text = RS232.PortName + " Failed => " + ex.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same setup as SetRS232 but for the marker port, with RTS always raised. The panel border
        /// shows the result: None when open, Sunken on failure.
        /// </summary>
        public static bool SetRS232Marker()
        {
            try
            {
                if (RS232Marker.IsOpen) RS232Marker.Close();
                RS232Marker.PortName = ComPortMarker;
                RS232Marker.BaudRate = (int)BaudRateMarker;
                RS232Marker.ReadBufferSize = 16777216;
                RS232Marker.WriteBufferSize = 16777216;
                RS232Marker.Handshake = System.IO.Ports.Handshake.None;
                RS232Marker.Parity = System.IO.Ports.Parity.None;
                RS232Marker.StopBits = System.IO.Ports.StopBits.One;
                RS232Marker.Open();
                RS232Marker.RtsEnable = true;
                sbPortstatusMarker.Text = RS232Marker.PortName + " opened";
                sbPortstatusMarker.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            }
            catch (Exception ex)
            {
                sbPortstatusMarker.Text = RS232Marker.PortName + " Failed => " + ex.ToString();
                sbPortstatusMarker.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Sunken;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes each line to two files: Log.txt in the startup folder, cleared at every start,
        /// and the dated detail log under Leak Report. If the first append throws, the second is
        /// skipped and a message box appears instead.
        /// </summary>
        public static void GetLog(string StrToLog)
        {
            try
            {
                File.AppendAllText(Application.StartupPath + "\\Log.txt", StrToLog + "\r\n");//سرویسی
                File.AppendAllText(logFilename, StrToLog + "\r\n");//تفصیلی
            }
            catch (Exception exneg)
            { MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + exneg.Message, ".__________.dEBUG NOTE 4 .__________."); }
        }
        /// <summary>
        /// Returns the value of the first config line containing keystring followed by "=".
        /// Matching uses Contains, so key "Port" would also match a line "ComPort=COM3". The value
        /// is everything after the first '=', trimmed: "BaudRate=9600 " gives "9600", but "BaudRate
        /// = 9600" does not match at all. A missing key shows a warning and returns DefaultValue.
        /// Any exception, such as WholeConfig still null, logs the error and returns "".
        /// </summary>
        public static string ReadArgument(string keystring, string DefaultValue)
        {
            try
            {
                // LastArgument keeps the key most recently asked for, even when the lookup then
                // fails.
                LastArgument = keystring;
                foreach (string word in WholeConfig)
                {
                    if (word.Contains(keystring + "="))
                    {
                        return word.Remove(0, (word.IndexOf("=")) + 1).Trim();
                    }
                }
                MessageBox.Show(":پارامتر:\r\n" + keystring + "\r\nدر فایل تنظیمات موجود نبود و مقدار آن برابر مقدار پیش فرض تنظیم شد  \r\n= " + DefaultValue, "هشدار تنظیم خودکار پارامتر ناموجود");
                return DefaultValue;
            }
            catch (Exception exneg)
            {
                GetLog(exneg.Message); MessageBox.Show("ReadArgument( " + keystring + " ):\r\n:لطفا این تصویر را ارسال کنید:\r\n\r\n" + exneg.Message, ".__________.dEBUG NOTE 21 .__________.");
                return "";
            }
        }
    }
}

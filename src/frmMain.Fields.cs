/*
 * Holds the main form's shared settings and run state as static fields. These cover gauge drawing,
 * screen layout fractions, serial and marker queues, pass limits, step times, and the per-nozzle
 * LeakNozzel class that carries each station's samples, flags, calibration points and results.
 * Every static here is shared by all frmMain instances and by every part of the partial class.
 * Static initializers run once, in textual order, so fields built from other fields
 * (AnlgScaleDivision, the Right* coordinates) take a snapshot of those values and do not follow
 * later changes.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Net.Sockets;

namespace ValneVik
{
    public partial class frmMain : System.Windows.Forms.Form
    {

        #region Parameters
        //--------------------------------Common Params----------
        public static decimal	CurveCoff						= 10000;
        public static decimal AnlgScaleSubDivision = 5;
        public static decimal AnlgMinValue						= -1;
        public static decimal AnlgMaxValue                      = 6;
        /// <summary>
        /// Set once from the two bounds above: 6 - (-1) = 7. Changing AnlgMinValue or AnlgMaxValue
        /// at run time leaves this at 7 unless it is reassigned.
        /// </summary>
        public static decimal AnlgScaleDivision					= AnlgMaxValue - AnlgMinValue;
        /// <summary>
        /// Start plus sweep is 120 + 300 = 420, which is 60 past a full turn of 360.
        /// </summary>
        public static float AnlgStartAngle                     = 120;
        public static float AnlgSweepAngle                     = 300;
        /// <summary>
        /// These pens are single shared GDI+ objects with widths 25, 11, 20 and 5. Disposing one
        /// breaks every later draw that uses it.
        /// </summary>
        public static System.Drawing.Pen AnlgBakColor           = new Pen(Brushes.LightSteelBlue, 25);
        public static System.Drawing.Pen AnlgForeColor          = new Pen(Brushes.Blue, 11);
        public static System.Drawing.Pen AnlgScaleColor         = new Pen(Brushes.Blue, 20);
        public static System.Drawing.Pen AnlgSubScaleColor      = new Pen(Brushes.Green, 5);
        /// <summary>
        /// A 100 by 100 box offset by 1 on each axis.
        /// </summary>
        public static System.Drawing.RectangleF AnlgGaugeLocation = new System.Drawing.RectangleF(1F, 1F, 100F, 100F);
        /// <summary>
        /// The nine fractions from here to HiPercent add up to exactly 1.00
        /// (0.05+0.06+0.35+0.1+0.03+0.02+0.13·3).
        /// </summary>
        public static float BorderPercent       = 0.05F;
        public static float TimePercent         = 0.06F;
        public static float AGPercent           = 0.35F;
        public static float DABSPercent         = 0.1F;
        public static float DDPPercent          = 0.03F;
        public static float PrgPercent          = 0.02F;
        public static float VacPercent          = 0.13F;
        public static float LowPercent          = 0.13F;
        public static float HiPercent           = 0.13F;
        public static System.Drawing.Color ActiveTestColor      = Color.GreenYellow;
        /// <summary>
        /// FromName("Control") gives the named system colour Control, the standard control
        /// background, not a fixed RGB value.
        /// </summary>
        public static System.Drawing.Color InactiveTestColor    = Color.FromName("Control");
        public static System.Drawing.Color OperatingTestColor   = Color.GreenYellow;
        public static System.Drawing.Color ForeActiveColor      = Color.Red;
        /// <summary>
        /// Brushes.BurlyWood is owned by the framework's Brushes class and should not be disposed.
        /// </summary>
        public static System.Drawing.Brush ProgressBarBrush     = Brushes.BurlyWood;
        /// <summary>
        /// A fixed absolute path. Unlike RegressionLog and ReportFileName, it does not depend on
        /// Application.StartupPath.
        /// </summary>
        public static string OutRelaysPath = "b:\\OutRelays.txt";
        //--------------------------------
        public static bool ComShared = false;
        public static bool AlarmEnable = true;
        public static bool NotifyEnable = true;
        public static bool BlinkSignal = true;
        public static bool MarkEnable = true;
        public static bool ParkMarkerPen = true;
        public static bool MarkerIsBusy = false;
        /// <summary>
        /// One marking job: a nozzle number and the text to mark, both held as strings with
        /// defaults "-1" and ".".
        /// </summary>
        public class MarkInfo
        {
            public string MarkerNozzelNo = "-1";
            public string MarkerString = ".";

            public MarkInfo()
            {
            }
        }

        /// <summary>
        /// Queue&lt;T&gt; is not synchronized, so if these queues are filled and drained on
        /// different threads, every access needs a shared lock.
        /// </summary>
        public static Queue<MarkInfo> MarkerQueue = new Queue<MarkInfo>();
        /// <summary>
        /// Despite its name, this is a single MarkInfo instance, not a queue.
        /// </summary>
        public static MarkInfo CurrentMarkQueue = new MarkInfo();
        public static Queue<string> SendToMarker = new Queue<string>();
        public static Queue<string> SendToLeak = new Queue<string>();
        public static Queue<string> SendToDIO = new Queue<string>();
        public static int MarkerLeakDIO_seq = 0;
        public static int SerNoYekan = 0;
        public static int SerNoEnd = 0;
        public static int SerNoCount = 0;
        public static int SerNoSpeed = 40;
        public static decimal MarkerExtentX = 100;
        public static decimal MarkerExtentY = 100;
        public static decimal MarkerPixelsX = 100;
        public static decimal MarkerPixelsY = 100;
        /// <summary>
        /// Four consecutive byte values, 0x40 to 0x43, one each for X0, X1, Y0 and Y1. They are
        /// static fields rather than constants, so code can reassign them.
        /// </summary>
        public static byte SERNO_X0_FLACK = 0x40;
        public static byte SERNO_X1_FLACK = 0x41;
        public static byte SERNO_Y0_FLACK = 0x42;
        public static byte SERNO_Y1_FLACK = 0x43;
        public static byte SERNO_FEEDBACK = 0x31;
        public static bool MarkerAway = false;
        /// <summary>
        /// Convert.ToByte on a char returns its code, so this is 61 (0x3D).
        /// </summary>
        public static byte EOF_Char = Convert.ToByte('=');
        /// <summary>
        /// Five literal lines joined with CRLF, with no CRLF after the last one.
        /// </summary>
        public static string rprt =  "kljadsf'kja'jdlkf\r\n" +
                                        ";akjdf;lak;jdsf\r\n" +
                                        ";akdjg;ljsdg\r\n" +
                                        "d..sndfgsndf\r\n" +
                                        ";skdjf;alkjdf"
                                    ;

        public static string MarkedNozzelNo = "";
        public static bool CTRL = false;
        public static string LblMsg = "ok";
        public static bool timerflag = false;
        public static int timeOver = 0;

        /// <summary>
        /// NozzelsQty is 2 while Nozzels below is created with one slot, so anything sized by one
        /// must be reconciled with the other.
        /// </summary>
        public static  int NozzelsQty = 2;
        /// <summary>
        /// State for one test station. Nearly every field is public and mutable, so any code
        /// holding the instance can change it.
        /// </summary>
        public class LeakNozzel {
            /// <summary>
            /// These arrays start with length 1, so any index above 0 needs a new array assigned
            /// first.
            /// </summary>
            public decimal[] AbsSamples = new decimal[1];
            public decimal[] DpSamples = new decimal[1];
            public decimal PreviousAbsSample = 0;
            public decimal PreviousDpSample = 0;
            public decimal AbsDeflickValue = 0;
            public decimal DpDeflickValue = 0;

            public int noFlicks = 200;

            public int AbsPrePointer = 0;
            public int AbsPointer = 0;
            public int DpPrePointer = 0;
            public int DpPointer = 0;

            public Queue<decimal> AbsPreSamples  = new Queue<decimal>();
            public Queue<decimal> DpPreSamples   = new Queue<decimal>();
            public Queue<decimal> DetectionSamples  = new Queue<decimal>();

            public decimal[] LastDetectionSamples = new decimal[1];
            public decimal[] CalculatedSamples = new decimal[1];
            /// <summary>
            /// The maximum starts at decimal.MinValue and the minimum at decimal.MaxValue, so the
            /// first value compared against them would replace both.
            /// </summary>
            public decimal MaxValueDetectedSample = decimal.MinValue;
            public decimal MinValueDetectedSample = decimal.MaxValue;

            public System.DateTime ProxyTimer;
            public bool PartTested = false;
            public bool BtnStartClicked = false;
            public int BtnStartX        = 0;
            public int BtnStartY        = 0;
            public int BtnStartWidth    = 0;
            public int BtnStartHight    = 0;
            public bool Starts          = false;
            public bool StartKey        = false;
            public bool StartNow        = false;
            public bool ProxyStart      = false;

            public bool BtnStopClicked  = false;
            public int BtnStopX         = 0;
            public int BtnStopY         = 0;
            public int BtnStopWidth     = 0;
            public int BtnStopHight     = 0;
            public bool StopKey          = true;
            public bool StopNow          = false;
            public bool Enabled          = true;
            public bool isDetecting      = false;
            public bool isSelfChecking   = false;
            public bool ACShow           = false;
            public int NotInRangTimer    = 0;

            /// <summary>
            /// DateTime.Now is read when each LeakNozzel is constructed, so each instance starts
            /// with its own creation time.
            /// </summary>
            public System.DateTime  StartTime    = System.DateTime.Now;
            public System.DateTime  StopTime     = System.DateTime.Now;
            public string    StepTimer           = "...";
            public double    progressBarMax      = 0;
            public double    progressBarValue    = 0;
            /// <summary>
            /// This per-nozzle SamplesLength is separate from the static frmMain.SamplesLength.
            /// </summary>
            public int SamplesLength = 0;
            /// <summary>
            /// The max and offset start at the opposite double extremes, with a gain of 1.
            /// </summary>
            public double ABScurveMax    = double.MaxValue;
            public double ABScurveOff    = double.MinValue;
            public double ABScurveGain   = 1;
            public double DPcurveMax     = double.MaxValue;
            public double DPcurveOff     = double.MinValue;
            public double DPcurveGain    = 1;
            public decimal VacLeakCof = 0;
            public decimal LowLeakCof = 0;
            public decimal HighLeakCof = 0;
            public decimal VacLeakOff = 0;
            public decimal LowLeakOff = 0;
            public decimal HighLeakOff = 0;
            

            public int V1       = 0;
            public int V2       = 0;
            public int V3       = 0;
            public int V4       = 0;
            public int V5       = 0;
            public int V6       = 0;
            public int V7       = 0;
            public int V8       = 0;
            public int V9       = 0;

            public int Relays       = 0;
            public decimal VacLeak  = 0;
            public decimal LowLeak  = 0;
            public decimal HighLeak = 0;

            public string VacResult     = "";
            public string LowResult     = "";
            public string HighResult    = "";
            public string FinalReport   = "";

            /// <summary>
            /// Ten zeroed slots of history for each pressure stage.
            /// </summary>
            public decimal[] VacLeakHistory     = new decimal[10];
            public decimal[] LowLeakHistory     = new decimal[10];
            public decimal[] HighLeakHistory    = new decimal[10];

            /// <summary>
            /// StartKeyBit, StopKeyBit and DigitalInput1 all default to 96, the same value as the
            /// static DigitalInput1 (0x60). DigitalInput0 is 97, which matches 0x61.
            /// </summary>
            public int StartKeyBit      = 96;
            public int StopKeyBit       = 96;
            public int DigitalInput1    = 96;
            public int DigitalInput0    = 97;
            public long VacuumChannel   = 98;
            public long LowChannel      = 102;
            public long HighChannel     = 100;
            public long DPChannel       = 104;

            public string OperationStatus       = "nothing yet";
            public string SequenceText          = "";
            public bool DontCheckDuplication    = false;

            public string[] ProcessList     = new string[1];
            public int ProcessIndex         = 0;
            public string ReliefSolenoids   = "";
            public int ReliefIndex          = 0;

            public decimal AbsPreAverage    = 0;
            public decimal DpPreAverage     = 0;
            public decimal AbsAverage       = 0;
            public decimal DpAverage        = 0;
            public decimal AutoOffset       = 0;
            public bool AutoOffsetFlag      = true;
            public decimal DigitalGauge     = 0;

            public double DPGrow            = 0;
            public double ElapsedFactor     = 0;
            
            public bool ClampExist = false;
            public decimal GainCof = 58;

            /// <summary>
            /// Each sensor has a serial string and two (A2D X, Y) pairs. All four share the default
            /// X values 4608 and 22784, a span of 18176. Y spans 160000 for vacuum, low and high,
            /// and 100 for DP.
            /// </summary>
            public string VacSensorSerialNo = "0000000000";
            public decimal VacY1    = -100000;
            public decimal A2DVacX1 = 4608;
            public decimal VacY2    = 60000;
            public decimal A2DVacX2 = 22784;

            public string LowSensorSerialNo = "0000000000";
            public decimal LowY1    = -100000;
            public decimal A2DLowX1 = 4608;
            public decimal LowY2    = 60000;
            public decimal A2DLowX2 = 22784;

            public string HighSensorSerialNo = "0000000000";
            public decimal HighY1    = -100000;
            public decimal A2DHighX1 = 4608;
            public decimal HighY2    = 60000;
            public decimal A2DHighX2 = 22784;

            public string DPSensorSerialNo = "0000000000";
            public decimal DPY1    = 0;
            public decimal A2DDPX1 = 4608;
            public decimal DPY2    = 100;
            public decimal A2DDPX2 = 22784;
            /// <summary>
            /// "Null" is an ordinary string, not a null reference.
            /// </summary>
            public string SelectedCal = "Null";
            public bool Clamped = false;
            public bool isshowLeak = false;
            public decimal BottomLimit  = 0;
            public decimal TopLimit     = 0;

            public string Barcode = "";
            public string BarcodeID = "عبارت\u200Cخاص\u200Cاین\u200Cبارکد";
            public bool BarcodeTestStart  = false;
            public bool BarcodeNeedtoEnd  = false;
            public bool OneUseBarcode  = false;
            /// <summary>
            /// Inside LeakNozzel, an unqualified MarkEnable means this instance field, which
            /// defaults to false. It hides the static frmMain.MarkEnable, which defaults to true.
            /// </summary>
            public bool MarkEnable      = false;
            public decimal MarkLocationX= 0;
            public decimal MarkLocationY= 0;
        }
       

        /// <summary>
        /// The array holds one slot that stays null until a LeakNozzel is assigned, so reading
        /// Nozzels[0] members before then throws NullReferenceException.
        /// </summary>
        public static LeakNozzel[] Nozzels = new LeakNozzel[1];
        
        public static int ManufactureNozzel = 1;
        

        public static string LastArgument = "";
        public static string ComPort = "";
        /// <summary>
        /// The main port defaults to 57600 baud and the marker port (below) to 19200. Both are
        /// stored as long.
        /// </summary>
        public static long BaudRate = 57600;
        public static string SParity = "";
        public static string SHandshake = "";

        public static string ComPortMarker = "";
        public static long BaudRateMarker = 19200;
        public static string SParityMarker = "";
        public static string SHandshakeMarker = "";

        /// <summary>
        /// The carriage-return code, used to split incoming packets.
        /// </summary>
        public static byte Seperator = Return_char;

        //---------------------------communinication-flags------------
        public static string ThisUnitID = "03";
        /// <summary>
        /// ThisUnitID and TransmitterID are two-character strings, not numbers.
        /// </summary>
        public static string TransmitterID = "06";
        //-----------------------------------------------------
        public static int OnlineTimeout = 10;
        public static string apndstr = "";
        public static string oldBarcode = "";
        public static string SupervisorPass = "";
        public static string ManufacturePass = "";
        public static bool ManufactureLoaded = false;
        /// <summary>
        /// Application.StartupPath is read at static initialization, so this path points into the
        /// executable's folder.
        /// </summary>
        public static string RegressionLog = Application.StartupPath + "\\regressionLog.xls";
        public static int PreSamplesLength = 0;
        /// <summary>
        /// This static is separate from each LeakNozzel's own SamplesLength.
        /// </summary>
        public static int SamplesLength = 0;
        

        public static bool DisplayFloat = true;
        public static int DecimalPlace = 1;
        public static string CurrentSupervisorPass = "";

        public static int GoodStatus = 0;
        public static int BadStatus = 0;
        public static int WaitStatus = 0;
        public static int Relays = 0;
        public static int pastRelays = 0;
        /// <summary>
        /// Created without a sound source. It plays nothing until one is set.
        /// </summary>
        public static System.Media.SoundPlayer sndPlayer = new System.Media.SoundPlayer();
        /// <summary>
        /// Ends in "Leaks " with a trailing space and no file extension.
        /// </summary>
        public static string ReportFileName = Application.StartupPath + "\\Leak Report\\Leaks ";
        public static string ReportHeader = "";
        public static string ReportHeaderPast = "nothing now";
        public static string ManufactureName = "";
        public static string CompanyFontName = "";
        public static string MainCaption = "";
                
        /// <summary>
        /// Four decimal queues, named after consecutive channel pairs from 98 to 105.
        /// </summary>
        public static Queue<decimal> PLC9899     = new Queue<decimal>();
        public static Queue<decimal> PLC100101   = new Queue<decimal>();
        public static Queue<decimal> PLC102103   = new Queue<decimal>();
        public static Queue<decimal> PLC104105   = new Queue<decimal>();
        
        public static bool IsLinkedTests = false;
        /// <summary>
        /// Equal to 96 and 97, the same values as LeakNozzel's DigitalInput1 and DigitalInput0
        /// defaults.
        /// </summary>
        public static int DigitalInput1 = 0x60;
        public static int DigitalInput0 = 0x61;
        public static int RelaysAddress = 42;

        public static int VDigitalInput1 = 0;
        public static int VDigitalInput2 = 0;

        public static bool EXP_Enable = true;
        public static string SerialCharInputs = "";
        /// <summary>
        /// Starts as an empty array, not null, so Length is 0 and it can be enumerated safely.
        /// </summary>
        public static byte[] SerialByteInputs = new byte[0];

        public static string MarkerSerialCharInputs = "";

        /// <summary>
        /// One empty slot, with PacketsPointer at its only index, 0.
        /// </summary>
        public static string[] Packets = new string[1];
        public static int PacketsPointer = 0;
        public static string Status_Keys = "";
    
        /// <summary>
        /// Each buffer is 0xFFFF = 65535 bytes long, so valid indices run from 0 to 65534 and index
        /// 0xFFFF is out of range.
        /// </summary>
        public static byte[] PLC_RAM = new byte[0xFFFF];
        public static byte[] Marker_RAM = new byte[0xFFFF];
        public static byte[] Marker_FLACK_Memory = new byte[0xFFFF];
       

        /// <summary>
        /// 200 entries, indices 0 to 199, enough for channel numbers such as 98 to 105.
        /// </summary>
        public static decimal[] A2DCHANNEL = new decimal[200];
        
        /// <summary>
        /// The four values step by 2: 0x12, 0x14, 0x16, 0x18, which are 18, 20, 22 and 24.
        /// </summary>
        public static int CH98 = 0x12;
        public static int CH100 = 0x14;
        public static int CH102 = 0x16;
        public static int CH104 = 0x18;

        
        /// <summary>
        /// Limits and allowed leaks all start at zero and keep that value until assigned.
        /// </summary>
        public static decimal VacuumeLimit      = 0;
        public static decimal LowLimit          = 0;
        public static decimal HighBottomLimit   = 0;
        public static decimal HighTopLimit      = 0;

        public static decimal AllowedVacuumeLeak    = 0;
        public static decimal AllowedHighLeak       = 0;
        public static decimal AllowedLowLeak        = 0;
        public static decimal AllowedHolePressure   = 0;

        /// <summary>
        /// The step times are float, except DetectionTime, which is decimal.
        /// </summary>
        public static float GriperTime       = 0;
        public static float FixtureTime      = 0;
        public static float ChargeTime       = 0;
        public static float BalanceTime      = 0;
        public static decimal DetectionTime  = 0;
        public static float ReliefTime       = 0;
        public static float HoleCheckTime    = 0;

        /// <summary>
        /// Countdowns as plain ints: 5 and 9.
        /// </summary>
        public static int Shuttdown_TM   = 5;
        public static int BlinkTimer     = 9;
        public static bool BlinkFlag     = true;

        public static int L_Clampdely = 0;
        public static int R_Clampdely = 0;
        public static long Last_OK = 0;

        /// <summary>
        /// Each side pairs a sign flag, starting true, with its own counter.
        /// </summary>
        public static bool RRatioIsNeg      = true;
        public static int RRatioNegCounter  = 0;

        public static bool LRatioIsNeg      = true;
        public static int LRatioNegCounter  = 0;

        public static int AllowedWrongs     = 0;

        public static string ShutdownParam = "";
        public static int Burst = 30;
        public static string PressureUnit = "mmH2O";
        
        public static string ShtDwnFilePath = "";
        
        public static bool LTestStop    = false;
        public static bool RTestStop    = false;

        public static bool LeftisshowLeak      = false;
        public static bool RightisshowLeak     = false;

        /// <summary>
        /// Left panel origin (15, 10), size 172 wide by 200 high.
        /// </summary>
        public static int LeftXCoord    = 15;
        public static int LeftYCoord    = 10;
        public static int LeftHight     = 200;
        public static int LeftWidth     = 172;

        /// <summary>
        /// RightXCoord is 15 + 200 = 215. The other right-side values copy the left ones once, at
        /// initialization.
        /// </summary>
        public static int RightXCoord   = LeftXCoord + 200;
        public static int RightYCoord   = LeftYCoord;
        public static int RightHight    = LeftHight;
        public static int RightWidth    = LeftWidth;

        public static int FactoryIndex  = 0;
        /// <summary>
        /// A one-slot array, replaced whenever a whole configuration is assigned.
        /// </summary>
        public static string[] WholeConfig = new string[1];

        public static bool ShowAll                          = false;

        /// <summary>
        /// Both start at 0 before any window size is stored.
        /// </summary>
        public static int PastWinSizeX      = 0;
        public static int PastWinSizeY      = 0;
        #endregion
    }
}

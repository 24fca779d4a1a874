/*
 * Loads and saves the tester's settings as "key=value" lines, and provides the small text
 * conversions they need. LoadSetting reads each value from the shared WholeConfig array through
 * ReadArgument and puts it into static fields, into the four LeakNozzel objects and into form
 * controls. If any value fails to parse, LoadSetting starts over from config.bak and then from
 * gifnoc.ini. SaveSetting writes the same keys from the same fields into config.ini, then reloads
 * WholeConfig, so a key added to one method must be added to the other with the same name and text
 * format. DEC2BIN, ToHex and ToCharcter convert values between their in-memory form and their text
 * form in the file.
 */
using System;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;


namespace ValneVik
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Makes up to three attempts to parse the whole configuration. Each attempt reads every
        /// key again from whatever WholeConfig holds at that moment, so a later attempt overwrites
        /// all fields set by a failed one. The first exception from any parse ends the attempt, and
        /// the catch switches WholeConfig to the next file before retrying.
        /// </summary>
        public static void LoadSetting()
        {
            // Counts the attempts: 1 uses WholeConfig as it was when the method was called, 2 uses
            // config.bak and 3 uses gifnoc.ini. A successful pass sets i to 5, and the i++ at the
            // end of the loop body makes that 6, which ends the loop.
            int i = 1;
            while ( i < 4 )
            {
                try
                {
                    // decimal.Parse, int.Parse and float.Parse here use the current Windows
                    // culture, as do the ToString calls in SaveSetting. A file written with "." as
                    // the decimal mark can fail to parse under a culture that uses ",", and the
                    // error message in the catch points the user to that setting.
                    MarkerExtentX = decimal.Parse(ReadArgument("MarkerExtentX", "600"));
                    MarkerExtentY = decimal.Parse(ReadArgument("MarkerExtentY", "40"));
                    MarkerPixelsX = decimal.Parse(ReadArgument("MarkerPixelsX", "5000"));
                    MarkerPixelsY = decimal.Parse(ReadArgument("MarkerPixelsY", "350"));
                    // The marker panel is enabled only when the two extents add up to more than
                    // zero. With the defaults, 600 + 40 = 640 enables it. With both set to 0 the
                    // panel is disabled.
                    MarkerPanel.Enabled = ((MarkerExtentX + MarkerExtentY) > 0);

                    // This count is read and saved, but the array below is always created with
                    // four entries.
                    NozzelsQty = int.Parse(ReadArgument("NozzelsQty", "4"));

                    // Replaces the array on every attempt, so any nozzle data left by a failed
                    // pass is discarded rather than partly kept.
                    Nozzels = new LeakNozzel[4];
                    txtBarcode.Text = ReadArgument("Barcode" , "RalriTor Eng.Co.");

                    // Each per-nozzle key is prefixed with the 1-based index. The nozzle at index
                    // 0 reads "1StartKey", "1V1" and so on, up to "4..." for index 3. SaveSetting
                    // writes the same prefixes.
                    for (int I = 0; I < Nozzels.Length; I++)
                    {
                        Nozzels[I] = new LeakNozzel();

                        // The key masks are stored as base-2 text. For example "0101" gives 5 and
                        // the default "0000" gives 0. A character other than 0 or 1 throws
                        // FormatException, which ends this attempt. SaveSetting writes them back
                        // through DEC2BIN as 16 digits.
                        Nozzels[I].StartKeyBit = Convert.ToInt32(ReadArgument(((I + 1).ToString()) + "StartKey", "0000"), 2);
                        Nozzels[I].StopKeyBit = Convert.ToInt32(ReadArgument(((I + 1).ToString()) + "StopKey", "0000"), 2);
                        // The same default text is passed for all four nozzles, so the input and
                        // channel numbers can only differ between nozzles through values in the
                        // file.
                        Nozzels[I].DigitalInput1 = int.Parse(ReadArgument(((I + 1).ToString()) + "DigitalInput1", "96"));
                        Nozzels[I].DigitalInput0 = int.Parse(ReadArgument(((I + 1).ToString()) + "DigitalInput0", "97"));
                        Nozzels[I].VacuumChannel = int.Parse(ReadArgument(((I + 1).ToString()) + "VacuumChannel", "98"));
                        Nozzels[I].LowChannel = int.Parse(ReadArgument(((I + 1).ToString()) + "LowChannel", "100"));
                        Nozzels[I].HighChannel = int.Parse(ReadArgument(((I + 1).ToString()) + "HighChannel", "102"));
                        Nozzels[I].DPChannel = int.Parse(ReadArgument(((I + 1).ToString()) + "DPChannel", "104"));
                        // bool.Parse accepts "True" or "False" in any letter case, with
                        // surrounding spaces ignored. Any other text throws and sends LoadSetting
                        // to the next file.
                        Nozzels[I].ClampExist = bool.Parse(ReadArgument(((I + 1).ToString()) + "ClampExist", "False"));
                        Nozzels[I].AutoOffset = decimal.Parse(ReadArgument(((I + 1).ToString()) + "AutoOffset", "0"));
                        Nozzels[I].AutoOffsetFlag = bool.Parse(ReadArgument(((I + 1).ToString()) + "AutoOffsetFlag", "True"));
                        Nozzels[I].Enabled = bool.Parse(ReadArgument(((I + 1).ToString()) + "Enable", "True"));
                        Nozzels[I].ACShow = bool.Parse(ReadArgument(((I + 1).ToString()) + "ACShow", "True"));
                        Nozzels[I].ProxyStart = bool.Parse(ReadArgument(((I + 1).ToString()) + "ProxyStart", "False"));

                        // V1 to V9 use the same base-2 text form as the key masks and are saved
                        // through DEC2BIN, so only their low 16 bits survive a save and reload.
                        Nozzels[I].V1 = Convert.ToInt32(ReadArgument(((I + 1).ToString()) + "V1", "0"), 2);
                        Nozzels[I].V2 = Convert.ToInt32(ReadArgument(((I + 1).ToString()) + "V2", "0"), 2);
                        Nozzels[I].V3 = Convert.ToInt32(ReadArgument(((I + 1).ToString()) + "V3", "0"), 2);
                        Nozzels[I].V4 = Convert.ToInt32(ReadArgument(((I + 1).ToString()) + "V4", "0"), 2);                        

                        Nozzels[I].V5 = Convert.ToInt32(ReadArgument(((I + 1).ToString()) + "V5", "0"), 2);
                        Nozzels[I].V6 = Convert.ToInt32(ReadArgument(((I + 1).ToString()) + "V6", "0"), 2);
                        Nozzels[I].V7 = Convert.ToInt32(ReadArgument(((I + 1).ToString()) + "V7", "0"), 2);
                        Nozzels[I].V8 = Convert.ToInt32(ReadArgument(((I + 1).ToString()) + "V8", "0"), 2);
                        Nozzels[I].V9 = Convert.ToInt32(ReadArgument(((I + 1).ToString()) + "V9", "0"), 2);

                        // Sensor serial numbers are kept as plain text and never parsed, so any
                        // value is accepted.
                        Nozzels[I].VacSensorSerialNo = ReadArgument(((I + 1).ToString()) + "VacSensorSerialNo", "0000000000");
                        // Each sensor has two stored points, an A2D X value with its Y value. All
                        // four numbers must parse as decimals. The defaults differ per sensor: for
                        // vacuum, X=100 with Y=0 and X=1000 with Y=-7000.
                        Nozzels[I].VacY1 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "VacY1", "0"));
                        Nozzels[I].A2DVacX1 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "A2DVacX1", "100"));
                        Nozzels[I].VacY2 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "VacY2", "-7000"));
                        Nozzels[I].A2DVacX2 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "A2DVacX2", "1000"));

                        Nozzels[I].LowSensorSerialNo = ReadArgument(((I + 1).ToString()) + "LowSensorSerialNo", "0000000000");
                        Nozzels[I].LowY1 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "LowY1", "0"));
                        Nozzels[I].A2DLowX1 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "A2DLowX1", "100"));
                        Nozzels[I].LowY2 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "LowY2", "5000"));
                        Nozzels[I].A2DLowX2 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "A2DLowX2", "5000"));

                        Nozzels[I].HighSensorSerialNo = ReadArgument(((I + 1).ToString()) + "HighSensorSerialNo", "0000000000");
                        Nozzels[I].HighY1 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "HighY1", "0"));
                        Nozzels[I].A2DHighX1 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "A2DHighX1", "100"));
                        Nozzels[I].HighY2 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "HighY2", "50000"));
                        Nozzels[I].A2DHighX2 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "A2DHighX2", "50000"));
                        
                        // Unlike the other three sensors, every differential-pressure default is
                        // 0, so both of its default points are the same point.
                        Nozzels[I].DPSensorSerialNo = ReadArgument(((I + 1).ToString()) + "DPSensorSerialNo", "0000000000");
                        Nozzels[I].DPY1 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "DPY1", "0"));
                        Nozzels[I].A2DDPX1 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "A2DDPX1", "0"));
                        Nozzels[I].DPY2 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "DPY2", "0"));
                        Nozzels[I].A2DDPX2 = decimal.Parse(ReadArgument(((I + 1).ToString()) + "A2DDPX2", "0"));

                        // The leak coefficients default to 1 and the offsets to 0.
                        Nozzels[I].VacLeakCof = decimal.Parse(ReadArgument(((I + 1).ToString()) + "VacLeakCof", "1"));
                        Nozzels[I].LowLeakCof = decimal.Parse(ReadArgument(((I + 1).ToString()) + "LowLeakCof", "1"));
                        Nozzels[I].HighLeakCof = decimal.Parse(ReadArgument(((I + 1).ToString()) + "HighLeakCof", "1"));
                        Nozzels[I].VacLeakOff = decimal.Parse(ReadArgument(((I + 1).ToString()) + "VacLeakOff", "0"));
                        Nozzels[I].LowLeakOff = decimal.Parse(ReadArgument(((I + 1).ToString()) + "LowLeakOff", "0"));
                        Nozzels[I].HighLeakOff = decimal.Parse(ReadArgument(((I + 1).ToString()) + "HighLeakOff", "0"));
                        Nozzels[I].MarkEnable = bool.Parse(ReadArgument(((I + 1).ToString()) + "MarkEnable", "False"));
                        Nozzels[I].MarkLocationX = decimal.Parse(ReadArgument(((I + 1).ToString()) + "MarkLocationX", "1"));
                        Nozzels[I].MarkLocationY = decimal.Parse(ReadArgument(((I + 1).ToString()) + "MarkLocationY", "1"));

                        // BarcodeID is kept as text and defaults to an empty string.
                        Nozzels[I].BarcodeID = ReadArgument(((I + 1).ToString()) + "BarcodeID", "");
                        Nozzels[I].BarcodeTestStart = bool.Parse(ReadArgument(((I + 1).ToString()) + "BarcodeTestStart", "True"));
                        Nozzels[I].BarcodeNeedtoEnd = bool.Parse(ReadArgument(((I + 1).ToString()) + "BarcodeNeedtoEnd", "False"));
                        Nozzels[I].OneUseBarcode = bool.Parse(ReadArgument(((I + 1).ToString()) + "OneUseBarcode", "False"));
                        // Every nozzle starts with the barcode from the text box. With
                        // OneUseBarcode set, the next line clears it instead.
                        Nozzels[I].Barcode = txtBarcode.Text;
                        if (Nozzels[I].OneUseBarcode) Nozzels[I].Barcode = "";

                    }


                    // From here on, the settings are machine-wide rather than per nozzle.
                    MarkEnable = bool.Parse(ReadArgument("MarkEnable", "False"));
                    AlarmEnable = bool.Parse(ReadArgument("AlarmEnable", "True"));
                    NotifyEnable = bool.Parse(ReadArgument("NotifyEnable", "True"));
                    BlinkSignal = bool.Parse(ReadArgument("BlinkSignal", "True"));
                    ParkMarkerPen = bool.Parse(ReadArgument("ParkMarkerPen", "True"));
                    SerNoYekan = int.Parse(ReadArgument("SerNoYekan", "1"));
                    SerNoEnd = int.Parse(ReadArgument("SerNoEnd", "4"));
                    SerNoCount = int.Parse(ReadArgument("SerNoCount", "1"));
                    SerNoSpeed = int.Parse(ReadArgument("SerNoSpeed", "45"));


                    // The supervisor password is stored and read as plain text. ManufacturePass
                    // below is stored as hex.
                    CurrentSupervisorPass = ReadArgument("SPPass", "123");

                    ThisUnitID = ReadArgument("RID", "03");
                    TransmitterID = ReadArgument("TID", "66");

                    MainCaption = ReadArgument("MainCaption", "RalriTor Pnumatic Leak Tester PLT0699");

                    CompanyFontName = ReadArgument("CompFont", "Tahoma");
                    ManufactureName = ReadArgument("CompName", "شرکت مهندسی نمونه");
                    // The "0" prefix makes an empty value parse as 0 instead of throwing. For
                    // example "1" becomes "01", which is 1, and "" becomes "0", which is 0.
                    FactoryIndex = int.Parse("0"+ReadArgument("FactoryIndex", "1"));
                    PressureUnit = ReadArgument("PressureUnit", "mmH2O");

                    IsLinkedTests = bool.Parse(ReadArgument("Link", "False"));

                    // The part number and the OK/NOK counters go straight into text boxes without
                    // parsing. Whatever text is stored is shown as is, and SaveSetting writes it
                    // back as is.
                    txtPartNo.Text = ReadArgument("PartNo", "0");
                    txtSuccess.Text = ReadArgument("TodayOK", "0");
                    txtFail.Text = ReadArgument("TodayNOK", "0");

                    // Both lengths must be integers. A decimal text such as "100.5" throws.
                    PreSamplesLength = int.Parse(ReadArgument("PreSampleLength", "100"));
                    SamplesLength = int.Parse(ReadArgument("SamplesLength", "100"));
                    DisplayFloat = bool.Parse(ReadArgument("DisplayFloat", "True"));
                    EXP_Enable = bool.Parse(ReadArgument("EXP", "False"));
                    // The stored value is hex pairs decoded by ToCharcter. A pair that is not hex
                    // throws from there, which ends this attempt like any other parse failure.
                    ManufacturePass = ToCharcter(ReadArgument("ManufacturePass", "303030"));

                    // Each saved selection is replayed by clicking its button, in the order
                    // vacuum, low, high. SaveSetting writes these flags back by comparing each
                    // button's BackColor with ActiveTestColor.
                    if ( bool.Parse(ReadArgument("VacTestSelect", "False")) ) BtnVac.PerformClick();
                    if ( bool.Parse(ReadArgument("LowTestSelect", "False")) ) BtnLow.PerformClick();
                    if ( bool.Parse(ReadArgument("HighTestSelect", "False")) ) BtnHigh.PerformClick();

                    // The limit defaults follow the sign of their test: -4000 for vacuum, positive
                    // values for low and high.
                    VacuumeLimit = decimal.Parse(ReadArgument("VacLimit", "-4000"));
                    LowLimit = decimal.Parse(ReadArgument("LowLimit", "4000"));
                    HighBottomLimit = decimal.Parse(ReadArgument("HighBottomLimit", "40000"));
                    HighTopLimit = decimal.Parse(ReadArgument("HighTopLimit", "55000"));

                    // Port name, handshake and parity are kept as text. Only the two baud rates
                    // are parsed here, as long.
                    ComPort = ReadArgument("COM", "com1");
                    BaudRate = long.Parse(ReadArgument("BaudRate", "57600"));
                    SHandshake = ReadArgument("Handshake", "None");
                    SParity = ReadArgument("Parity", "None");


                    ComPortMarker = ReadArgument("COMMarker", "com2");
                    BaudRateMarker = long.Parse(ReadArgument("BaudRateMarker", "57600"));
                    SHandshakeMarker = ReadArgument("HandshakeMarker", "None");
                    SParityMarker = ReadArgument("ParityMarker", "None");
                    

                    // These times are floats, except DetectionTime, which is a decimal. "0.5"
                    // therefore depends on the culture's decimal mark in the same way as the other
                    // decimal values.
                    GriperTime = float.Parse(ReadArgument("GriperTime", "0.5"));
                    FixtureTime = float.Parse(ReadArgument("FixtureTime", "0.5"));
                    HoleCheckTime = float.Parse(ReadArgument("BlindHoleCheckTime", "1"));
                    ChargeTime = float.Parse(ReadArgument("ChargeTime", "1"));
                    BalanceTime = float.Parse(ReadArgument("BalanceTime", "7"));
                    DetectionTime = decimal.Parse(ReadArgument("DetectTime", "5"));
                    ReliefTime = float.Parse(ReadArgument("ReliefTime", "1"));

                    // The allowed leak defaults are written with a decimal point, so the decimal
                    // mark matters here too.
                    AllowedVacuumeLeak = decimal.Parse(ReadArgument("AllowedVacLeak", "3.0"));
                    AllowedHighLeak = decimal.Parse(ReadArgument("AllowedHighLeak", "3.0"));
                    AllowedLowLeak = decimal.Parse(ReadArgument("AllowedLowLeak", "3.0"));
                    AllowedHolePressure = decimal.Parse(ReadArgument("AllowedHolePressure", "25000"));

                    // The shutdown program path and its arguments are read as plain text and are
                    // not checked.
                    ShtDwnFilePath = ReadArgument("ShtDwnFilePath", "shutdown.exe");
                    ShutdownParam = ReadArgument("ShutdownParam", "-s -t 1");

                    AllowedWrongs = int.Parse(ReadArgument("AllowedWrongs", "400"));

                    Burst = int.Parse(ReadArgument("Burst", "40"));

                    DecimalPlace = int.Parse(ReadArgument("DecimalPlace", "1"));


                    // The company name is written with Encoding.Default, so characters that the
                    // ANSI code page cannot hold may come back as "?". When that happens, the name
                    // is read again from gifnoc.ini, and then the settings just read (config.ini
                    // or its fallback) are put back into WholeConfig for the rest of the program.
                    if (ManufactureName.Contains("?"))
                    {
                        // Keeps the array just read, so the lookup below can borrow WholeConfig
                        // and then return it unchanged.
                        string[] LoadedConfig = WholeConfig;

                        WholeConfig = File.ReadAllLines(Application.StartupPath + "\\gifnoc.ini", Encoding.Default);
                        ManufactureName = ReadArgument("CompName", "شرکت مهندسی نمونه");
                        WholeConfig = LoadedConfig;

                    }

                    // Marks success. After the i++ below, i is 6 and the loop ends.
                    i = 5;
                }
                catch ( Exception e )
                {
                    // Logs the failure and shows it to the user with LastArgument in angle
                    // brackets. The message is followed by advice in Persian and English to check
                    // the Windows number format.
                    GetLog("LoadSetting():\r\n<" + LastArgument + "> " + e.Message);
                    System.Windows.Forms.MessageBox.Show("LoadSetting():\r\n<" + LastArgument + "> " + e.Message + "\r\n\r\n(اگر فکر میکنید همه چیز درست است،\r\nلطفا فرمت اعداد در تنظیمات ویندوز را هم چک کنید)\r\nشاید علامت ممیز به شکل دیگری تعریف شده باشد.ا\r\n\r\nIf you think every thing is ok,\r\nYou need to check, Numbers Format in windows setting.!", "خطا در تفسیر پارامتر Error in translating a parameter.");
                    // First failure: switch to config.bak, which SaveSetting makes from the
                    // previous config.ini before each save, when there is one yet.
                    if ( i == 1 && File.Exists(Application.StartupPath + "\\config.bak") )
                    {
                        WholeConfig = File.ReadAllLines(Application.StartupPath + "\\config.bak", Encoding.Default);
                        GetLog("------------------Config.bak replaced.");
                    }
                    // Second failure: switch to gifnoc.ini, the last fallback, when it exists. A
                    // third failure has no further file to try.
                    if ( i == 2 && File.Exists(Application.StartupPath + "\\gifnoc.ini") )
                    {
                        WholeConfig = File.ReadAllLines(Application.StartupPath + "\\gifnoc.ini", Encoding.Default);
                        GetLog("------------------gifnoc.ini replaced.");
                    }
                }
                i++;
            }

            // Reached after a successful pass or after the third failed attempt, and the same line
            // is logged in both cases.
            GetLog("Settings Loaded successfuly.");
        }
        /// <summary>
        /// Writes every setting that LoadSetting reads back, under the same keys and in the same
        /// text forms. First, the current config.ini is copied over config.bak. Next, the whole
        /// text is built and written to config.$$$, which is then copied over config.ini. Finally,
        /// WholeConfig is reloaded from the new file. If config.ini does not exist, the first copy
        /// throws and nothing is written.
        /// </summary>
        public static void SaveSetting()
        {
            try
            {
                // This backup is the file that LoadSetting's second attempt falls back to.
                // Overwriting it on each save means it always holds the configuration from before
                // the latest save.
                File.Copy(Application.StartupPath + "\\config.ini", Application.StartupPath + "\\config.bak", true);
                Thread.Sleep(200);

                // Each line is "key=value" followed by CRLF, and the keys must match the names
                // used in LoadSetting. Numbers go through ToString in the current culture, as
                // LoadSetting parses them the same way.
                string ConfigText =
                      "PartNo=" + txtPartNo.Text + "\r\n"
                    + "Barcode=" + txtBarcode.Text + "\r\n"
                    + "MarkEnable=" + MarkEnable.ToString() + "\r\n"
                    + "AlarmEnable=" + AlarmEnable.ToString() + "\r\n"
                    + "NotifyEnable=" + NotifyEnable.ToString() + "\r\n"
                    + "BlinkSignal=" + BlinkSignal.ToString() + "\r\n"
                    + "ParkMarkerPen=" + ParkMarkerPen.ToString() + "\r\n"
                    + "SerNoYekan=" + SerNoYekan.ToString() + "\r\n"
                    + "SerNoEnd=" + SerNoEnd.ToString() + "\r\n"
                    + "SerNoCount=" + SerNoCount.ToString() + "\r\n"
                    + "SerNoSpeed=" + SerNoSpeed.ToString() + "\r\n"
                    + "SPPass=" + CurrentSupervisorPass + "\r\n"
                    + "RID=" + ThisUnitID + "\r\n"
                    + "TID=" + TransmitterID + "\r\n"
                    + "MarkerExtentX=" + MarkerExtentX.ToString() + "\r\n"
                    + "MarkerExtentY=" + MarkerExtentY.ToString() + "\r\n"
                    + "MarkerPixelsX=" + MarkerPixelsX.ToString() + "\r\n"
                    + "MarkerPixelsY=" + MarkerPixelsY.ToString() + "\r\n"
                    + "NozzelsQty=" + NozzelsQty.ToString() + "\r\n";
                

                // Writes one block per array entry, which is always four after LoadSetting,
                // whatever NozzelsQty holds. Each block starts with a dashed line and uses 1-based
                // prefixes, so index 2 writes "3StartKey".
                for (int i = 0; i < Nozzels.Length; i++)
                {
                    ConfigText +=
                        "-----------------------------------------\r\n"
                        + (i + 1).ToString() + "StartKey=" + DEC2BIN(Nozzels[i].StartKeyBit) + "\r\n"
                        + (i + 1).ToString() + "StopKey=" + DEC2BIN(Nozzels[i].StopKeyBit) + "\r\n"
                        + (i + 1).ToString() + "DigitalInput1=" + Nozzels[i].DigitalInput1.ToString() + "\r\n"
                        + (i + 1).ToString() + "DigitalInput0=" + Nozzels[i].DigitalInput0.ToString() + "\r\n"
                        + (i + 1).ToString() + "VacuumChannel=" + Nozzels[i].VacuumChannel.ToString() + "\r\n"
                        + (i + 1).ToString() + "LowChannel=" + Nozzels[i].LowChannel.ToString() + "\r\n"
                        + (i + 1).ToString() + "HighChannel=" + Nozzels[i].HighChannel.ToString() + "\r\n"
                        + (i + 1).ToString() + "DPChannel=" + Nozzels[i].DPChannel.ToString() + "\r\n"
                        + (i + 1).ToString() + "ClampExist=" + Nozzels[i].ClampExist.ToString() + "\r\n"
                        + (i + 1).ToString() + "AutoOffset=" + Nozzels[i].AutoOffset.ToString() + "\r\n"
                        + (i + 1).ToString() + "AutoOffsetFlag=" + Nozzels[i].AutoOffsetFlag.ToString() + "\r\n"
                        + (i + 1).ToString() + "Enable=" + Nozzels[i].Enabled.ToString() + "\r\n"
                        + (i + 1).ToString() + "ACShow=" + Nozzels[i].ACShow.ToString() + "\r\n"
                        + (i + 1).ToString() + "ProxyStart=" + Nozzels[i].ProxyStart.ToString() + "\r\n"
                        + "\r\n"
                        + (i + 1).ToString() + "V1=" + DEC2BIN(Nozzels[i].V1) + "\r\n"
                        + (i + 1).ToString() + "V2=" + DEC2BIN(Nozzels[i].V2) + "\r\n"
                        + (i + 1).ToString() + "V3=" + DEC2BIN(Nozzels[i].V3) + "\r\n"
                        + (i + 1).ToString() + "V4=" + DEC2BIN(Nozzels[i].V4) + "\r\n"
                        + (i + 1).ToString() + "V5=" + DEC2BIN(Nozzels[i].V5) + "\r\n"
                        + (i + 1).ToString() + "V6=" + DEC2BIN(Nozzels[i].V6) + "\r\n"
                        + (i + 1).ToString() + "V7=" + DEC2BIN(Nozzels[i].V7) + "\r\n"
                        + (i + 1).ToString() + "V8=" + DEC2BIN(Nozzels[i].V8) + "\r\n"
                        + (i + 1).ToString() + "V9=" + DEC2BIN(Nozzels[i].V9) + "\r\n"
                        + "\r\n"
                        + (i + 1).ToString() + "VacSensorSerialNo=" + Nozzels[i].VacSensorSerialNo + "\r\n"
                        + (i + 1).ToString() + "VacY1=" + Nozzels[i].VacY1.ToString() + "\r\n"
                        + (i + 1).ToString() + "A2DVacX1=" + Nozzels[i].A2DVacX1.ToString() + "\r\n"
                        + (i + 1).ToString() + "VacY2=" + Nozzels[i].VacY2.ToString() + "\r\n"
                        + (i + 1).ToString() + "A2DVacX2=" + Nozzels[i].A2DVacX2.ToString() + "\r\n"
                        + "\r\n"
                        + (i + 1).ToString() + "LowSensorSerialNo=" + Nozzels[i].LowSensorSerialNo + "\r\n"
                        + (i + 1).ToString() + "LowY1=" + Nozzels[i].LowY1.ToString() + "\r\n"
                        + (i + 1).ToString() + "A2DLowX1=" + Nozzels[i].A2DLowX1.ToString() + "\r\n"
                        + (i + 1).ToString() + "LowY2=" + Nozzels[i].LowY2.ToString() + "\r\n"
                        + (i + 1).ToString() + "A2DLowX2=" + Nozzels[i].A2DLowX2.ToString() + "\r\n"
                        + "\r\n"
                        + (i + 1).ToString() + "HighSensorSerialNo=" + Nozzels[i].HighSensorSerialNo + "\r\n"
                        + (i + 1).ToString() + "HighY1=" + Nozzels[i].HighY1.ToString() + "\r\n"
                        + (i + 1).ToString() + "A2DHighX1=" + Nozzels[i].A2DHighX1.ToString() + "\r\n"
                        + (i + 1).ToString() + "HighY2=" + Nozzels[i].HighY2.ToString() + "\r\n"
                        + (i + 1).ToString() + "A2DHighX2=" + Nozzels[i].A2DHighX2.ToString() + "\r\n"
                        + "\r\n"
                        + (i + 1).ToString() + "DPSensorSerialNo=" + Nozzels[i].DPSensorSerialNo + "\r\n"
                        + (i + 1).ToString() + "DPY1=" + Nozzels[i].DPY1.ToString() + "\r\n"
                        + (i + 1).ToString() + "A2DDPX1=" + Nozzels[i].A2DDPX1.ToString() + "\r\n"
                        + (i + 1).ToString() + "DPY2=" + Nozzels[i].DPY2.ToString() + "\r\n"
                        + (i + 1).ToString() + "A2DDPX2=" + Nozzels[i].A2DDPX2.ToString() + "\r\n"                        
                        + "\r\n"
                        + (i + 1).ToString() + "VacLeakCof=" + Nozzels[i].VacLeakCof.ToString() + "\r\n"
                        + (i + 1).ToString() + "LowLeakCof=" + Nozzels[i].LowLeakCof.ToString() + "\r\n"
                        + (i + 1).ToString() + "HighLeakCof=" + Nozzels[i].HighLeakCof.ToString() + "\r\n"
                        + (i + 1).ToString() + "VacLeakOff=" + Nozzels[i].VacLeakOff.ToString() + "\r\n"
                        + (i + 1).ToString() + "LowLeakOff=" + Nozzels[i].LowLeakOff.ToString() + "\r\n"
                        + (i + 1).ToString() + "HighLeakOff=" + Nozzels[i].HighLeakOff.ToString() + "\r\n"                        
                        + "\r\n"
                        + (i + 1).ToString() + "MarkEnable=" + Nozzels[i].MarkEnable.ToString() + "\r\n"
                        + (i + 1).ToString() + "MarkLocationX=" + Nozzels[i].MarkLocationX.ToString() + "\r\n"
                        + (i + 1).ToString() + "MarkLocationY=" + Nozzels[i].MarkLocationY.ToString() + "\r\n"
                        + (i + 1).ToString() + "BarcodeID=" + Nozzels[i].BarcodeID + "\r\n"
                        + (i + 1).ToString() + "BarcodeTestStart=" + Nozzels[i].BarcodeTestStart.ToString() + "\r\n"
                        + (i + 1).ToString() + "BarcodeNeedtoEnd=" + Nozzels[i].BarcodeNeedtoEnd.ToString() + "\r\n"
                        + (i + 1).ToString() + "OneUseBarcode=" + Nozzels[i].OneUseBarcode.ToString() + "\r\n";

                }


                // The machine-wide settings follow the nozzle blocks. ManufacturePass is written
                // through ToHex, so ToCharcter can decode it on the next load. The test selections
                // are written from the button colours.
                ConfigText += "-----------------------------------------\r\n"
                    + "MainCaption=" + MainCaption + "\r\n"
                    + "CompFont=" + CompanyFontName + "\r\n"
                    + "CompName=" + ManufactureName + "\r\n"
                    + "FactoryIndex=" + FactoryIndex.ToString() + "\r\n"
                    + "PressureUnit=" + PressureUnit + "\r\n"
                    + "Link=" + IsLinkedTests.ToString() + "\r\n"
                    + "TodayOK=" + txtSuccess.Text + "\r\n"
                    + "TodayNOK=" + txtFail.Text + "\r\n"
                    + "DisplayFloat=" + DisplayFloat.ToString() + "\r\n"
                    + "EXP=" + EXP_Enable.ToString() + "\r\n"
                    + "ManufacturePass=" + ToHex(ManufacturePass) + "\r\n"
                    + "-----------------------------------------\r\n"
                    + "-----------------------------------------\r\n"
                    + "VacLimit=" + VacuumeLimit.ToString() + "\r\n"
                    + "LowLimit=" + LowLimit.ToString() + "\r\n"
                    + "HighBottomLimit=" + HighBottomLimit.ToString() + "\r\n"
                    + "HighTopLimit=" + HighTopLimit.ToString() + "\r\n"
                    + "-----------------------------------------\r\n"
                    + "COM=" + ComPort + "\r\n"
                    + "BaudRate=" + BaudRate.ToString() + "\r\n"
                    + "Handshake=" + SHandshake + "\r\n"
                    + "Parity=" + SParity + "\r\n"
                    + "-----------------------------------------\r\n"
                    + "COMMarker=" + ComPortMarker + "\r\n"
                    + "BaudRateMarker=" + BaudRateMarker.ToString() + "\r\n"
                    + "HandshakeMarker=" + SHandshakeMarker + "\r\n"
                    + "ParityMarker=" + SParityMarker + "\r\n"
                    + "-----------------------------------------\r\n"
                    + "GriperTime=" + GriperTime.ToString() + "\r\n"
                    + "FixtureTime=" + FixtureTime.ToString() + "\r\n"
                    + "BlindHoleCheckTime=" + HoleCheckTime.ToString() + "\r\n"
                    + "ChargeTime=" + ChargeTime.ToString() + "\r\n"
                    + "BalanceTime=" + BalanceTime.ToString() + "\r\n"
                    + "DetectTime=" + DetectionTime.ToString() + "\r\n"
                    + "ReliefTime=" + ReliefTime.ToString() + "\r\n"
                    + "-----------------------------------------\r\n"
                    + "AllowedVacLeak=" + AllowedVacuumeLeak.ToString() + "\r\n"
                    + "AllowedLowLeak=" + AllowedLowLeak.ToString() + "\r\n"
                    + "AllowedHighLeak=" + AllowedHighLeak.ToString() + "\r\n"
                    + "AllowedHolePressure=" + AllowedHolePressure.ToString() + "\r\n"
                    + "-----------------------------------------\r\n"
                    + "VacTestSelect=" + (BtnVac.BackColor == ActiveTestColor).ToString() + "\r\n"
                    + "LowTestSelect=" + (BtnLow.BackColor == ActiveTestColor).ToString() + "\r\n"
                    + "HighTestSelect=" + (BtnHigh.BackColor == ActiveTestColor).ToString() + "\r\n"
                    + "-----------------------------------------\r\n"
                    + "PreSampleLength=" + PreSamplesLength.ToString() + "\r\n"
                    + "SamplesLength=" + SamplesLength.ToString() + "\r\n"
                    + "-----------------------------------------\r\n"
                    + "ShtDwnFilePath=" + ShtDwnFilePath + "\r\n"
                    + "ShutdownParam=" + ShutdownParam + "\r\n"
                    + "-----------------------------------------\r\n"
                    + "AllowedWrongs=" + AllowedWrongs.ToString() + "\r\n"
                    + "-----------------------------------------\r\n"
                    + "Burst=" + Burst.ToString() + "\r\n"
                    + "-----------------------------------------\r\n"
                    + "DecimalPlace=" + DecimalPlace.ToString() + "\r\n";

                // The old temporary file is deleted first, because AppendAllText would otherwise
                // add the new text after the old content.
                if(File.Exists(Application.StartupPath + "\\config.$$$"))File.Delete(Application.StartupPath + "\\config.$$$");
                File.AppendAllText(Application.StartupPath + "\\config.$$$", ConfigText, Encoding.Default);
                // config.ini is replaced only after the full text has been written to the
                // temporary file. A failure while building or writing the text leaves the previous
                // config.ini in place.
                File.Copy(Application.StartupPath + "\\config.$$$", Application.StartupPath + "\\config.ini", true);
                GetLog("Config.ini  saved.");

                // Reloading here lets later ReadArgument calls see the values just saved, without
                // restarting the program.
                WholeConfig = File.ReadAllLines(Application.StartupPath + "\\config.ini", Encoding.Default);
            }
            catch ( Exception e )
            {
                // Any failure in the backup, the write or the copy is logged and shown to the
                // user, and the method returns without rethrowing.
                GetLog(e.Message);
                System.Windows.Forms.MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + e.Message, ".__________.dEBUG NOTE 25 .__________.");
            }
        }

        /// <summary>
        /// Builds a fixed 16-digit base-2 string, most significant digit first. For example 5 gives
        /// "0000000000000101", and 65536 gives sixteen zeros because only the low 16 bits are kept.
        /// This is the form that Convert.ToInt32(text, 2) in LoadSetting reads back.
        /// </summary>
        public static string DEC2BIN(int DecimalDigit)
        {
            string BinResult = "";
            try
            {
                // Exactly 16 passes, so the result is always 16 characters, zero-padded on the
                // left.
                for ( int i = 0 ; i < 16 ; i++ )
                {
                    // Takes the lowest bit and puts it in front of the digits collected so far,
                    // then halves the number for the next bit. For 5: "1", then "01", then "101",
                    // then zeros.
                    BinResult = (DecimalDigit & 1).ToString() + BinResult;
                    DecimalDigit = DecimalDigit / 2;
                }
            }
            catch ( Exception e )
            {
                GetLog(e.Message);
                System.Windows.Forms.MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + e.Message, ".__________.dEBUG NOTE 34 .__________.");
            }
            return BinResult;
        }

        /// <summary>
        /// Turns each character into its code in lowercase hex, padded to two digits so that
        /// ToCharcter reads it back in pairs. For example "AB" gives "4142", and a code of 0x0A
        /// gives "0a".
        /// </summary>
        public static string ToHex(string strInput)
        {
            string TempStr = "";
            try
            {
                String StrInp = strInput;
                for ( int i = 0 ; i < StrInp.Length ; i++ )
                {
                    Char value = StrInp[i];
                    TempStr += ((int)value).ToString("x2");
                }
            }
            catch ( Exception e )
            {
                GetLog(e.Message);
                System.Windows.Forms.MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + e.Message, ".__________.dEBUG NOTE 28 .__________.");
            }
            return TempStr;
        }
        /// <summary>
        /// Reads the input as two-digit hex pairs and turns each pair into one character. For
        /// example "4142" gives "AB". With an odd length the last digit is ignored, and an empty
        /// input gives "". A pair that is not hex throws after its message, so LoadSetting falls
        /// back to the next settings file.
        /// </summary>
        public static string ToCharcter(string strInput)
        {
            string TempStr = "";
            try
            {
                string InpChar = "";
                for ( int i = 0 ; i < strInput.Length - 1 ; i = i + 2 )
                {
                    InpChar = strInput[i].ToString() + strInput[i + 1].ToString();
                    TempStr += Convert.ToChar(Convert.ToInt32(InpChar, 16)).ToString();
                }
            }
            catch ( Exception e )
            {
                GetLog(e.Message);
                System.Windows.Forms.MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + e.Message, ".__________.dEBUG NOTE 27 .__________.");
                throw;
            }
            return TempStr;
        }

        /// <summary>
        /// Adds up the low byte of each character code, keeps the last eight bits of the sum and
        /// returns them as uppercase hex. For example "AB" gives 65 + 66 = 131, which is "83". An
        /// empty string gives "0".
        /// </summary>
        public static string CheckSum(string InpStr)
        {
            int Result = 0;
            try
            {
                for ( int i = 0 ; i < InpStr.Length ; i++ )
                    Result += (byte)InpStr[i];
                // The mask keeps the sum within 0 to 255. For example a total of 300 becomes 44,
                // which is "2C".
                Result = Result & 0xff;
            }
            catch ( Exception e )
            {
                GetLog(e.Message);
                System.Windows.Forms.MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + e.Message, ".__________.dEBUG NOTE 1 .__________.");
            }
            // "X" adds no padding, so a sum below 16 gives one digit, for example 10 gives "A".
            return Result.ToString("X");
        }

        
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
        }


        /// <summary>
        /// Returns today's date in the Persian calendar as year/month/day, with month and day
        /// padded to two digits. If anything fails, the error is shown and an empty string is
        /// returned.
        /// </summary>
        public static string Get_PersianDate()
        {
            string Result = "";
            try
            {
                int yY, mM, dD;
                PersianCalendar ppcal = new PersianCalendar();
                // One reading of the clock, so year, month and day belong to the same instant.
                DateTime Now = DateTime.Now;

                yY = ppcal.GetYear(Now);
                mM = ppcal.GetMonth(Now);
                dD = ppcal.GetDayOfMonth(Now);
                Result = yY.ToString();
                // Pads single-digit months and days with a zero, so month 3 becomes "/03" and
                // month 11 stays "/11". Every result therefore has the same length for a
                // four-digit year.
                if (mM < 10) Result += "/0" + mM.ToString();
                else Result += "/" + mM.ToString();
                if (dD < 10) Result += "/0" + dD.ToString();
                else Result += "/" + dD.ToString();
            }
            catch ( Exception e )
            {
                GetLog(e.Message);
                System.Windows.Forms.MessageBox.Show(":لطفا این تصویر را ارسال کنید:\r\n\r\n" + e.Message, ".__________.dEBUG NOTE 2 .__________.");
            }
            return Result;
        }
    }
}

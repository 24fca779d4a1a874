using System.Windows.Forms;

namespace ValneVik.Forms
{
    public partial class frmManufacture : Form
    {
        /// <summary>
        /// Builds the service screen. Its controls are the static fields that frmManufacture.cs
        /// declares, so frmMain reaches them through the type.
        /// </summary>
        private void InitializeComponent()
        {
            components = new global::System.ComponentModel.Container();
            toolTip1 = new global::System.Windows.Forms.ToolTip(components);
            groupBox9 = new global::System.Windows.Forms.GroupBox();
            label13 = new global::System.Windows.Forms.Label();
            NUDNozzel = new global::System.Windows.Forms.NumericUpDown();
            CMBFactory = new global::System.Windows.Forms.ComboBox();
            PBPneumaticMap = new global::System.Windows.Forms.PictureBox();
            groupBox3 = new global::System.Windows.Forms.GroupBox();
            label25 = new global::System.Windows.Forms.Label();
            label26 = new global::System.Windows.Forms.Label();
            label27 = new global::System.Windows.Forms.Label();
            label28 = new global::System.Windows.Forms.Label();
            label29 = new global::System.Windows.Forms.Label();
            label30 = new global::System.Windows.Forms.Label();
            label31 = new global::System.Windows.Forms.Label();
            label32 = new global::System.Windows.Forms.Label();
            label38 = new global::System.Windows.Forms.Label();
            label33 = new global::System.Windows.Forms.Label();
            tbVacSerialNo = new global::System.Windows.Forms.TextBox();
            TxtVacPressure1 = new global::System.Windows.Forms.TextBox();
            TxtVacATD1 = new global::System.Windows.Forms.TextBox();
            TxtVacPressure2 = new global::System.Windows.Forms.TextBox();
            TxtVacATD2 = new global::System.Windows.Forms.TextBox();
            BtnVacAtd1 = new global::System.Windows.Forms.Button();
            BtnVacAtd2 = new global::System.Windows.Forms.Button();
            txtSensorCofV = new global::System.Windows.Forms.TextBox();
            txtSensorOffV = new global::System.Windows.Forms.TextBox();
            LblVacSensor = new global::System.Windows.Forms.Label();
            LblA2DVac = new global::System.Windows.Forms.Label();
            label34 = new global::System.Windows.Forms.Label();
            tbLowSerialNo = new global::System.Windows.Forms.TextBox();
            TxtLowPressure1 = new global::System.Windows.Forms.TextBox();
            TxtLowATD1 = new global::System.Windows.Forms.TextBox();
            TxtLowPressure2 = new global::System.Windows.Forms.TextBox();
            TxtLowATD2 = new global::System.Windows.Forms.TextBox();
            BtnLowAtd1 = new global::System.Windows.Forms.Button();
            BtnLowAtd2 = new global::System.Windows.Forms.Button();
            txtSensorCofL = new global::System.Windows.Forms.TextBox();
            txtSensorOffL = new global::System.Windows.Forms.TextBox();
            LblLowSensor = new global::System.Windows.Forms.Label();
            LblA2DLow = new global::System.Windows.Forms.Label();
            label36 = new global::System.Windows.Forms.Label();
            tbHighSerialNo = new global::System.Windows.Forms.TextBox();
            TxtHighPressure1 = new global::System.Windows.Forms.TextBox();
            TxtHighATD1 = new global::System.Windows.Forms.TextBox();
            TxtHighPressure2 = new global::System.Windows.Forms.TextBox();
            TxtHighATD2 = new global::System.Windows.Forms.TextBox();
            BtnHighAtd1 = new global::System.Windows.Forms.Button();
            BtnHighAtd2 = new global::System.Windows.Forms.Button();
            txtSensorCofH = new global::System.Windows.Forms.TextBox();
            txtSensorOffH = new global::System.Windows.Forms.TextBox();
            LblHighSensor = new global::System.Windows.Forms.Label();
            LblA2DHigh = new global::System.Windows.Forms.Label();
            label37 = new global::System.Windows.Forms.Label();
            tbDPSerialNo = new global::System.Windows.Forms.TextBox();
            TxtDpPressure1 = new global::System.Windows.Forms.TextBox();
            TxtDpATD1 = new global::System.Windows.Forms.TextBox();
            TxtDpPressure2 = new global::System.Windows.Forms.TextBox();
            TxtDpATD2 = new global::System.Windows.Forms.TextBox();
            BtnDpAtd1 = new global::System.Windows.Forms.Button();
            BtnDpAtd2 = new global::System.Windows.Forms.Button();
            txtDPCof = new global::System.Windows.Forms.TextBox();
            txtDPOff = new global::System.Windows.Forms.TextBox();
            LblDpSensor = new global::System.Windows.Forms.Label();
            LblA2DDp = new global::System.Windows.Forms.Label();
            groupBox7 = new global::System.Windows.Forms.GroupBox();
            label88 = new global::System.Windows.Forms.Label();
            label89 = new global::System.Windows.Forms.Label();
            label85 = new global::System.Windows.Forms.Label();
            txtVacLeakCof = new global::System.Windows.Forms.TextBox();
            txtVacLeakOff = new global::System.Windows.Forms.TextBox();
            label86 = new global::System.Windows.Forms.Label();
            txtLowLeakCof = new global::System.Windows.Forms.TextBox();
            txtLowLeakOff = new global::System.Windows.Forms.TextBox();
            label87 = new global::System.Windows.Forms.Label();
            txtHighLeakCof = new global::System.Windows.Forms.TextBox();
            txtHighLeakOff = new global::System.Windows.Forms.TextBox();
            groupBox1 = new global::System.Windows.Forms.GroupBox();
            label1 = new global::System.Windows.Forms.Label();
            txtVacLimit = new global::System.Windows.Forms.TextBox();
            label2 = new global::System.Windows.Forms.Label();
            txtLowLimit = new global::System.Windows.Forms.TextBox();
            label3 = new global::System.Windows.Forms.Label();
            txtHighBottomLimit = new global::System.Windows.Forms.TextBox();
            label4 = new global::System.Windows.Forms.Label();
            txtHighTopLimit = new global::System.Windows.Forms.TextBox();
            groupBox5 = new global::System.Windows.Forms.GroupBox();
            CBClamp = new global::System.Windows.Forms.CheckBox();
            CBACShow = new global::System.Windows.Forms.CheckBox();
            CBProxyStart = new global::System.Windows.Forms.CheckBox();
            CBAutoOffset = new global::System.Windows.Forms.CheckBox();
            label9 = new global::System.Windows.Forms.Label();
            TxtPreIntegral = new global::System.Windows.Forms.TextBox();
            label35 = new global::System.Windows.Forms.Label();
            txtIntegralRCof = new global::System.Windows.Forms.TextBox();
            label10 = new global::System.Windows.Forms.Label();
            NUDdecimalPlace = new global::System.Windows.Forms.NumericUpDown();
            label46 = new global::System.Windows.Forms.Label();
            TxtDP = new global::System.Windows.Forms.TextBox();
            label5 = new global::System.Windows.Forms.Label();
            cmbPressureUnit = new global::System.Windows.Forms.ComboBox();
            label47 = new global::System.Windows.Forms.Label();
            txtRecStr = new global::System.Windows.Forms.TextBox();
            groupBox2 = new global::System.Windows.Forms.GroupBox();
            label6 = new global::System.Windows.Forms.Label();
            cmbCOMS = new global::System.Windows.Forms.ComboBox();
            label7 = new global::System.Windows.Forms.Label();
            cmbBauds = new global::System.Windows.Forms.ComboBox();
            label8 = new global::System.Windows.Forms.Label();
            cmbHandShake = new global::System.Windows.Forms.ComboBox();
            cbRTs = new global::System.Windows.Forms.CheckBox();
            cbDtr = new global::System.Windows.Forms.CheckBox();
            groupBox4 = new global::System.Windows.Forms.GroupBox();
            label51 = new global::System.Windows.Forms.Label();
            cmbCOMSmarker = new global::System.Windows.Forms.ComboBox();
            label54 = new global::System.Windows.Forms.Label();
            cmbBaudsMarker = new global::System.Windows.Forms.ComboBox();
            label55 = new global::System.Windows.Forms.Label();
            cmbHandShakeMarker = new global::System.Windows.Forms.ComboBox();
            cbRTSmarker = new global::System.Windows.Forms.CheckBox();
            cbDTRmarker = new global::System.Windows.Forms.CheckBox();
            panel1 = new global::System.Windows.Forms.Panel();
            V1 = new global::System.Windows.Forms.Label();
            V2 = new global::System.Windows.Forms.Label();
            V3 = new global::System.Windows.Forms.Label();
            V4 = new global::System.Windows.Forms.Label();
            V5 = new global::System.Windows.Forms.Label();
            V6 = new global::System.Windows.Forms.Label();
            V7 = new global::System.Windows.Forms.Label();
            VClamp = new global::System.Windows.Forms.Label();
            FailLamp = new global::System.Windows.Forms.Label();
            LblGoodLed = new global::System.Windows.Forms.Label();
            LblBadLed = new global::System.Windows.Forms.Label();
            LblWaitLed = new global::System.Windows.Forms.Label();
            GBeeprom = new global::System.Windows.Forms.GroupBox();
            label11 = new global::System.Windows.Forms.Label();
            TBeepromAddress = new global::System.Windows.Forms.TextBox();
            label12 = new global::System.Windows.Forms.Label();
            TBeepromByte = new global::System.Windows.Forms.TextBox();
            BtnWriteFlash = new global::System.Windows.Forms.Button();
            PBCurve = new global::System.Windows.Forms.PictureBox();
            BtnOSK = new global::System.Windows.Forms.Button();
            LblGotoSupervisor = new global::System.Windows.Forms.Label();
            btnApply = new global::System.Windows.Forms.Button();
            BtnOK = new global::System.Windows.Forms.Button();
            btnClose = new global::System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // groupBox9
            // 
            groupBox9.Location = new global::System.Drawing.Point(5, 5);
            groupBox9.Name = "groupBox9";
            groupBox9.Size = new global::System.Drawing.Size(300, 220);
            groupBox9.Text = "پایانه Nozzle";
            Controls.Add(groupBox9);
            // 
            // label13
            // 
            label13.Location = new global::System.Drawing.Point(10, 25);
            label13.Name = "label13";
            label13.Size = new global::System.Drawing.Size(70, 20);
            label13.Text = "Nozzle";
            groupBox9.Controls.Add(label13);
            // 
            // NUDNozzel
            // 
            NUDNozzel.Location = new global::System.Drawing.Point(80, 22);
            NUDNozzel.Name = "NUDNozzel";
            NUDNozzel.Size = new global::System.Drawing.Size(60, 22);
            NUDNozzel.Minimum = new decimal(1);
            NUDNozzel.Maximum = new decimal(4);
            NUDNozzel.Value = new decimal(1);
            NUDNozzel.ValueChanged += new global::System.EventHandler(this.NUDNozzel_ValueChanged);
            groupBox9.Controls.Add(NUDNozzel);
            // 
            // CMBFactory
            // 
            CMBFactory.Location = new global::System.Drawing.Point(10, 52);
            CMBFactory.Name = "CMBFactory";
            CMBFactory.Size = new global::System.Drawing.Size(280, 22);
            CMBFactory.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            CMBFactory.Items.AddRange(new object[] { "1lia pneumatic map", "1diaco pneumatic map" });
            CMBFactory.SelectedIndexChanged += new global::System.EventHandler(this.CMBFactory_SelectedIndexChanged);
            groupBox9.Controls.Add(CMBFactory);
            // 
            // PBPneumaticMap
            // 
            PBPneumaticMap.Location = new global::System.Drawing.Point(10, 80);
            PBPneumaticMap.Name = "PBPneumaticMap";
            PBPneumaticMap.Size = new global::System.Drawing.Size(280, 130);
            PBPneumaticMap.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.Zoom;
            groupBox9.Controls.Add(PBPneumaticMap);
            // 
            // groupBox3
            // 
            groupBox3.Location = new global::System.Drawing.Point(310, 5);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new global::System.Drawing.Size(965, 220);
            groupBox3.Text = "کالیبراسیون حسگرها Sensors";
            Controls.Add(groupBox3);
            // 
            // label25
            // 
            label25.Location = new global::System.Drawing.Point(70, 18);
            label25.Name = "label25";
            label25.Size = new global::System.Drawing.Size(70, 32);
            label25.Text = "Serial No";
            groupBox3.Controls.Add(label25);
            // 
            // label26
            // 
            label26.Location = new global::System.Drawing.Point(165, 18);
            label26.Name = "label26";
            label26.Size = new global::System.Drawing.Size(70, 32);
            label26.Text = "Pressure 1";
            groupBox3.Controls.Add(label26);
            // 
            // label27
            // 
            label27.Location = new global::System.Drawing.Point(240, 18);
            label27.Name = "label27";
            label27.Size = new global::System.Drawing.Size(70, 32);
            label27.Text = "A2D 1";
            groupBox3.Controls.Add(label27);
            // 
            // label28
            // 
            label28.Location = new global::System.Drawing.Point(350, 18);
            label28.Name = "label28";
            label28.Size = new global::System.Drawing.Size(70, 32);
            label28.Text = "Pressure 2";
            groupBox3.Controls.Add(label28);
            // 
            // label29
            // 
            label29.Location = new global::System.Drawing.Point(425, 18);
            label29.Name = "label29";
            label29.Size = new global::System.Drawing.Size(70, 32);
            label29.Text = "A2D 2";
            groupBox3.Controls.Add(label29);
            // 
            // label30
            // 
            label30.Location = new global::System.Drawing.Point(535, 18);
            label30.Name = "label30";
            label30.Size = new global::System.Drawing.Size(70, 32);
            label30.Text = "Slope";
            groupBox3.Controls.Add(label30);
            // 
            // label31
            // 
            label31.Location = new global::System.Drawing.Point(610, 18);
            label31.Name = "label31";
            label31.Size = new global::System.Drawing.Size(70, 32);
            label31.Text = "Offset";
            groupBox3.Controls.Add(label31);
            // 
            // label32
            // 
            label32.Location = new global::System.Drawing.Point(705, 18);
            label32.Name = "label32";
            label32.Size = new global::System.Drawing.Size(170, 32);
            label32.Text = "Live";
            groupBox3.Controls.Add(label32);
            // 
            // label38
            // 
            label38.Location = new global::System.Drawing.Point(880, 18);
            label38.Name = "label38";
            label38.Size = new global::System.Drawing.Size(70, 32);
            label38.Text = "A2D";
            groupBox3.Controls.Add(label38);
            // 
            // label33
            // 
            label33.Location = new global::System.Drawing.Point(10, 58);
            label33.Name = "label33";
            label33.Size = new global::System.Drawing.Size(60, 20);
            label33.Text = "Vacuum";
            groupBox3.Controls.Add(label33);
            // 
            // tbVacSerialNo
            // 
            tbVacSerialNo.Location = new global::System.Drawing.Point(70, 55);
            tbVacSerialNo.Name = "tbVacSerialNo";
            tbVacSerialNo.Size = new global::System.Drawing.Size(90, 22);
            groupBox3.Controls.Add(tbVacSerialNo);
            // 
            // TxtVacPressure1
            // 
            TxtVacPressure1.Location = new global::System.Drawing.Point(165, 55);
            TxtVacPressure1.Name = "TxtVacPressure1";
            TxtVacPressure1.Size = new global::System.Drawing.Size(70, 22);
            TxtVacPressure1.TextChanged += new global::System.EventHandler(this.TxtVacPressure1_TextChanged);
            groupBox3.Controls.Add(TxtVacPressure1);
            // 
            // TxtVacATD1
            // 
            TxtVacATD1.Location = new global::System.Drawing.Point(240, 55);
            TxtVacATD1.Name = "TxtVacATD1";
            TxtVacATD1.Size = new global::System.Drawing.Size(70, 22);
            TxtVacATD1.TextChanged += new global::System.EventHandler(this.TxtVacATD1_TextChanged);
            groupBox3.Controls.Add(TxtVacATD1);
            // 
            // TxtVacPressure2
            // 
            TxtVacPressure2.Location = new global::System.Drawing.Point(350, 55);
            TxtVacPressure2.Name = "TxtVacPressure2";
            TxtVacPressure2.Size = new global::System.Drawing.Size(70, 22);
            TxtVacPressure2.TextChanged += new global::System.EventHandler(this.TxtVacPressure2_TextChanged);
            groupBox3.Controls.Add(TxtVacPressure2);
            // 
            // TxtVacATD2
            // 
            TxtVacATD2.Location = new global::System.Drawing.Point(425, 55);
            TxtVacATD2.Name = "TxtVacATD2";
            TxtVacATD2.Size = new global::System.Drawing.Size(70, 22);
            TxtVacATD2.TextChanged += new global::System.EventHandler(this.TxtVacATD2_TextChanged);
            groupBox3.Controls.Add(TxtVacATD2);
            // 
            // BtnVacAtd1
            // 
            BtnVacAtd1.Location = new global::System.Drawing.Point(312, 54);
            BtnVacAtd1.Name = "BtnVacAtd1";
            BtnVacAtd1.Size = new global::System.Drawing.Size(35, 24);
            BtnVacAtd1.Text = "<";
            BtnVacAtd1.Click += new global::System.EventHandler(this.BtnVacAtd1_Click);
            groupBox3.Controls.Add(BtnVacAtd1);
            // 
            // BtnVacAtd2
            // 
            BtnVacAtd2.Location = new global::System.Drawing.Point(497, 54);
            BtnVacAtd2.Name = "BtnVacAtd2";
            BtnVacAtd2.Size = new global::System.Drawing.Size(35, 24);
            BtnVacAtd2.Text = "<";
            BtnVacAtd2.Click += new global::System.EventHandler(this.BtnVacAtd2_Click);
            groupBox3.Controls.Add(BtnVacAtd2);
            // 
            // txtSensorCofV
            // 
            txtSensorCofV.Location = new global::System.Drawing.Point(535, 55);
            txtSensorCofV.Name = "txtSensorCofV";
            txtSensorCofV.Size = new global::System.Drawing.Size(70, 22);
            txtSensorCofV.KeyUp += new global::System.Windows.Forms.KeyEventHandler(this.txtSensorCofRV_KeyUp);
            groupBox3.Controls.Add(txtSensorCofV);
            // 
            // txtSensorOffV
            // 
            txtSensorOffV.Location = new global::System.Drawing.Point(610, 55);
            txtSensorOffV.Name = "txtSensorOffV";
            txtSensorOffV.Size = new global::System.Drawing.Size(90, 22);
            txtSensorOffV.Click += new global::System.EventHandler(this.txtSensorOffRV_Click);
            txtSensorOffV.KeyUp += new global::System.Windows.Forms.KeyEventHandler(this.txtSensorOffRV_KeyUp);
            groupBox3.Controls.Add(txtSensorOffV);
            // 
            // LblVacSensor
            // 
            LblVacSensor.Location = new global::System.Drawing.Point(705, 58);
            LblVacSensor.Name = "LblVacSensor";
            LblVacSensor.Size = new global::System.Drawing.Size(170, 20);
            LblVacSensor.Text = "Vacuum =";
            groupBox3.Controls.Add(LblVacSensor);
            // 
            // LblA2DVac
            // 
            LblA2DVac.Location = new global::System.Drawing.Point(880, 58);
            LblA2DVac.Name = "LblA2DVac";
            LblA2DVac.Size = new global::System.Drawing.Size(80, 20);
            LblA2DVac.Text = "0";
            groupBox3.Controls.Add(LblA2DVac);
            // 
            // label34
            // 
            label34.Location = new global::System.Drawing.Point(10, 98);
            label34.Name = "label34";
            label34.Size = new global::System.Drawing.Size(60, 20);
            label34.Text = "Low";
            groupBox3.Controls.Add(label34);
            // 
            // tbLowSerialNo
            // 
            tbLowSerialNo.Location = new global::System.Drawing.Point(70, 95);
            tbLowSerialNo.Name = "tbLowSerialNo";
            tbLowSerialNo.Size = new global::System.Drawing.Size(90, 22);
            groupBox3.Controls.Add(tbLowSerialNo);
            // 
            // TxtLowPressure1
            // 
            TxtLowPressure1.Location = new global::System.Drawing.Point(165, 95);
            TxtLowPressure1.Name = "TxtLowPressure1";
            TxtLowPressure1.Size = new global::System.Drawing.Size(70, 22);
            TxtLowPressure1.TextChanged += new global::System.EventHandler(this.TxtLowPressure1_TextChanged);
            groupBox3.Controls.Add(TxtLowPressure1);
            // 
            // TxtLowATD1
            // 
            TxtLowATD1.Location = new global::System.Drawing.Point(240, 95);
            TxtLowATD1.Name = "TxtLowATD1";
            TxtLowATD1.Size = new global::System.Drawing.Size(70, 22);
            TxtLowATD1.TextChanged += new global::System.EventHandler(this.TxtLowATD1_TextChanged);
            groupBox3.Controls.Add(TxtLowATD1);
            // 
            // TxtLowPressure2
            // 
            TxtLowPressure2.Location = new global::System.Drawing.Point(350, 95);
            TxtLowPressure2.Name = "TxtLowPressure2";
            TxtLowPressure2.Size = new global::System.Drawing.Size(70, 22);
            TxtLowPressure2.TextChanged += new global::System.EventHandler(this.TxtLowPressure2_TextChanged);
            groupBox3.Controls.Add(TxtLowPressure2);
            // 
            // TxtLowATD2
            // 
            TxtLowATD2.Location = new global::System.Drawing.Point(425, 95);
            TxtLowATD2.Name = "TxtLowATD2";
            TxtLowATD2.Size = new global::System.Drawing.Size(70, 22);
            TxtLowATD2.TextChanged += new global::System.EventHandler(this.TxtLowATD2_TextChanged);
            groupBox3.Controls.Add(TxtLowATD2);
            // 
            // BtnLowAtd1
            // 
            BtnLowAtd1.Location = new global::System.Drawing.Point(312, 94);
            BtnLowAtd1.Name = "BtnLowAtd1";
            BtnLowAtd1.Size = new global::System.Drawing.Size(35, 24);
            BtnLowAtd1.Text = "<";
            BtnLowAtd1.Click += new global::System.EventHandler(this.BtnLowAtd1_Click);
            groupBox3.Controls.Add(BtnLowAtd1);
            // 
            // BtnLowAtd2
            // 
            BtnLowAtd2.Location = new global::System.Drawing.Point(497, 94);
            BtnLowAtd2.Name = "BtnLowAtd2";
            BtnLowAtd2.Size = new global::System.Drawing.Size(35, 24);
            BtnLowAtd2.Text = "<";
            BtnLowAtd2.Click += new global::System.EventHandler(this.BtnLowAtd2_Click);
            groupBox3.Controls.Add(BtnLowAtd2);
            // 
            // txtSensorCofL
            // 
            txtSensorCofL.Location = new global::System.Drawing.Point(535, 95);
            txtSensorCofL.Name = "txtSensorCofL";
            txtSensorCofL.Size = new global::System.Drawing.Size(70, 22);
            txtSensorCofL.KeyUp += new global::System.Windows.Forms.KeyEventHandler(this.txtSensorCofRL_KeyUp);
            groupBox3.Controls.Add(txtSensorCofL);
            // 
            // txtSensorOffL
            // 
            txtSensorOffL.Location = new global::System.Drawing.Point(610, 95);
            txtSensorOffL.Name = "txtSensorOffL";
            txtSensorOffL.Size = new global::System.Drawing.Size(90, 22);
            txtSensorOffL.Click += new global::System.EventHandler(this.txtSensorOffRL_Click);
            txtSensorOffL.KeyUp += new global::System.Windows.Forms.KeyEventHandler(this.txtSensorOffRL_KeyUp);
            groupBox3.Controls.Add(txtSensorOffL);
            // 
            // LblLowSensor
            // 
            LblLowSensor.Location = new global::System.Drawing.Point(705, 98);
            LblLowSensor.Name = "LblLowSensor";
            LblLowSensor.Size = new global::System.Drawing.Size(170, 20);
            LblLowSensor.Text = "Low =";
            groupBox3.Controls.Add(LblLowSensor);
            // 
            // LblA2DLow
            // 
            LblA2DLow.Location = new global::System.Drawing.Point(880, 98);
            LblA2DLow.Name = "LblA2DLow";
            LblA2DLow.Size = new global::System.Drawing.Size(80, 20);
            LblA2DLow.Text = "0";
            groupBox3.Controls.Add(LblA2DLow);
            // 
            // label36
            // 
            label36.Location = new global::System.Drawing.Point(10, 138);
            label36.Name = "label36";
            label36.Size = new global::System.Drawing.Size(60, 20);
            label36.Text = "High";
            groupBox3.Controls.Add(label36);
            // 
            // tbHighSerialNo
            // 
            tbHighSerialNo.Location = new global::System.Drawing.Point(70, 135);
            tbHighSerialNo.Name = "tbHighSerialNo";
            tbHighSerialNo.Size = new global::System.Drawing.Size(90, 22);
            groupBox3.Controls.Add(tbHighSerialNo);
            // 
            // TxtHighPressure1
            // 
            TxtHighPressure1.Location = new global::System.Drawing.Point(165, 135);
            TxtHighPressure1.Name = "TxtHighPressure1";
            TxtHighPressure1.Size = new global::System.Drawing.Size(70, 22);
            TxtHighPressure1.TextChanged += new global::System.EventHandler(this.TxtHighPressure1_TextChanged);
            groupBox3.Controls.Add(TxtHighPressure1);
            // 
            // TxtHighATD1
            // 
            TxtHighATD1.Location = new global::System.Drawing.Point(240, 135);
            TxtHighATD1.Name = "TxtHighATD1";
            TxtHighATD1.Size = new global::System.Drawing.Size(70, 22);
            TxtHighATD1.TextChanged += new global::System.EventHandler(this.TxtHighATD1_TextChanged);
            groupBox3.Controls.Add(TxtHighATD1);
            // 
            // TxtHighPressure2
            // 
            TxtHighPressure2.Location = new global::System.Drawing.Point(350, 135);
            TxtHighPressure2.Name = "TxtHighPressure2";
            TxtHighPressure2.Size = new global::System.Drawing.Size(70, 22);
            TxtHighPressure2.TextChanged += new global::System.EventHandler(this.TxtHighPressure2_TextChanged);
            groupBox3.Controls.Add(TxtHighPressure2);
            // 
            // TxtHighATD2
            // 
            TxtHighATD2.Location = new global::System.Drawing.Point(425, 135);
            TxtHighATD2.Name = "TxtHighATD2";
            TxtHighATD2.Size = new global::System.Drawing.Size(70, 22);
            TxtHighATD2.TextChanged += new global::System.EventHandler(this.TxtHighATD2_TextChanged);
            groupBox3.Controls.Add(TxtHighATD2);
            // 
            // BtnHighAtd1
            // 
            BtnHighAtd1.Location = new global::System.Drawing.Point(312, 134);
            BtnHighAtd1.Name = "BtnHighAtd1";
            BtnHighAtd1.Size = new global::System.Drawing.Size(35, 24);
            BtnHighAtd1.Text = "<";
            BtnHighAtd1.Click += new global::System.EventHandler(this.BtnHighAtd1_Click);
            groupBox3.Controls.Add(BtnHighAtd1);
            // 
            // BtnHighAtd2
            // 
            BtnHighAtd2.Location = new global::System.Drawing.Point(497, 134);
            BtnHighAtd2.Name = "BtnHighAtd2";
            BtnHighAtd2.Size = new global::System.Drawing.Size(35, 24);
            BtnHighAtd2.Text = "<";
            BtnHighAtd2.Click += new global::System.EventHandler(this.BtnHighAtd2_Click);
            groupBox3.Controls.Add(BtnHighAtd2);
            // 
            // txtSensorCofH
            // 
            txtSensorCofH.Location = new global::System.Drawing.Point(535, 135);
            txtSensorCofH.Name = "txtSensorCofH";
            txtSensorCofH.Size = new global::System.Drawing.Size(70, 22);
            txtSensorCofH.KeyUp += new global::System.Windows.Forms.KeyEventHandler(this.txtSensorCofRH_KeyUp);
            groupBox3.Controls.Add(txtSensorCofH);
            // 
            // txtSensorOffH
            // 
            txtSensorOffH.Location = new global::System.Drawing.Point(610, 135);
            txtSensorOffH.Name = "txtSensorOffH";
            txtSensorOffH.Size = new global::System.Drawing.Size(90, 22);
            txtSensorOffH.Click += new global::System.EventHandler(this.txtSensorOffRH_Click);
            txtSensorOffH.KeyUp += new global::System.Windows.Forms.KeyEventHandler(this.txtSensorOffRH_KeyUp);
            groupBox3.Controls.Add(txtSensorOffH);
            // 
            // LblHighSensor
            // 
            LblHighSensor.Location = new global::System.Drawing.Point(705, 138);
            LblHighSensor.Name = "LblHighSensor";
            LblHighSensor.Size = new global::System.Drawing.Size(170, 20);
            LblHighSensor.Text = "High =";
            groupBox3.Controls.Add(LblHighSensor);
            // 
            // LblA2DHigh
            // 
            LblA2DHigh.Location = new global::System.Drawing.Point(880, 138);
            LblA2DHigh.Name = "LblA2DHigh";
            LblA2DHigh.Size = new global::System.Drawing.Size(80, 20);
            LblA2DHigh.Text = "0";
            groupBox3.Controls.Add(LblA2DHigh);
            // 
            // label37
            // 
            label37.Location = new global::System.Drawing.Point(10, 178);
            label37.Name = "label37";
            label37.Size = new global::System.Drawing.Size(60, 20);
            label37.Text = "DP";
            groupBox3.Controls.Add(label37);
            // 
            // tbDPSerialNo
            // 
            tbDPSerialNo.Location = new global::System.Drawing.Point(70, 175);
            tbDPSerialNo.Name = "tbDPSerialNo";
            tbDPSerialNo.Size = new global::System.Drawing.Size(90, 22);
            groupBox3.Controls.Add(tbDPSerialNo);
            // 
            // TxtDpPressure1
            // 
            TxtDpPressure1.Location = new global::System.Drawing.Point(165, 175);
            TxtDpPressure1.Name = "TxtDpPressure1";
            TxtDpPressure1.Size = new global::System.Drawing.Size(70, 22);
            TxtDpPressure1.TextChanged += new global::System.EventHandler(this.TxtDpPressure1_TextChanged);
            groupBox3.Controls.Add(TxtDpPressure1);
            // 
            // TxtDpATD1
            // 
            TxtDpATD1.Location = new global::System.Drawing.Point(240, 175);
            TxtDpATD1.Name = "TxtDpATD1";
            TxtDpATD1.Size = new global::System.Drawing.Size(70, 22);
            TxtDpATD1.TextChanged += new global::System.EventHandler(this.TxtDpATD1_TextChanged);
            groupBox3.Controls.Add(TxtDpATD1);
            // 
            // TxtDpPressure2
            // 
            TxtDpPressure2.Location = new global::System.Drawing.Point(350, 175);
            TxtDpPressure2.Name = "TxtDpPressure2";
            TxtDpPressure2.Size = new global::System.Drawing.Size(70, 22);
            TxtDpPressure2.TextChanged += new global::System.EventHandler(this.TxtDpPressure2_TextChanged);
            groupBox3.Controls.Add(TxtDpPressure2);
            // 
            // TxtDpATD2
            // 
            TxtDpATD2.Location = new global::System.Drawing.Point(425, 175);
            TxtDpATD2.Name = "TxtDpATD2";
            TxtDpATD2.Size = new global::System.Drawing.Size(70, 22);
            TxtDpATD2.TextChanged += new global::System.EventHandler(this.TxtDpATD2_TextChanged);
            groupBox3.Controls.Add(TxtDpATD2);
            // 
            // BtnDpAtd1
            // 
            BtnDpAtd1.Location = new global::System.Drawing.Point(312, 174);
            BtnDpAtd1.Name = "BtnDpAtd1";
            BtnDpAtd1.Size = new global::System.Drawing.Size(35, 24);
            BtnDpAtd1.Text = "<";
            BtnDpAtd1.Click += new global::System.EventHandler(this.BtnDpAtd1_Click);
            groupBox3.Controls.Add(BtnDpAtd1);
            // 
            // BtnDpAtd2
            // 
            BtnDpAtd2.Location = new global::System.Drawing.Point(497, 174);
            BtnDpAtd2.Name = "BtnDpAtd2";
            BtnDpAtd2.Size = new global::System.Drawing.Size(35, 24);
            BtnDpAtd2.Text = "<";
            BtnDpAtd2.Click += new global::System.EventHandler(this.BtnDpAtd2_Click);
            groupBox3.Controls.Add(BtnDpAtd2);
            // 
            // txtDPCof
            // 
            txtDPCof.Location = new global::System.Drawing.Point(535, 175);
            txtDPCof.Name = "txtDPCof";
            txtDPCof.Size = new global::System.Drawing.Size(70, 22);
            txtDPCof.Click += new global::System.EventHandler(this.txtRDPCof_Click);
            groupBox3.Controls.Add(txtDPCof);
            // 
            // txtDPOff
            // 
            txtDPOff.Location = new global::System.Drawing.Point(610, 175);
            txtDPOff.Name = "txtDPOff";
            txtDPOff.Size = new global::System.Drawing.Size(90, 22);
            groupBox3.Controls.Add(txtDPOff);
            // 
            // LblDpSensor
            // 
            LblDpSensor.Location = new global::System.Drawing.Point(705, 178);
            LblDpSensor.Name = "LblDpSensor";
            LblDpSensor.Size = new global::System.Drawing.Size(170, 20);
            LblDpSensor.Text = "DP =";
            groupBox3.Controls.Add(LblDpSensor);
            // 
            // LblA2DDp
            // 
            LblA2DDp.Location = new global::System.Drawing.Point(880, 178);
            LblA2DDp.Name = "LblA2DDp";
            LblA2DDp.Size = new global::System.Drawing.Size(80, 20);
            LblA2DDp.Text = "0";
            groupBox3.Controls.Add(LblA2DDp);
            // 
            // groupBox7
            // 
            groupBox7.Location = new global::System.Drawing.Point(5, 230);
            groupBox7.Name = "groupBox7";
            groupBox7.Size = new global::System.Drawing.Size(300, 130);
            groupBox7.Text = "ضرایب نشتی Leak factors";
            Controls.Add(groupBox7);
            // 
            // label88
            // 
            label88.Location = new global::System.Drawing.Point(80, 18);
            label88.Name = "label88";
            label88.Size = new global::System.Drawing.Size(100, 18);
            label88.Text = "Gain";
            groupBox7.Controls.Add(label88);
            // 
            // label89
            // 
            label89.Location = new global::System.Drawing.Point(190, 18);
            label89.Name = "label89";
            label89.Size = new global::System.Drawing.Size(100, 18);
            label89.Text = "Offset";
            groupBox7.Controls.Add(label89);
            // 
            // label85
            // 
            label85.Location = new global::System.Drawing.Point(10, 43);
            label85.Name = "label85";
            label85.Size = new global::System.Drawing.Size(65, 20);
            label85.Text = "Vacuum";
            groupBox7.Controls.Add(label85);
            // 
            // txtVacLeakCof
            // 
            txtVacLeakCof.Location = new global::System.Drawing.Point(80, 40);
            txtVacLeakCof.Name = "txtVacLeakCof";
            txtVacLeakCof.Size = new global::System.Drawing.Size(100, 22);
            groupBox7.Controls.Add(txtVacLeakCof);
            // 
            // txtVacLeakOff
            // 
            txtVacLeakOff.Location = new global::System.Drawing.Point(190, 40);
            txtVacLeakOff.Name = "txtVacLeakOff";
            txtVacLeakOff.Size = new global::System.Drawing.Size(100, 22);
            groupBox7.Controls.Add(txtVacLeakOff);
            // 
            // label86
            // 
            label86.Location = new global::System.Drawing.Point(10, 71);
            label86.Name = "label86";
            label86.Size = new global::System.Drawing.Size(65, 20);
            label86.Text = "Low";
            groupBox7.Controls.Add(label86);
            // 
            // txtLowLeakCof
            // 
            txtLowLeakCof.Location = new global::System.Drawing.Point(80, 68);
            txtLowLeakCof.Name = "txtLowLeakCof";
            txtLowLeakCof.Size = new global::System.Drawing.Size(100, 22);
            groupBox7.Controls.Add(txtLowLeakCof);
            // 
            // txtLowLeakOff
            // 
            txtLowLeakOff.Location = new global::System.Drawing.Point(190, 68);
            txtLowLeakOff.Name = "txtLowLeakOff";
            txtLowLeakOff.Size = new global::System.Drawing.Size(100, 22);
            groupBox7.Controls.Add(txtLowLeakOff);
            // 
            // label87
            // 
            label87.Location = new global::System.Drawing.Point(10, 99);
            label87.Name = "label87";
            label87.Size = new global::System.Drawing.Size(65, 20);
            label87.Text = "High";
            groupBox7.Controls.Add(label87);
            // 
            // txtHighLeakCof
            // 
            txtHighLeakCof.Location = new global::System.Drawing.Point(80, 96);
            txtHighLeakCof.Name = "txtHighLeakCof";
            txtHighLeakCof.Size = new global::System.Drawing.Size(100, 22);
            groupBox7.Controls.Add(txtHighLeakCof);
            // 
            // txtHighLeakOff
            // 
            txtHighLeakOff.Location = new global::System.Drawing.Point(190, 96);
            txtHighLeakOff.Name = "txtHighLeakOff";
            txtHighLeakOff.Size = new global::System.Drawing.Size(100, 22);
            groupBox7.Controls.Add(txtHighLeakOff);
            // 
            // groupBox1
            // 
            groupBox1.Location = new global::System.Drawing.Point(310, 230);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new global::System.Drawing.Size(300, 130);
            groupBox1.Text = "محدوده فشار Limits";
            Controls.Add(groupBox1);
            // 
            // label1
            // 
            label1.Location = new global::System.Drawing.Point(10, 23);
            label1.Name = "label1";
            label1.Size = new global::System.Drawing.Size(150, 20);
            label1.Text = "Vacuum limit";
            groupBox1.Controls.Add(label1);
            // 
            // txtVacLimit
            // 
            txtVacLimit.Location = new global::System.Drawing.Point(170, 20);
            txtVacLimit.Name = "txtVacLimit";
            txtVacLimit.Size = new global::System.Drawing.Size(120, 22);
            groupBox1.Controls.Add(txtVacLimit);
            // 
            // label2
            // 
            label2.Location = new global::System.Drawing.Point(10, 49);
            label2.Name = "label2";
            label2.Size = new global::System.Drawing.Size(150, 20);
            label2.Text = "Low limit";
            groupBox1.Controls.Add(label2);
            // 
            // txtLowLimit
            // 
            txtLowLimit.Location = new global::System.Drawing.Point(170, 46);
            txtLowLimit.Name = "txtLowLimit";
            txtLowLimit.Size = new global::System.Drawing.Size(120, 22);
            groupBox1.Controls.Add(txtLowLimit);
            // 
            // label3
            // 
            label3.Location = new global::System.Drawing.Point(10, 75);
            label3.Name = "label3";
            label3.Size = new global::System.Drawing.Size(150, 20);
            label3.Text = "High bottom limit";
            groupBox1.Controls.Add(label3);
            // 
            // txtHighBottomLimit
            // 
            txtHighBottomLimit.Location = new global::System.Drawing.Point(170, 72);
            txtHighBottomLimit.Name = "txtHighBottomLimit";
            txtHighBottomLimit.Size = new global::System.Drawing.Size(120, 22);
            groupBox1.Controls.Add(txtHighBottomLimit);
            // 
            // label4
            // 
            label4.Location = new global::System.Drawing.Point(10, 101);
            label4.Name = "label4";
            label4.Size = new global::System.Drawing.Size(150, 20);
            label4.Text = "High top limit";
            groupBox1.Controls.Add(label4);
            // 
            // txtHighTopLimit
            // 
            txtHighTopLimit.Location = new global::System.Drawing.Point(170, 98);
            txtHighTopLimit.Name = "txtHighTopLimit";
            txtHighTopLimit.Size = new global::System.Drawing.Size(120, 22);
            groupBox1.Controls.Add(txtHighTopLimit);
            // 
            // groupBox5
            // 
            groupBox5.Location = new global::System.Drawing.Point(615, 230);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new global::System.Drawing.Size(660, 130);
            groupBox5.Text = "تنظیمات Options";
            Controls.Add(groupBox5);
            // 
            // CBClamp
            // 
            CBClamp.Location = new global::System.Drawing.Point(10, 20);
            CBClamp.Name = "CBClamp";
            CBClamp.Size = new global::System.Drawing.Size(120, 22);
            CBClamp.Text = "Clamp";
            groupBox5.Controls.Add(CBClamp);
            // 
            // CBACShow
            // 
            CBACShow.Location = new global::System.Drawing.Point(10, 45);
            CBACShow.Name = "CBACShow";
            CBACShow.Size = new global::System.Drawing.Size(120, 22);
            CBACShow.Text = "AC show";
            groupBox5.Controls.Add(CBACShow);
            // 
            // CBProxyStart
            // 
            CBProxyStart.Location = new global::System.Drawing.Point(10, 70);
            CBProxyStart.Name = "CBProxyStart";
            CBProxyStart.Size = new global::System.Drawing.Size(120, 22);
            CBProxyStart.Text = "Proxy start";
            groupBox5.Controls.Add(CBProxyStart);
            // 
            // CBAutoOffset
            // 
            CBAutoOffset.Location = new global::System.Drawing.Point(10, 95);
            CBAutoOffset.Name = "CBAutoOffset";
            CBAutoOffset.Size = new global::System.Drawing.Size(120, 22);
            CBAutoOffset.Text = "Auto offset";
            CBAutoOffset.CheckedChanged += new global::System.EventHandler(this.CBAutoOffset_CheckedChanged);
            groupBox5.Controls.Add(CBAutoOffset);
            // 
            // label9
            // 
            label9.Location = new global::System.Drawing.Point(140, 23);
            label9.Name = "label9";
            label9.Size = new global::System.Drawing.Size(110, 20);
            label9.Text = "Pre samples";
            groupBox5.Controls.Add(label9);
            // 
            // TxtPreIntegral
            // 
            TxtPreIntegral.Location = new global::System.Drawing.Point(250, 20);
            TxtPreIntegral.Name = "TxtPreIntegral";
            TxtPreIntegral.Size = new global::System.Drawing.Size(70, 22);
            groupBox5.Controls.Add(TxtPreIntegral);
            // 
            // label35
            // 
            label35.Location = new global::System.Drawing.Point(140, 49);
            label35.Name = "label35";
            label35.Size = new global::System.Drawing.Size(110, 20);
            label35.Text = "Samples";
            groupBox5.Controls.Add(label35);
            // 
            // txtIntegralRCof
            // 
            txtIntegralRCof.Location = new global::System.Drawing.Point(250, 46);
            txtIntegralRCof.Name = "txtIntegralRCof";
            txtIntegralRCof.Size = new global::System.Drawing.Size(70, 22);
            groupBox5.Controls.Add(txtIntegralRCof);
            // 
            // label10
            // 
            label10.Location = new global::System.Drawing.Point(140, 75);
            label10.Name = "label10";
            label10.Size = new global::System.Drawing.Size(110, 20);
            label10.Text = "Decimal places";
            groupBox5.Controls.Add(label10);
            // 
            // NUDdecimalPlace
            // 
            NUDdecimalPlace.Location = new global::System.Drawing.Point(250, 72);
            NUDdecimalPlace.Name = "NUDdecimalPlace";
            NUDdecimalPlace.Size = new global::System.Drawing.Size(70, 22);
            NUDdecimalPlace.Maximum = new decimal(6);
            groupBox5.Controls.Add(NUDdecimalPlace);
            // 
            // label46
            // 
            label46.Location = new global::System.Drawing.Point(340, 23);
            label46.Name = "label46";
            label46.Size = new global::System.Drawing.Size(60, 20);
            label46.Text = "DP";
            groupBox5.Controls.Add(label46);
            // 
            // TxtDP
            // 
            TxtDP.Location = new global::System.Drawing.Point(400, 20);
            TxtDP.Name = "TxtDP";
            TxtDP.Size = new global::System.Drawing.Size(100, 22);
            groupBox5.Controls.Add(TxtDP);
            // 
            // label5
            // 
            label5.Location = new global::System.Drawing.Point(340, 49);
            label5.Name = "label5";
            label5.Size = new global::System.Drawing.Size(60, 20);
            label5.Text = "Unit";
            groupBox5.Controls.Add(label5);
            // 
            // cmbPressureUnit
            // 
            cmbPressureUnit.Location = new global::System.Drawing.Point(400, 46);
            cmbPressureUnit.Name = "cmbPressureUnit";
            cmbPressureUnit.Size = new global::System.Drawing.Size(100, 22);
            groupBox5.Controls.Add(cmbPressureUnit);
            // 
            // label47
            // 
            label47.Location = new global::System.Drawing.Point(140, 101);
            label47.Name = "label47";
            label47.Size = new global::System.Drawing.Size(110, 20);
            label47.Text = "Last packet";
            groupBox5.Controls.Add(label47);
            // 
            // txtRecStr
            // 
            txtRecStr.Location = new global::System.Drawing.Point(250, 98);
            txtRecStr.Name = "txtRecStr";
            txtRecStr.Size = new global::System.Drawing.Size(400, 22);
            groupBox5.Controls.Add(txtRecStr);
            // 
            // groupBox2
            // 
            groupBox2.Location = new global::System.Drawing.Point(5, 365);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new global::System.Drawing.Size(300, 130);
            groupBox2.Text = "پورت تستر Tester port";
            Controls.Add(groupBox2);
            // 
            // label6
            // 
            label6.Location = new global::System.Drawing.Point(10, 23);
            label6.Name = "label6";
            label6.Size = new global::System.Drawing.Size(80, 20);
            label6.Text = "Port";
            groupBox2.Controls.Add(label6);
            // 
            // cmbCOMS
            // 
            cmbCOMS.Location = new global::System.Drawing.Point(90, 20);
            cmbCOMS.Name = "cmbCOMS";
            cmbCOMS.Size = new global::System.Drawing.Size(200, 22);
            groupBox2.Controls.Add(cmbCOMS);
            // 
            // label7
            // 
            label7.Location = new global::System.Drawing.Point(10, 49);
            label7.Name = "label7";
            label7.Size = new global::System.Drawing.Size(80, 20);
            label7.Text = "Baud rate";
            groupBox2.Controls.Add(label7);
            // 
            // cmbBauds
            // 
            cmbBauds.Location = new global::System.Drawing.Point(90, 46);
            cmbBauds.Name = "cmbBauds";
            cmbBauds.Size = new global::System.Drawing.Size(100, 22);
            cmbBauds.Items.AddRange(new object[] { "9600", "19200", "38400", "57600", "115200" });
            groupBox2.Controls.Add(cmbBauds);
            // 
            // label8
            // 
            label8.Location = new global::System.Drawing.Point(10, 75);
            label8.Name = "label8";
            label8.Size = new global::System.Drawing.Size(80, 20);
            label8.Text = "Handshake";
            groupBox2.Controls.Add(label8);
            // 
            // cmbHandShake
            // 
            cmbHandShake.Location = new global::System.Drawing.Point(90, 72);
            cmbHandShake.Name = "cmbHandShake";
            cmbHandShake.Size = new global::System.Drawing.Size(200, 22);
            cmbHandShake.Items.AddRange(new object[] { "None", "XOnXOff", "RequestToSend", "RequestToSendXOnXOff" });
            groupBox2.Controls.Add(cmbHandShake);
            // 
            // cbRTs
            // 
            cbRTs.Location = new global::System.Drawing.Point(90, 100);
            cbRTs.Name = "cbRTs";
            cbRTs.Size = new global::System.Drawing.Size(60, 22);
            cbRTs.Text = "RTS";
            cbRTs.CheckedChanged += new global::System.EventHandler(this.cbRTs_CheckedChanged);
            groupBox2.Controls.Add(cbRTs);
            // 
            // cbDtr
            // 
            cbDtr.Location = new global::System.Drawing.Point(160, 100);
            cbDtr.Name = "cbDtr";
            cbDtr.Size = new global::System.Drawing.Size(60, 22);
            cbDtr.Text = "DTR";
            cbDtr.CheckedChanged += new global::System.EventHandler(this.cbDtr_CheckedChanged);
            groupBox2.Controls.Add(cbDtr);
            // 
            // groupBox4
            // 
            groupBox4.Location = new global::System.Drawing.Point(310, 365);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new global::System.Drawing.Size(300, 130);
            groupBox4.Text = "پورت حکاک Marker port";
            Controls.Add(groupBox4);
            // 
            // label51
            // 
            label51.Location = new global::System.Drawing.Point(10, 23);
            label51.Name = "label51";
            label51.Size = new global::System.Drawing.Size(80, 20);
            label51.Text = "Port";
            groupBox4.Controls.Add(label51);
            // 
            // cmbCOMSmarker
            // 
            cmbCOMSmarker.Location = new global::System.Drawing.Point(90, 20);
            cmbCOMSmarker.Name = "cmbCOMSmarker";
            cmbCOMSmarker.Size = new global::System.Drawing.Size(200, 22);
            groupBox4.Controls.Add(cmbCOMSmarker);
            // 
            // label54
            // 
            label54.Location = new global::System.Drawing.Point(10, 49);
            label54.Name = "label54";
            label54.Size = new global::System.Drawing.Size(80, 20);
            label54.Text = "Baud rate";
            groupBox4.Controls.Add(label54);
            // 
            // cmbBaudsMarker
            // 
            cmbBaudsMarker.Location = new global::System.Drawing.Point(90, 46);
            cmbBaudsMarker.Name = "cmbBaudsMarker";
            cmbBaudsMarker.Size = new global::System.Drawing.Size(100, 22);
            cmbBaudsMarker.Items.AddRange(new object[] { "9600", "19200", "38400", "57600", "115200" });
            groupBox4.Controls.Add(cmbBaudsMarker);
            // 
            // label55
            // 
            label55.Location = new global::System.Drawing.Point(10, 75);
            label55.Name = "label55";
            label55.Size = new global::System.Drawing.Size(80, 20);
            label55.Text = "Handshake";
            groupBox4.Controls.Add(label55);
            // 
            // cmbHandShakeMarker
            // 
            cmbHandShakeMarker.Location = new global::System.Drawing.Point(90, 72);
            cmbHandShakeMarker.Name = "cmbHandShakeMarker";
            cmbHandShakeMarker.Size = new global::System.Drawing.Size(200, 22);
            cmbHandShakeMarker.Items.AddRange(new object[] { "None", "XOnXOff", "RequestToSend", "RequestToSendXOnXOff" });
            groupBox4.Controls.Add(cmbHandShakeMarker);
            // 
            // cbRTSmarker
            // 
            cbRTSmarker.Location = new global::System.Drawing.Point(90, 100);
            cbRTSmarker.Name = "cbRTSmarker";
            cbRTSmarker.Size = new global::System.Drawing.Size(60, 22);
            cbRTSmarker.Text = "RTS";
            cbRTSmarker.CheckedChanged += new global::System.EventHandler(this.cbRTSmarker_CheckedChanged);
            groupBox4.Controls.Add(cbRTSmarker);
            // 
            // cbDTRmarker
            // 
            cbDTRmarker.Location = new global::System.Drawing.Point(160, 100);
            cbDTRmarker.Name = "cbDTRmarker";
            cbDTRmarker.Size = new global::System.Drawing.Size(60, 22);
            cbDTRmarker.Text = "DTR";
            cbDTRmarker.CheckedChanged += new global::System.EventHandler(this.cbDTRmarker_CheckedChanged);
            groupBox4.Controls.Add(cbDTRmarker);
            // 
            // panel1
            // 
            panel1.Location = new global::System.Drawing.Point(615, 370);
            panel1.Name = "panel1";
            panel1.Size = new global::System.Drawing.Size(660, 125);
            panel1.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            Controls.Add(panel1);
            // 
            // V1
            // 
            V1.Location = new global::System.Drawing.Point(10, 10);
            V1.Name = "V1";
            V1.Size = new global::System.Drawing.Size(65, 40);
            V1.Text = "V1";
            V1.BackColor = global::System.Drawing.Color.DimGray;
            V1.ForeColor = global::System.Drawing.Color.White;
            V1.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            V1.Click += new global::System.EventHandler(this.V1_Click);
            panel1.Controls.Add(V1);
            // 
            // V2
            // 
            V2.Location = new global::System.Drawing.Point(81, 10);
            V2.Name = "V2";
            V2.Size = new global::System.Drawing.Size(65, 40);
            V2.Text = "V2";
            V2.BackColor = global::System.Drawing.Color.DimGray;
            V2.ForeColor = global::System.Drawing.Color.White;
            V2.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            V2.Click += new global::System.EventHandler(this.V2_Click);
            panel1.Controls.Add(V2);
            // 
            // V3
            // 
            V3.Location = new global::System.Drawing.Point(152, 10);
            V3.Name = "V3";
            V3.Size = new global::System.Drawing.Size(65, 40);
            V3.Text = "V3";
            V3.BackColor = global::System.Drawing.Color.DimGray;
            V3.ForeColor = global::System.Drawing.Color.White;
            V3.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            V3.Click += new global::System.EventHandler(this.V3_Click);
            panel1.Controls.Add(V3);
            // 
            // V4
            // 
            V4.Location = new global::System.Drawing.Point(223, 10);
            V4.Name = "V4";
            V4.Size = new global::System.Drawing.Size(65, 40);
            V4.Text = "V4";
            V4.BackColor = global::System.Drawing.Color.DimGray;
            V4.ForeColor = global::System.Drawing.Color.White;
            V4.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            V4.Click += new global::System.EventHandler(this.V4_Click);
            panel1.Controls.Add(V4);
            // 
            // V5
            // 
            V5.Location = new global::System.Drawing.Point(294, 10);
            V5.Name = "V5";
            V5.Size = new global::System.Drawing.Size(65, 40);
            V5.Text = "V5";
            V5.BackColor = global::System.Drawing.Color.DimGray;
            V5.ForeColor = global::System.Drawing.Color.White;
            V5.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            V5.Click += new global::System.EventHandler(this.V5_Click);
            panel1.Controls.Add(V5);
            // 
            // V6
            // 
            V6.Location = new global::System.Drawing.Point(365, 10);
            V6.Name = "V6";
            V6.Size = new global::System.Drawing.Size(65, 40);
            V6.Text = "V6";
            V6.BackColor = global::System.Drawing.Color.DimGray;
            V6.ForeColor = global::System.Drawing.Color.White;
            V6.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            V6.Click += new global::System.EventHandler(this.V6_Click);
            panel1.Controls.Add(V6);
            // 
            // V7
            // 
            V7.Location = new global::System.Drawing.Point(436, 10);
            V7.Name = "V7";
            V7.Size = new global::System.Drawing.Size(65, 40);
            V7.Text = "V7";
            V7.BackColor = global::System.Drawing.Color.DimGray;
            V7.ForeColor = global::System.Drawing.Color.White;
            V7.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            V7.Click += new global::System.EventHandler(this.V7_Click);
            panel1.Controls.Add(V7);
            // 
            // VClamp
            // 
            VClamp.Location = new global::System.Drawing.Point(507, 10);
            VClamp.Name = "VClamp";
            VClamp.Size = new global::System.Drawing.Size(65, 40);
            VClamp.Text = "Clamp";
            VClamp.BackColor = global::System.Drawing.Color.DimGray;
            VClamp.ForeColor = global::System.Drawing.Color.White;
            VClamp.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            VClamp.Click += new global::System.EventHandler(this.VClamp_Click);
            panel1.Controls.Add(VClamp);
            // 
            // FailLamp
            // 
            FailLamp.Location = new global::System.Drawing.Point(578, 10);
            FailLamp.Name = "FailLamp";
            FailLamp.Size = new global::System.Drawing.Size(65, 40);
            FailLamp.Text = "Fail lamp";
            FailLamp.BackColor = global::System.Drawing.Color.DimGray;
            FailLamp.ForeColor = global::System.Drawing.Color.White;
            FailLamp.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            FailLamp.Click += new global::System.EventHandler(this.FailLamp_Click);
            panel1.Controls.Add(FailLamp);
            // 
            // LblGoodLed
            // 
            LblGoodLed.Location = new global::System.Drawing.Point(10, 70);
            LblGoodLed.Name = "LblGoodLed";
            LblGoodLed.Size = new global::System.Drawing.Size(65, 40);
            LblGoodLed.Text = "Good";
            LblGoodLed.BackColor = global::System.Drawing.Color.DimGray;
            LblGoodLed.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            LblGoodLed.Click += new global::System.EventHandler(this.LblGoodLed_Click);
            panel1.Controls.Add(LblGoodLed);
            // 
            // LblBadLed
            // 
            LblBadLed.Location = new global::System.Drawing.Point(81, 70);
            LblBadLed.Name = "LblBadLed";
            LblBadLed.Size = new global::System.Drawing.Size(65, 40);
            LblBadLed.Text = "Reject";
            LblBadLed.BackColor = global::System.Drawing.Color.DimGray;
            LblBadLed.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            LblBadLed.Click += new global::System.EventHandler(this.LblBadLed_Click);
            panel1.Controls.Add(LblBadLed);
            // 
            // LblWaitLed
            // 
            LblWaitLed.Location = new global::System.Drawing.Point(152, 70);
            LblWaitLed.Name = "LblWaitLed";
            LblWaitLed.Size = new global::System.Drawing.Size(65, 40);
            LblWaitLed.Text = "Wait";
            LblWaitLed.BackColor = global::System.Drawing.Color.DimGray;
            LblWaitLed.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            LblWaitLed.Click += new global::System.EventHandler(this.LblWaitLed_Click);
            panel1.Controls.Add(LblWaitLed);
            // 
            // GBeeprom
            // 
            GBeeprom.Location = new global::System.Drawing.Point(5, 500);
            GBeeprom.Name = "GBeeprom";
            GBeeprom.Size = new global::System.Drawing.Size(300, 100);
            GBeeprom.Text = "EEPROM";
            Controls.Add(GBeeprom);
            // 
            // label11
            // 
            label11.Location = new global::System.Drawing.Point(10, 23);
            label11.Name = "label11";
            label11.Size = new global::System.Drawing.Size(80, 20);
            label11.Text = "Address";
            GBeeprom.Controls.Add(label11);
            // 
            // TBeepromAddress
            // 
            TBeepromAddress.Location = new global::System.Drawing.Point(90, 20);
            TBeepromAddress.Name = "TBeepromAddress";
            TBeepromAddress.Size = new global::System.Drawing.Size(80, 22);
            GBeeprom.Controls.Add(TBeepromAddress);
            // 
            // label12
            // 
            label12.Location = new global::System.Drawing.Point(10, 49);
            label12.Name = "label12";
            label12.Size = new global::System.Drawing.Size(80, 20);
            label12.Text = "Byte";
            GBeeprom.Controls.Add(label12);
            // 
            // TBeepromByte
            // 
            TBeepromByte.Location = new global::System.Drawing.Point(90, 46);
            TBeepromByte.Name = "TBeepromByte";
            TBeepromByte.Size = new global::System.Drawing.Size(80, 22);
            GBeeprom.Controls.Add(TBeepromByte);
            // 
            // BtnWriteFlash
            // 
            BtnWriteFlash.Location = new global::System.Drawing.Point(180, 20);
            BtnWriteFlash.Name = "BtnWriteFlash";
            BtnWriteFlash.Size = new global::System.Drawing.Size(110, 48);
            BtnWriteFlash.Text = "Write";
            BtnWriteFlash.Click += new global::System.EventHandler(this.BtnWriteFlash_Click);
            GBeeprom.Controls.Add(BtnWriteFlash);
            // 
            // PBCurve
            // 
            PBCurve.Location = new global::System.Drawing.Point(310, 500);
            PBCurve.Name = "PBCurve";
            PBCurve.Size = new global::System.Drawing.Size(965, 260);
            PBCurve.Image = global::ValneVik.Properties.Resources.BlankW;
            PBCurve.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            PBCurve.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            Controls.Add(PBCurve);
            // 
            // BtnOSK
            // 
            BtnOSK.Location = new global::System.Drawing.Point(5, 610);
            BtnOSK.Name = "BtnOSK";
            BtnOSK.Size = new global::System.Drawing.Size(145, 35);
            BtnOSK.Text = "صفحه کلید OSK";
            BtnOSK.Click += new global::System.EventHandler(this.BtnOSK_Click);
            Controls.Add(BtnOSK);
            // 
            // LblGotoSupervisor
            // 
            LblGotoSupervisor.Location = new global::System.Drawing.Point(155, 618);
            LblGotoSupervisor.Name = "LblGotoSupervisor";
            LblGotoSupervisor.Size = new global::System.Drawing.Size(150, 20);
            LblGotoSupervisor.Text = "تنظیمات Setup ...";
            LblGotoSupervisor.ForeColor = global::System.Drawing.Color.Blue;
            LblGotoSupervisor.Click += new global::System.EventHandler(this.LblGotoSupervisor_Click);
            Controls.Add(LblGotoSupervisor);
            // 
            // btnApply
            // 
            btnApply.Location = new global::System.Drawing.Point(5, 720);
            btnApply.Name = "btnApply";
            btnApply.Size = new global::System.Drawing.Size(95, 35);
            btnApply.Text = "Apply";
            btnApply.Click += new global::System.EventHandler(this.btnApply_Click);
            Controls.Add(btnApply);
            // 
            // BtnOK
            // 
            BtnOK.Location = new global::System.Drawing.Point(105, 720);
            BtnOK.Name = "BtnOK";
            BtnOK.Size = new global::System.Drawing.Size(95, 35);
            BtnOK.Text = "OK";
            BtnOK.Click += new global::System.EventHandler(this.BtnOk_Click);
            Controls.Add(BtnOK);
            // 
            // btnClose
            // 
            btnClose.Location = new global::System.Drawing.Point(205, 720);
            btnClose.Name = "btnClose";
            btnClose.Size = new global::System.Drawing.Size(95, 35);
            btnClose.Text = "Close";
            btnClose.Click += new global::System.EventHandler(this.btnExit_Click);
            Controls.Add(btnClose);
            // 
            // frmManufacture
            // 
            ClientSize = new global::System.Drawing.Size(1280, 765);
            KeyPreview = true;
            Name = "frmManufacture";
            StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "سرویس و کالیبراسیون RalriTor";
            Load += new global::System.EventHandler(this.frmManufacture_Load);
            Activated += new global::System.EventHandler(this.frmManufacture_Activated);
            FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(this.frmManufacture_FormClosed);
            KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.frmManufacture_KeyDown);
            KeyUp += new global::System.Windows.Forms.KeyEventHandler(this.frmManufacture_KeyUp);
            KeyPress += new global::System.Windows.Forms.KeyPressEventHandler(this.frmManufacture_KeyPress);
            ResumeLayout(false);
        }
    }
}

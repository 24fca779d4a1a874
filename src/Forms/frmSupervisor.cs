/*
 * Lets the supervisor view and edit the stage times, allowed leak and pressure limits and the
 * alarm, notify and mark switches, which are static members of frmMain. The constructor builds the
 * controls. Load copies the frmMain values into them as text. Apply parses every box before it
 * writes any value back, then calls frmMain.SaveSetting. OK runs Apply and then closes whatever
 * the outcome, while Close and Esc discard the edits.
 */
using System;
using System.Windows.Forms;

namespace ValneVik.Forms
{
    /// <summary>
    /// The supervisor's setup dialog: stage times, allowed leaks and the alarm, notify and mark
    /// switches. Apply stores them in frmMain and config.ini.
    /// </summary>
    public partial class frmSupervisor : Form
    {
        /// <summary>
        /// These fields are static and InitializeComponent reassigns them for each new dialog, so
        /// every handler reads the controls of the dialog constructed most recently.
        /// </summary>
        public static TextBox txtGriperTime;
        public static TextBox txtFixtureTime;
        public static TextBox txtHoleCheckTime;
        public static TextBox txtChargeTime;
        public static TextBox txtBalanceTime;
        public static TextBox txtDetectionTime;
        public static TextBox txtReliefTime;
        public static TextBox txtAllowedVacLeak;
        public static TextBox txtAllowedLowLeak;
        public static TextBox txtAllowedHighLeak;
        public static TextBox txtAllowedHolePressure;
        public static CheckBox CBAlarmEnable;
        public static CheckBox CBNotifyEnable;
        public static CheckBox CBMarkEnable;
        public static Button btnApply;
        public static Button BtnOK;
        public static Button btnClose;

        public frmSupervisor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The eleven boxes take rows 0 to 10, and the last box ends at y 304, so the check boxes
        /// at y 315 and the buttons at y 350 sit below it.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            txtGriperTime = AddBox("زمان گیرش Grip time (s)", 0);
            txtFixtureTime = AddBox("زمان فیکسچر Fixture time (s)", 1);
            txtHoleCheckTime = AddBox("زمان سوراخ کور Blind hole time (s)", 2);
            txtChargeTime = AddBox("زمان شارژ Charge time (s)", 3);
            txtBalanceTime = AddBox("زمان تعادل Balance time (s)", 4);
            txtDetectionTime = AddBox("زمان آشکارسازی Detect time (s)", 5);
            txtReliefTime = AddBox("زمان تخلیه Relief time (s)", 6);
            txtAllowedVacLeak = AddBox("نشتی مجاز وکیوم Allowed vacuum leak", 7);
            txtAllowedLowLeak = AddBox("نشتی مجاز کم فشار Allowed low leak", 8);
            txtAllowedHighLeak = AddBox("نشتی مجاز پرفشار Allowed high leak", 9);
            txtAllowedHolePressure = AddBox("فشار مجاز سوراخ Allowed hole pressure", 10);
            CBAlarmEnable = new CheckBox { Text = "آلارم Alarm", Location = new System.Drawing.Point(12, 315), AutoSize = true };
            CBNotifyEnable = new CheckBox { Text = "اعلان Notify", Location = new System.Drawing.Point(130, 315), AutoSize = true };
            CBMarkEnable = new CheckBox { Text = "حکاکی Mark", Location = new System.Drawing.Point(250, 315), AutoSize = true };
            btnApply = new Button { Text = "Apply", Location = new System.Drawing.Point(12, 350), Size = new System.Drawing.Size(110, 30) };
            BtnOK = new Button { Text = "OK", Location = new System.Drawing.Point(132, 350), Size = new System.Drawing.Size(110, 30) };
            btnClose = new Button { Text = "Close", Location = new System.Drawing.Point(252, 350), Size = new System.Drawing.Size(110, 30) };
            btnApply.Click += new EventHandler(btnApply_Click);
            BtnOK.Click += new EventHandler(BtnOK_Click);
            btnClose.Click += new EventHandler(btnClose_Click);
            Controls.AddRange(new Control[] { CBAlarmEnable, CBNotifyEnable, CBMarkEnable, btnApply, BtnOK, btnClose });
            CancelButton = btnClose;
            ClientSize = new System.Drawing.Size(380, 392);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "تنظیمات Setup";
            Load += new EventHandler(frmSupervisor_Load);
            ResumeLayout(false);
        }

        /// <summary>
        /// Rows are 27 pixels apart, with the label at x 12 and the box at x 270, three pixels
        /// above the label; row 3, for instance, puts the label at y 96 and the box at y 93.
        /// </summary>
        private TextBox AddBox(string caption, int row)
        {
            Controls.Add(new Label { Text = caption, Location = new System.Drawing.Point(12, 15 + 27 * row), Size = new System.Drawing.Size(250, 20) });
            TextBox box = new TextBox { Location = new System.Drawing.Point(270, 12 + 27 * row), Size = new System.Drawing.Size(95, 22) };
            Controls.Add(box);
            return box;
        }

        /// <summary>
        /// Values are turned to text in the current culture, the same culture Apply parses with, so
        /// an unedited box is read back under the same rules.
        /// </summary>
        private void frmSupervisor_Load(object sender, EventArgs e)
        {
            try
            {
                txtGriperTime.Text = frmMain.GriperTime.ToString();
                txtFixtureTime.Text = frmMain.FixtureTime.ToString();
                txtHoleCheckTime.Text = frmMain.HoleCheckTime.ToString();
                txtChargeTime.Text = frmMain.ChargeTime.ToString();
                txtBalanceTime.Text = frmMain.BalanceTime.ToString();
                txtDetectionTime.Text = frmMain.DetectionTime.ToString();
                txtReliefTime.Text = frmMain.ReliefTime.ToString();
                txtAllowedVacLeak.Text = frmMain.AllowedVacuumeLeak.ToString();
                txtAllowedLowLeak.Text = frmMain.AllowedLowLeak.ToString();
                txtAllowedHighLeak.Text = frmMain.AllowedHighLeak.ToString();
                txtAllowedHolePressure.Text = frmMain.AllowedHolePressure.ToString();
                CBAlarmEnable.Checked = frmMain.AlarmEnable;
                CBNotifyEnable.Checked = frmMain.NotifyEnable;
                CBMarkEnable.Checked = frmMain.MarkEnable;
            }
            catch (Exception f)
            {
                // On an error, the boxes filled before it keep their values and the rest stay
                // empty, and the dialog still opens.
                frmMain.GetLog(f.Message);
                MessageBox.Show(":لطفن این تصویر را ارسال کنید:\r\n\r\n" + f.Message, ".__________.dEBUG NOTE 65 .__________.");
            }
        }

        /// <summary>
        /// Every value is parsed first, in the current culture as LoadSetting does, so a value that
        /// does not parse leaves all of the old ones in place.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                float griper = float.Parse(txtGriperTime.Text);
                float fixture = float.Parse(txtFixtureTime.Text);
                float holeCheck = float.Parse(txtHoleCheckTime.Text);
                float charge = float.Parse(txtChargeTime.Text);
                float balance = float.Parse(txtBalanceTime.Text);
                decimal detection = decimal.Parse(txtDetectionTime.Text);
                float relief = float.Parse(txtReliefTime.Text);
                decimal vacLeak = decimal.Parse(txtAllowedVacLeak.Text);
                decimal lowLeak = decimal.Parse(txtAllowedLowLeak.Text);
                decimal highLeak = decimal.Parse(txtAllowedHighLeak.Text);
                decimal holePressure = decimal.Parse(txtAllowedHolePressure.Text);

                frmMain.GriperTime = griper;
                frmMain.FixtureTime = fixture;
                frmMain.HoleCheckTime = holeCheck;
                frmMain.ChargeTime = charge;
                frmMain.BalanceTime = balance;
                frmMain.DetectionTime = detection;
                frmMain.ReliefTime = relief;
                frmMain.AllowedVacuumeLeak = vacLeak;
                frmMain.AllowedLowLeak = lowLeak;
                frmMain.AllowedHighLeak = highLeak;
                frmMain.AllowedHolePressure = holePressure;
                frmMain.AlarmEnable = CBAlarmEnable.Checked;
                frmMain.NotifyEnable = CBNotifyEnable.Checked;
                frmMain.MarkEnable = CBMarkEnable.Checked;
                // The values above are already in frmMain before this call, so if the save throws
                // they stay in use even though the catch reports the changes as not saved.
                frmMain.SaveSetting();
            }
            catch (Exception f)
            {
                // The dialog stays open with the entered text, so a wrong box can be corrected and
                // applied again.
                frmMain.GetLog(f.Message);
                MessageBox.Show("\r\n.تغییراتی که داده اید، ذخیره نمیشوند\r\nگویا پارامتری غلط تنظیم شده است\r\n\r\n" + f.Message, "________________________________________________________:توجه کنید__________");
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // PerformClick runs btnApply_Click synchronously and its catch handles any error, so
            // Close still runs after a failed Apply and the unapplied edits are dropped.
            btnApply.PerformClick();
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closes without applying; Esc reaches this handler too, because btnClose is the
            // form's CancelButton.
            Close();
        }
    }
}

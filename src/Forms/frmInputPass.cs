/*
 * Gates the setup screens behind a password dialog: OK compares the typed text with two passwords
 * read from frmMain, opens the matching screen as a modal dialog, and closes only after that
 * screen returns. Enter and Esc act as OK and Cancel, and every way of closing re-enables
 * frmMain's Setup button.
 */
using System;
using System.Windows.Forms;

namespace ValneVik.Forms
{
    /// <summary>
    /// The password gate in front of the setup screens: the supervisor password opens
    /// frmSupervisor, the manufacture password opens frmManufacture, and any other text opens
    /// nothing.
    /// </summary>
    public partial class frmInputPass : Form
    {
        public static Label label1;
        public static TextBox txtPass;
        public static Button btnOK;
        public static Button btnCancel;

        public frmInputPass()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            txtPass = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            label1.Location = new System.Drawing.Point(12, 15);
            label1.Size = new System.Drawing.Size(260, 20);
            label1.Text = "رمز عبور را وارد کنید  Password:";
            txtPass.Location = new System.Drawing.Point(12, 40);
            txtPass.Size = new System.Drawing.Size(260, 22);
            txtPass.UseSystemPasswordChar = true;
            btnOK.Location = new System.Drawing.Point(12, 75);
            btnOK.Size = new System.Drawing.Size(125, 30);
            btnOK.Text = "تایید OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new System.Drawing.Point(147, 75);
            btnCancel.Size = new System.Drawing.Size(125, 30);
            btnCancel.Text = "انصراف Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            Controls.AddRange(new Control[] { label1, txtPass, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(284, 117);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "تنظیمات Setup";
            FormClosed += new FormClosedEventHandler(frmInputPass_FormClosed);
            ResumeLayout(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                Form next = null;
                // The supervisor check runs first, so if both passwords are equal the supervisor
                // screen opens. Empty text never matches, even if a stored password is empty.
                if (txtPass.Text != "" && txtPass.Text == frmMain.CurrentSupervisorPass) next = new frmSupervisor();
                else if (txtPass.Text != "" && txtPass.Text == frmMain.ManufacturePass) next = new frmManufacture();
                if (next == null)
                {
                    MessageBox.Show("!رمز عبور نادرست است\r\nWrong password.", "تنظیمات Setup");
                    // Selecting the wrong entry lets the next password typed replace it.
                    txtPass.SelectAll();
                    return;
                }
                next.ShowDialog();
                Close();
            }
            catch (Exception f)
            {
                frmMain.GetLog(f.Message);
                MessageBox.Show(":لطفن این تصویر را ارسال کنید:\r\n\r\n" + f.Message, ".__________.dEBUG NOTE 64 .__________.");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// btnSupervisor_Click disabled the Setup button before opening this gate.
        /// </summary>
        private void frmInputPass_FormClosed(object sender, FormClosedEventArgs e)
        {
            frmMain.btnSupervisor.Enabled = true;
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValneVik
{
    /// <summary>
    /// The start-up splash. frmMain_Load sets timer1's interval and shows it modally; it closes
    /// itself when timer1 ticks, so the load goes on.
    /// </summary>
    public class Splash : Form
    {
        public Timer timer1 = new Timer();

        public Splash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(400, 120);
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Tahoma", 14f), Text = "Pnumatic Leak Tester" });
            timer1.Tick += timer1_Tick;
            Shown += (sender, e) => timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Stop();
            Close();
        }
    }
}

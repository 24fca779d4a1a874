/*
 * Holds static state shared by every frmManufacture instance, so values outlive any single open
 * form.
 */
using System.Windows.Forms;

namespace ValneVik.Forms {
    public partial class frmManufacture : Form {
        public static long LPressure = 0, RPressure = 0;
        public static decimal NUDpastValue, NUDNozzelMem;
        public static bool CTRL = false;
        /// <summary>
        /// Array length is fixed from frmMain.NozzelsQty when the type initializes.
        /// </summary>
        public static frmMain.LeakNozzel[] TempNozzels = new frmMain.LeakNozzel[ValneVik.frmMain.NozzelsQty];
    }
}

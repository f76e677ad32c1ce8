using System.Windows.Forms;

namespace RalbeTia
{
    /// <summary>
    /// Dialog shown by "Enable Site Verbose Logging". That button is hidden in the designer, so
    /// the dialog holds nothing yet.
    /// </summary>
    public class frmSiteLogSettings : Form
    {
        public frmSiteLogSettings()
        {
            this.Text = "Site Verbose Logging";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
        }
    }
}

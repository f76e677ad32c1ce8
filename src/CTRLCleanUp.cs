using System.Windows.Forms;

namespace RalbeTia.Models
{
    internal static class CTRLCleanUp
    {
        /// <summary>
        /// Empties every text box placed directly on the given container, such as a group box,
        /// before new values are shown in it.
        /// </summary>
        public static void ClearCtrlTextBoxes(Control ctrlContainer)
        {
            foreach (Control ctrlChild in ctrlContainer.Controls)
            {
                if (ctrlChild is TextBox)
                {
                    ((TextBox)ctrlChild).Clear();
                }
            }
        } // End ClearCtrlTextBoxes

    } // End CTRLCleanUp

} // End RalbeTia.Models

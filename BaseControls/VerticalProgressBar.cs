/*
 * Shows a standard progress bar vertically by changing the window style it is created with.
 */
using System.Windows.Forms;

namespace BaseControls
{
    public class VerticalProgressBar : ProgressBar
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The OR keeps every style the base class set.
                cp.Style |= 0x04; // PBS_VERTICAL
                return cp;
            }
        }
    }
}

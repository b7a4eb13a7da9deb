/*
 * Declares five theme kinds as an enumeration nested in an otherwise empty class.
 */
using System.Windows.Forms;

namespace BaseControls
{
    public class WFormsGenDef
    {
        public enum ThemeType
        {
            Dark,
            Light,
            ActionButton,
            Primary,
            Secondary
        }
      
    }
}

namespace BaseControls;

using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Combo box with the shared bold font. OldValue keeps a baseline value for the caller.
/// </summary>
public class CboBox : ComboBox
{
    public string OldValue { get; set; }
    public bool AdminOnly { get; set; } = false;

    public CboBox()
    {
        Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 161);
        Cursor = Cursors.Hand;
    }
}

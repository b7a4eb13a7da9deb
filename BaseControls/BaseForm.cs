namespace BaseControls;

using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Form that every dialog of the program derives from.
/// </summary>
public class BaseForm : Form
{
    public BaseForm()
    {
        Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 161);
    }
}

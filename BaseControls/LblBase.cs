namespace BaseControls;

using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Label with the shared bold font. LangKey names its text in the localizer's tables.
/// </summary>
public class LblBase : Label
{
    public string LangKey { get; set; }
    public bool AdminOnly { get; set; } = false;

    public LblBase()
    {
        Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 161);
    }
}

namespace BaseControls;

using System.Drawing;
using System.Windows.Forms;
using static BaseControls.WFormsGenDef;

/// <summary>
/// Link label with the shared bold font, used as a clickable text action.
/// </summary>
public class LinkLabelBase : LinkLabel
{
    public string TagC { get; set; }
    public string LangKey { get; set; }
    public Color InitialBackColor { set; get; }
    public ThemeType ThemeType { get; set; } = ThemeType.Light;
    public bool AdminOnly { get; set; } = false;

    public LinkLabelBase()
    {
        Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 161);
        Cursor = Cursors.Hand;
    }
}

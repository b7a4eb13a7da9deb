namespace BaseControls;

using System.Drawing;
using System.Windows.Forms;
using static BaseControls.WFormsGenDef;

/// <summary>
/// Flat button with the shared bold font. LangKey names its text in the localizer's tables; TagC
/// carries a value for the click handler.
/// </summary>
public class BtnBase : Button
{
    public string TagC { get; set; }
    public string LangKey { get; set; }
    public string HelpTag { get; set; }
    public Color InitialBackColor { set; get; }
    public ThemeType ThemeType { get; set; } = ThemeType.Light;
    public bool AdminOnly { get; set; } = false;

    public BtnBase()
    {
        FlatStyle = FlatStyle.Flat;
        Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 161);
        UseVisualStyleBackColor = false;
        Cursor = Cursors.Hand;
    }
}

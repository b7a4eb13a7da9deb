/*
 * A flat checkbox with a hand cursor that recolours itself while the pointer is over it. It also
 * carries extra values: a tag string, a previous value, a theme, an admin flag and a validation
 * level. Entering saves the current back colour and paints gold, and hovering turns it lawn green.
 * Leaving restores the saved colour. The text colour follows ThemeType: black in the Dark theme
 * and dark blue otherwise while highlighted, then white for Dark or black otherwise on leave.
 */
namespace BaseControls;

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using static BaseControls.WFormsGenDef;

public class ChkBox : CheckBox
{
    public string TagC { get; set; }    // Just to keep the checkbox tag for use later
    public string OldValue { get; set; }
    /// <summary>
    /// Written by OnMouseEnter and read by OnMouseLeave, so it always holds the colour from before
    /// the latest highlight.
    /// </summary>
    public Color InitialBackColor { set; get; }
    public ThemeType ThemeType { get; set; } = ThemeType.Light;
    public bool AdminOnly { get; set; } = false;


    #region "Properties"

    /// <summary>
    /// Its description gives -1 as the value for no required validation.
    /// </summary>
    [Description("-1 = Not required validation (Custom Property by TallaRex)")]
    public int ValidationLevel { get; set; } = -1;

    #endregion


    public ChkBox()
    {
        FlatStyle = FlatStyle.Flat;
        Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 161);
        // Turned off so the BackColor values set in the mouse handlers are the ones painted.
        UseVisualStyleBackColor = false;
        Cursor = Cursors.Hand;
        InitializeComponent();
    }

    protected override void OnMouseHover(EventArgs e)
    {
        // Hover fires once the pointer rests after entering, so it replaces the gold set by
        // OnMouseEnter.
        BackColor = Color.LawnGreen;
        if (ThemeType == ThemeType.Dark)
        {
            ForeColor = Color.Black;
        }
        else
        {
            ForeColor = Color.DarkBlue;
        }
        base.OnMouseHover(e);
    }
    protected override void OnMouseEnter(EventArgs e)
    {
        // Saved before BackColor is changed, or OnMouseLeave would restore the highlight colour
        // instead of the original.
        InitialBackColor = BackColor;
        BackColor = Color.Gold;
        if (ThemeType == ThemeType.Dark)
        {
            ForeColor = Color.Black;
        }
        else
        {
            ForeColor = Color.DarkBlue;
        }
        base.OnMouseEnter(e);
    }
    protected override void OnMouseMove(MouseEventArgs mevent)
    {
        base.OnMouseMove(mevent);
    }
    protected override void OnMouseLeave(EventArgs e)
    {
        BackColor = InitialBackColor;
        if (ThemeType == ThemeType.Dark)
        {
            ForeColor = Color.White;
        }
        else
        {
            ForeColor = Color.Black;
        }
        base.OnMouseLeave(e);
    }
    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.ResumeLayout(false);
    }
    #endregion
}

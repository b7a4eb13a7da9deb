namespace BaseControls;

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;


/// <summary>
/// Text box that saves its text in OldValue on entry and swaps apostrophes for backticks on leave.
/// It can limit typing to digits (IsUint) or hex (IsHex); IsHex is checked only when IsUint is
/// false.
/// </summary>
public class TxtBox : TextBox
{
    public string OldValue { get; set; } = string.Empty;
    public bool IsEditBox { get; set; } = false;
    public bool IsUint { get; set; } = false;
    public bool IsHex { get; set; } = false;

    #region "Properties"

    [Description("-1 = Not required validation (Custom Property by TallaRex)")]
    public int ValidationLevel { get; set; } = -1;
    #endregion
    public TxtBox()
    {
        Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 161);
        BorderStyle = BorderStyle.Fixed3D;
        InitializeComponent();
    }
    protected override void OnKeyDown(KeyEventArgs e)
    {
        // Special keys make use of KeyDown event because KeyPress event does not handle special 
        // keys such as up, down, etc. and return key if two controls have to be separated by a comma.
        // The return key normally has an action: next line, that is why IsEditBox is designated to
        // distinguish between multiple line textboxes and those.

        // Press return or enter (in the main keyboard only) -> thus go to the next textbox.

        if (!IsEditBox)     // Multilined events should be false
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
            {
                // With wrap true, the last tab stop moves back to the first. FindForm must not
                // return null, so the box has to sit on a form. Suppressing the key drops the
                // character and the beep.
                FindForm()!.SelectNextControl(this, true, true, true, true);
                e.Handled = e.SuppressKeyPress = true;
            }
        }
        base.OnKeyDown(e);
    }
    protected override void OnKeyUp(KeyEventArgs e)
    {
        base.OnKeyUp(e);
    }
    protected override void OnEnter(EventArgs e)
    {
        // Taken before the base call so Enter handlers see the text as it was when focus arrived.
        OldValue = Text;
        base.OnEnter(e);
    }
    protected override void OnLeave(EventArgs e)
    {
        // Assigning Text raises TextChanged on every leave, even when nothing was replaced.
        Text = Text.Replace("'", "`");

        base.OnLeave(e);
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

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        // Only allow to edit only 'uint' and 'hexadecimal'
        if (IsUint)
        {
            // Control characters such as Backspace still pass, so editing keeps working. Pasted
            // text does not go through KeyPress and is not filtered.
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);   // Restricted to numbers only
        }
        else if (IsHex)
        {
            if (e.KeyChar != (char)Keys.Back && (!char.IsControl(e.KeyChar)))
            {
                e.Handled = !Uri.IsHexDigit(e.KeyChar);     // Restricted to hexadecimal
            }
        }
        else
        {
            e.Handled = false;
        }

        base.OnKeyPress(e);
    }
}

/*
 * A text box for hex entry. While IsHex is true, typed characters other than hex digits and
 * control characters are rejected. When focus leaves, the text is left-padded with zeros up to
 * MaxLength. OldValue captures the text on entry, before any padding.
 */
namespace BaseControls;

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;

public class TxtBoxHex : TextBox
{
    public string OldValue { get; set; } = string.Empty;
    public bool IsHex { get; set; } = true;

    #region "Properties"

    [Description("-1 = Not required validation (Custom Property by TallaRex)")]
    public int ValidationLevel { get; set; } = -1;
    #endregion
    public TxtBoxHex()
    {
        Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 161);
        BorderStyle = BorderStyle.Fixed3D;
        InitializeComponent();
    }
    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (MaxLength < TextLength)
        {
            e.Handled = false;
        }

        base.OnKeyDown(e);
    }
    protected override void OnKeyUp(KeyEventArgs e)
    {
        base.OnKeyUp(e);
    }
    protected override void OnEnter(EventArgs e)
    {
        // Taken before OnLeave pads the text, so it can differ from the final value by leading
        // zeros alone.
        OldValue = Text;
        base.OnEnter(e);
    }
    protected override void OnLeave(EventArgs e)
    {
        // Only shorter text is padded; text at or above MaxLength is left as it is.
        if (TextLength < MaxLength)
        {
            string s = Text;

            // TextLength does not change inside the loop, since Text is assigned only afterwards,
            // so it prepends exactly MaxLength - TextLength zeros: MaxLength 4 and "A" give
            // "000A".
            for (int i = 0; i < MaxLength - TextLength; i++)
            {
                s = "0" + s;
            }
            Text = s;
        }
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
        // Only allow to edit 'hexadecimal'
        if (IsHex)
        {
            // Backspace and other control characters skip the check, so Handled keeps its incoming
            // value and editing keys still work.
            if (e.KeyChar != (char)Keys.Back && (!char.IsControl(e.KeyChar)))
            {
                // Uri.IsHexDigit accepts 0-9, a-f and A-F, so letters are kept in the case typed.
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

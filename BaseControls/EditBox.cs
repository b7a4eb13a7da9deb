namespace BaseControls;

using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;

/// <summary>
/// Multiline TxtBox with both scroll bars and wrapping. It keeps the base class's key filtering and
/// its apostrophe replacement on leave.
/// </summary>
public class EditBox : TxtBox
{
    public EditBox()
    {
        Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 161);
        BorderStyle = BorderStyle.Fixed3D;
        Multiline = true;
        ScrollBars = ScrollBars.Both;
        WordWrap = true;
        AcceptsReturn = true;
        InitializeComponent();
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

namespace BaseControls;

using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;

/// <summary>
/// Rich text box with the shared bold font and 3D border. OldValue and ValidationLevel are only
/// stored here; nothing in this class reads them.
/// </summary>
public class RichTxtBox : RichTextBox
{
    public string OldValue { get; set; }

    #region "Properties"

    [Description("-1 = Not required validation (Custom Property by TallaRex)")]
    public int ValidationLevel { get; set; } = -1;

    #endregion
    public RichTxtBox()
    {
        Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 161);
        BorderStyle = BorderStyle.Fixed3D;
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

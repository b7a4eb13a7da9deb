namespace BaseControls;

using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Picture box that shows the wait animation while an operation runs.
/// </summary>
public class PicBoxWait : PictureBox
{
    public string TagC { get; set; }
    public Color InitialBackColor { set; get; }
}

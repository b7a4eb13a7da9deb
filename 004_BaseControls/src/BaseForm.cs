namespace BaseControls;

using System.Windows.Forms;

/// <summary>
/// Form that every dialog of the program derives from.
/// </summary>
public class BaseForm : Form
{
}

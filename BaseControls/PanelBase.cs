namespace BaseControls;

using System.Windows.Forms;

/// <summary>
/// Panel that groups the controls of one section of a form.
/// </summary>
public class PanelBase : Panel
{
}

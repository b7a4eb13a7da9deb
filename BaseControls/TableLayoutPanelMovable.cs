/*
 * A table layout panel that the user drags by holding the left mouse button. Mouse down records
 * where in the panel the click landed and sets a flag. While the flag is set, each move adds the
 * pointer position to Left/Top and subtracts that click offset, so the grabbed point stays under
 * the pointer. For example, with a click at X 10 and Left 100, a move to e.X 30 gives Left 130 -
 * 10 = 120. Releasing any button clears the flag.
 */
namespace BaseControls;

using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;

/// <summary>
/// Just a standard TableLayout panel moving by hand.
/// </summary>
public class TableLayoutPanelMovable : TableLayoutPanel
{
    private int iOldX;
    private int iOldY;
    private int iClickX;
    private int iClickY;
    private bool clicked = false;

    public TableLayoutPanelMovable()
    {
        BackColor = Color.Gainsboro;
        Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 161);
        InitializeComponent();
        Cursor = Cursors.Hand;
    }
    protected override void OnMouseDown(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            Point p1 = ConvertFromChildToForm(e.X, e.Y, this);
            iOldX = p1.X;
            iOldY = p1.Y;
            iClickX = e.X;
            iClickY = e.Y;
            clicked = true;
        }
        base.OnMouseDown(e);
    }
    protected override void OnMouseMove(MouseEventArgs e)
    {
        if (clicked == true)
        {
            Point p3 = new Point();
            p3.X = e.X + Left;
            p3.Y = e.Y + Top;
            Left = (p3.X - iClickX);
            Top = (p3.Y - iClickY);
        }
        base.OnMouseMove(e);
    }
    protected override void OnMouseUp(MouseEventArgs e)
    {
        clicked = false;
        base.OnMouseUp(e);
    }
    /// <summary>
    /// Adds the Location of this control and of each parent until it reaches a Form or runs out of
    /// parents. For example, (3,4) in a panel at (20,30) inside a panel at (5,5) gives (28,39).
    /// </summary>
    private Point ConvertFromChildToForm(int x, int y, Control control)
    {
        Point p1 = new Point(x, y);
        for (Control c = control; c != null && !(c is Form); c = c.Parent) p1.Offset(c.Location);
        return p1;
    }
    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.ResumeLayout(false);

    }
}

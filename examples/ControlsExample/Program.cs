// Example of BaseControls and App's PlaceholderTextBox: one window that places each control so
// it can be tried by hand.
// Usage: ControlsExample.exe   (under xvfb-run when there is no display)
using System;
using System.Drawing;
using System.Windows.Forms;
using App;
using BaseControls;

namespace ControlsExample
{
    public class ControlsForm : Form
    {
        /// <summary>
        /// Two columns, filled row by row by Add with the caption on the left and the control on
        /// the right; AutoSize lets the table grow with each row.
        /// </summary>
        private readonly TableLayoutPanel rows = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };

        public ControlsForm()
        {
            Text = "BaseControls";
            ClientSize = new Size(560, 600);
            Add("ChkBox: hover over it", new ChkBox { Text = "ChkBox" });
            Add("EditBox", new EditBox());
            Add("RichTxtBox", new RichTxtBox { Height = 50 });
            Add("TxtBox, IsUint: digits only", new TxtBox { IsUint = true });
            Add("TxtBox, IsHex: hex digits only", new TxtBox { IsHex = true });
            Add("TxtBoxHex: zero-padded to 8 on leave", new TxtBoxHex { MaxLength = 8 });
            Add("TxtBoxNum: formatted on leave", new TxtBoxNum());
            Add("PlaceholderTextBox: hint while empty", new PlaceholderTextBox { PlaceHolderText = "SID" });
            VerticalProgressBar bar = new VerticalProgressBar { Size = new Size(24, 80), Value = 60 };
            Add("VerticalProgressBar", bar);
            // The movable panel goes straight onto the form, outside rows, so its absolute
            // Location at (20, 480) applies instead of a table cell.
            TableLayoutPanelMovable movable = new TableLayoutPanelMovable { Location = new Point(20, 480), Size = new Size(320, 40) };
            movable.Controls.Add(new Label { Text = "TableLayoutPanelMovable: drag me", AutoSize = true });
            Controls.Add(movable);
            Controls.Add(rows);
        }

        private void Add(string caption, Control control)
        {
            // Text boxes and rich text boxes share TextBoxBase and get a width of 200 so typed
            // text stays visible; other controls keep their own size, such as the 24 by 80
            // progress bar.
            if (control is TextBoxBase) control.Width = 200;
            // Anchoring only to the left keeps each caption at the left of its cell and centered
            // vertically against its control.
            rows.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            rows.Controls.Add(control);
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for COM-based features
        /// such as the clipboard and common dialogs.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Called before the form is built, since the constructor creates every control and
            // visual styles must be enabled before then.
            Application.EnableVisualStyles();
            Application.Run(new ControlsForm());
        }
    }
}

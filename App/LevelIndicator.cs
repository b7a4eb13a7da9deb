/*
 * A narrow WinForms control that draws a vertical level bar with a crimson maximum marker and a
 * dark magenta average marker above a numeric label. UpdateValues is the main entry: it stores the
 * three readings, and when all are below -30 it maps each onto pixel rows of the bar's panel
 * through the shared _readingOffset and scale. Otherwise it hides the markers and the label.
 * ShowLines and HideLines toggle the same three controls directly, so whichever of these runs last
 * decides what is visible.
 */
using System;

using System.Drawing;

using System.Windows.Forms;

namespace App

{

    public class LevelIndicator : System.Windows.Forms.UserControl

    {

        public System.Windows.Forms.Label lblLumstatinfo;

        public System.Windows.Forms.Label lblSignName;

        private BaseControls.LblBase LblCurrentText;

        private BaseControls.PanelBase panelBase1;

        private BaseControls.LblBase LblAverageLine;

        private BaseControls.VerticalProgressBar VProgressBar;

        private BaseControls.LblBase LblMaxLine;

        private System.Windows.Forms.ToolTip MyToolTip;

        private int _max = 0;

        private int _average = 0;

        private int _current = 0;

        /// <summary>
        /// Added to every reading before scaling, so a reading of -110 lands at the bottom of the
        /// scale and -30 lands at the progress bar's Maximum of 80.
        /// </summary>
        private int _readingOffset = 110;

        private System.ComponentModel.IContainer components = null;



        public LevelIndicator()

        {

            InitializeComponent();

            // The tooltip text is fixed here, once, and is never changed by the shown code.
            MyToolTip.SetToolTip(this.LblCurrentText, "Measured value at time of `11/`15");

        }



        /// <summary>

        /// Setting the maximum line location

        /// </summary>

        public Point SetMaxLine

        {

            set

            {

                this.LblMaxLine.Location = value;

            }

        }



        /// <summary>

        /// Setting the Average line location

        /// </summary>

        public Point SetAverageLine

        {

            set

            {

                this.LblAverageLine.Location = value;

            }

        }





        /// <summary>

        /// Setting the current value text

        /// </summary>

        public int SetProgressBarValue

        {

            // Only the number label's text changes here; the bar's fill is set by UpdateValues.
            set

            {

                this.LblCurrentText.Text = value.ToString();

            }

        }



        /// <summary>

        /// making the red , Purple lines visible

        /// </summary>

        public void ShowLines()

        {

            this.LblMaxLine.Visible = true;

            this.LblAverageLine.Visible = true;

            this.LblCurrentText.Visible = true;

        }



        /// <summary>

        /// making the red , Purple lines invisible

        /// </summary>

        public void HideLines()

        {

            this.LblMaxLine.Visible = false;

            this.LblAverageLine.Visible = false;

            this.LblCurrentText.Visible = false;

        }



        /// <summary>

        /// Handling progress bar Maximum ,Average, current values

        /// </summary>

        /// <param name="Max">Maximum value</param>

        /// <param name="Average">Average value</param>

        /// <param name="Current">Current value</param>

        public void UpdateValues(int Max, int Average, int Current)

        {

            this._max = Max;

            this._average = Average;

            this._current = Current;

            Console.WriteLine("Max is " + _max.ToString() + "  Average is" + _average.ToString() + " Current is " + _current.ToString());

            // All three readings must be below -30, because -30 maps to 80, the bar's Maximum, and
            // to row 0 of the marker scale. Higher readings would place markers above the panel.
            if (_max < -30 && _average < -30 && _current < -30)

            {

                this.LblMaxLine.Visible = true;

                this.LblAverageLine.Visible = true;



                // Set Max Line

                MaxLineLoc(_max);



                // Set Average Line

                AverageLineLoc(_average);



                // Set Current Line

                int val = _readingOffset + _current;

                // Math.Max keeps very low readings from going under the bar's Minimum. The guard
                // above already keeps val below 80. For example, -70 gives a value of 40.
                this.VProgressBar.Value = Math.Max(this.VProgressBar.Minimum, val);



            }

            else

            {

                // The number label is hidden here, but the branch above never makes it visible
                // again; only ShowLines does that.
                this.LblMaxLine.Visible = false;

                this.LblAverageLine.Visible = false;

                this.LblCurrentText.Visible = false;

            }



        }



        /// <summary>

        /// 

        /// Maximum line location in the signal bar

        /// 

        /// </summary>

        private void MaxLineLoc(int val)

        {

            // Converts a reading to a marker row, where 2.2875 pixels per unit times 80 units
            // spans 183 pixels. For example, -60 gives 50, then 114.375, truncated to 114, so the
            // row is 183 - 114 = 69. A reading of -110 gives row 183, the designer's starting row
            // for the average line.
            int mVal = _readingOffset + val;

            double height = mVal * 2.2875;

            Point point = new Point(10, 183 - (int)height);

            this.LblMaxLine.Location = point;

        }





        /// <summary>

        /// 

        /// Average Line Location in the signal bar

        /// 

        /// </summary>

        private void AverageLineLoc(int val)

        {

            // Same mapping as MaxLineLoc, with the same offset, scale and x of 10, so both markers
            // stay aligned on one scale.
            int mVal = _readingOffset + val;

            double height = mVal * 2.2875;

            Point point = new Point(10, 183 - (int)height);

            this.LblAverageLine.Location = point;



        }



        /// <summary>

        /// 

        /// Resetting the stored values

        /// 

        /// </summary>

        public void ResetValues()

        {

            // Only clears the stored fields. The markers, the label and the bar keep their last
            // positions and text until the next UpdateValues.
            this._max = 0;

            this._average = 0;

            this._current = 0;

        }





        /// <summary>

        /// Clean up any resources being used.

        /// </summary>

        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>

        protected override void Dispose(bool disposing)

        {

            // components holds the tooltip created in InitializeComponent, so disposing it also
            // disposes the tooltip.
            if (disposing && components != null)

            {

                components.Dispose();

            }

            base.Dispose(disposing);

        }



        #region Component Designer generated code



        /// <summary>

        /// Required method for Designer support - do not modify

        /// the contents of this method with the code editor.

        /// </summary>

        private void InitializeComponent()

        {

            this.components = new System.ComponentModel.Container();

            this.MyToolTip = new System.Windows.Forms.ToolTip(this.components);

            this.LblCurrentText = new BaseControls.LblBase();

            this.panelBase1 = new BaseControls.PanelBase();
            this.LblMaxLine = new BaseControls.LblBase();

            this.LblAverageLine = new BaseControls.LblBase();

            this.VProgressBar = new BaseControls.VerticalProgressBar();

            this.panelBase1.SuspendLayout();

            this.SuspendLayout();

            // 

            // LblCurrentText

            // 

            this.LblCurrentText.AdminOnly = false;

            this.LblCurrentText.Font = new System.Drawing.Font("MS Shell Dlg 2", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));

            this.LblCurrentText.ForeColor = System.Drawing.Color.WhiteSmoke;

            this.LblCurrentText.LangKey = null;

            this.LblCurrentText.Location = new System.Drawing.Point(13, 3);

            this.LblCurrentText.Name = "LblCurrentText";

            this.LblCurrentText.Size = new System.Drawing.Size(31, 22);

            this.LblCurrentText.TabIndex = 1;

            this.LblCurrentText.Text = "60";

            this.LblCurrentText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.LblCurrentText.Visible = false;

            //  

            // panelBase1

            //  

            this.panelBase1.BackColor = System.Drawing.Color.FromArgb(60, 56, 54);

            this.panelBase1.Controls.Add(this.LblMaxLine);

            this.panelBase1.Controls.Add(this.LblAverageLine);

            this.panelBase1.Controls.Add(this.VProgressBar);

            this.panelBase1.Cursor = System.Windows.Forms.Cursors.Default;

            this.panelBase1.Font = new System.Drawing.Font("MS Shell Dlg 2", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));

            this.panelBase1.Location = new System.Drawing.Point(1, 28);

            this.panelBase1.Name = "panelBase1";

            this.panelBase1.Size = new System.Drawing.Size(55, 189);

            this.panelBase1.TabIndex = 4;

            // 

            // LblMaxLine

            // 

            this.LblMaxLine.AdminOnly = false;

            this.LblMaxLine.BackColor = System.Drawing.Color.Crimson;

            this.LblMaxLine.Font = new System.Drawing.Font("MS Shell Dlg 2", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));

            this.LblMaxLine.LangKey = null;

            this.LblMaxLine.Location = new System.Drawing.Point(10, 0);

            this.LblMaxLine.Name = "LblMaxLine";

            this.LblMaxLine.Size = new System.Drawing.Size(35, 5);

            this.LblMaxLine.TabIndex = 7;

            this.LblMaxLine.Visible = false;

            // 

            // LblAverageLine

            // 

            this.LblAverageLine.AdminOnly = false;

            this.LblAverageLine.BackColor = System.Drawing.Color.DarkMagenta;

            this.LblAverageLine.Font = new System.Drawing.Font("MS Shell Dlg 2", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));

            this.LblAverageLine.LangKey = null;

            this.LblAverageLine.Location = new System.Drawing.Point(10, 183);

            this.LblAverageLine.Name = "LblAverageLine";

            this.LblAverageLine.Size = new System.Drawing.Size(35, 5);

            this.LblAverageLine.TabIndex = 5;

            this.LblAverageLine.Visible = false;

            // 

            // VProgressBar

            // 

            this.VProgressBar.Location = new System.Drawing.Point(19, 2);

            this.VProgressBar.Maximum = 80;

            this.VProgressBar.Name = "VProgressBar";

            this.VProgressBar.Size = new System.Drawing.Size(17, 186);

            this.VProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;

            this.VProgressBar.TabIndex = 6;

            // 

            // LevelIndicator

            // 

            this.BackColor = System.Drawing.Color.FromArgb(60, 56, 54);

            this.Controls.Add(this.LblCurrentText);

            this.Controls.Add(this.panelBase1);

            this.Name = "LevelIndicator";

            this.Size = new System.Drawing.Size(56, 219);

            this.panelBase1.ResumeLayout(false);

            this.ResumeLayout(false);

        }



        #endregion

    }

}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BaseControls
{
    /// <summary>
    /// Represents a numeric text box with formatting and input validation features
    /// </summary>
    /// <remarks>
    /// The TxtBoxNum control extends the base TxtBox control to provide:
    /// - Input validation for numeric values only
    /// - Auto-formatting on focus loss
    /// - Optional space input prevention
    /// - Customizable zero value display behavior
    /// 
    /// Common usage scenarios:
    /// - Financial data entry forms
    /// - Quantity or measurement inputs
    /// - Any numeric input requiring special formatting
    /// </remarks>
    public class TxtBoxNum : TxtBox
    {
        #region PROPERTIES

        /// <summary>
        /// Gets or sets whether the control automatically adjusts its size to fit its content
        /// </summary>
        [Browsable(true)]
        public override bool AutoSize { get; set; }

        /// <summary>
        /// Gets the integer part of the entered value
        /// </summary>
        public int IntValue => (int)DecimalValue;

        /// <summary>
        /// Gets the decimal value of the entered text; an empty box reads as zero
        /// </summary>
        public decimal DecimalValue => Text == string.Empty ? 0m : decimal.Parse(Text);

        /// <summary>
        /// Gets or sets whether space characters are allowed in input
        /// </summary>
        public bool AllowSpace { get; set; }

        /// <summary>
        /// Gets or sets the format string used for number display; empty uses PNofDecimals
        /// </summary>
        public string PStringFormat { get; set; }

        /// <summary>
        /// Gets or sets the default number of decimal places to display
        /// </summary>
        public int PNofDecimals { get; set; } = 2;

        /// <summary>
        /// Gets or sets whether zero value should be displayed
        /// </summary>
        /// <remarks>
        /// When false, zero values will be displayed as empty text
        /// </remarks>
        public bool PZeroValueDisplay { get; set; } = true;

        private short _pMaxLengthFormatJustify;

        /// <summary>
        /// Gets or sets the maximum character length for formatted number strings
        /// </summary>
        public short PMaxLengthFormatJustify
        {
            get
            {
                return _pMaxLengthFormatJustify;
            }

            set
            {
                // Zero falls back to 10. Any other value, including a negative one, is stored as
                // given.
                if (value == 0)
                    _pMaxLengthFormatJustify = 10;
                else
                    _pMaxLengthFormatJustify = value;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of TxtBoxNum
        /// </summary>
        public TxtBoxNum()
        {
            // The AutoSize override is a plain auto-property, so the base control's own autosizing
            // has to be switched off here directly.
            base.AutoSize = false;
            this.AllowSpace = false;
            this.PStringFormat = "";
            this.PMaxLengthFormatJustify = 10;
            // This overrides the property initializer, so by default a zero value leaves the box
            // blank.
            this.PZeroValueDisplay = false;
            InitializeComponent();

        }

        /// <summary>
        /// Initializes the component's visual settings and layout
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.TextAlign = HorizontalAlignment.Left;
            this.Size = new Size(110, 22);
            this.ResumeLayout(false);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
        }



        /// <summary>
        /// Handles formatting when control loses focus
        /// </summary>
        /// <param name="e">Event data</param>
        /// <remarks>
        /// Performs the following on focus loss:
        /// - Converts empty text to "0" when PZeroValueDisplay is true
        /// - Applies number formatting
        /// - Handles zero value display based on PZeroValueDisplay
        /// - Catches and processes format exceptions
        /// </remarks>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            // Empty text becomes "0" without formatting, and stays empty when PZeroValueDisplay
            // is false.
            if (Text == string.Empty)
                Text = PZeroValueDisplay ? "0" : string.Empty;
            else
            {
                // Without a PStringFormat of the caller's, values are right-aligned to width 10
                // with PNofDecimals decimals, so 12.4 shows as "     12.40".
                string format = string.IsNullOrEmpty(PStringFormat) ? "{0,10:F" + PNofDecimals + "}" : PStringFormat;
                Decimal fValue = 0.00m;
                bool FormatException = false;
                try
                {
                    // Parsing uses the current culture. A lone sign or separator such as "-" or
                    // "," throws here.
                    fValue = Convert.ToDecimal(this.Text);
                }
                catch
                {
                    FormatException = true;
                    fValue = 0;
                }
                // Text that cannot be parsed is left exactly as typed.
                if (FormatException)
                {
                    base.OnLeave(e);
                    return;
                }
                Text = string.Format(format, fValue);
                // The test is on the parsed value, not the shown text. 0.4 is not zero, so it
                // stays visible as "      0.40".
                if (fValue == 0m)
                {
                    if (PZeroValueDisplay == false)
                        Text = String.Empty;
                }

            }
        }



        /// <summary>
        /// Processes key presses to enforce numeric input and proper formatting
        /// </summary>
        /// <param name="e">Key event data</param>
        /// <remarks>
        /// Handles:
        /// - Numeric input (0-9)
        /// - Decimal separator according to current culture
        /// - Negative sign
        /// - Space handling when AllowSpace is true
        /// - Automatic replacement of invalid separators
        /// </remarks>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // The culture is read on every key press, so later culture changes apply at once.
            NumberFormatInfo numberFormatInfo = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            string decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
            string groupSeparator = numberFormatInfo.NumberGroupSeparator;
            string negativeSign = numberFormatInfo.NegativeSign;

            string keyInput = e.KeyChar.ToString();

            // Keys are only checked one at a time, so repeated signs or separators get through.
            // The text as a whole is only checked on leave.
            if (Char.IsDigit(e.KeyChar))
            {
                // Digits are OK

            }
            else if (e.KeyChar.ToString() == "." && decimalSeparator == ",")
            {
                // A '.' typed in a comma-decimal culture is swapped for ',' so the numeric
                // keypad's point key works.
                e.KeyChar = ',';

            }
            else if (e.KeyChar.ToString() == "," && decimalSeparator == ".")
            {
                e.KeyChar = '.';
            }
            else if (
         // decimal separator is valid
         (keyInput.Equals(decimalSeparator) || keyInput.Equals(groupSeparator))
         // negative sign is valid
         || keyInput.Equals(negativeSign))
            {
                // Decimal separator is OK
                return;
            }
            else if (e.KeyChar == (char)System.Windows.Forms.Keys.Back)
            {
                // Backspace key is OK

            }
            else if (// Space key is OK
            AllowSpace == true && e.KeyChar == (char)System.Windows.Forms.Keys.Space)
            {

            }
            else
                e.Handled = true;
        }


        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
        }
    }
}

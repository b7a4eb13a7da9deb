/*
 * A TextBox that shows a gray italic hint while it is empty and unfocused, and can limit typed
 * keys to decimal digits or hex digits. The isPlaceHolder flag records whether base.Text currently
 * holds the hint, and every method reads or updates it. Focus events call ShowPlaceHolder and
 * HidePlaceHolder. Setting Text or PlaceHolderText hides the hint before writing.
 */
using App.Strings;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;


namespace App
{
    public class PlaceholderTextBox : TextBox
    {
        #region

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isUint = false;

        public bool IsUint
        {
            get
            {
                return isUint;
            }

            set
            {
                isUint = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isHex = false;

        public bool IsHex
        {
            get
            {
                return isHex;
            }

            set
            {
                isHex = value;
            }
        }

        #endregion

        private string _placeHolderText;

        /// <summary>
        /// Starts true, so the Text getter returns empty at first, and the first HidePlaceHolder
        /// call runs its body.
        /// </summary>
        private bool isPlaceHolder = true;

        public string PlaceHolderText
        {
            get
            {
                return _placeHolderText;
            }

            set
            {
                // Hides the old hint before the value changes. ShowPlaceHolder then shows the new
                // hint only if base.Text is empty after the hide.
                HidePlaceHolder();
                _placeHolderText = value;
                ShowPlaceHolder();
            }
        }

        /// <summary>
        /// Hides base.Text: while the hint is shown this returns empty, so callers never read the
        /// hint as input; setting it takes the hint away first. Code holding the box as a TextBox
        /// still reads base.Text, hint included.
        /// </summary>
        public string Text
        {
            get
            {
                if (isPlaceHolder)
                    return string.Empty;
                return base.Text;
            }

            set
            {
                HidePlaceHolder();
                base.Text = value;
            }
        }

        private void ShowPlaceHolder()
        {
            // The hint appears only over empty text, so typed input is kept when focus leaves.
            if (string.IsNullOrEmpty(base.Text))
            {
                base.Text = PlaceHolderText;
                ForeColor = Color.Gray;
                Font = new Font(Font, FontStyle.Italic);
                isPlaceHolder = true;
            }
        }

        private void HidePlaceHolder()
        {
            // Without this guard, focusing a box with real input would overwrite it with the
            // StringDecoder value.
            if (isPlaceHolder)
            {
                base.Text = StringDecoder.GetString78();
                ForeColor = Color.WhiteSmoke;
                Font = new Font(Font, FontStyle.Regular);
                isPlaceHolder = false;
            }
        }

        public PlaceholderTextBox()
        {
            GotFocus += PlaceholderTextBox_GotFocus;
            LostFocus += PlaceholderTextBox_LostFocus;
        }

        private void PlaceholderTextBox_LostFocus(object sender, EventArgs e)
        {
            ShowPlaceHolder();
        }
        private void PlaceholderTextBox_GotFocus(object sender, EventArgs e)
        {
            HidePlaceHolder();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // IsUint is checked first, so it wins when both flags are set.
            if(IsUint) 
            {
                e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
            }
            else if(IsHex) 
            {
                // Backspace and other control keys are never blocked here. Example: 'F' is
                // accepted and 'g' is blocked.
                if (e.KeyChar != (char)Keys.Back)
                {
                    if (!char.IsControl(e.KeyChar))
                    {
                        e.Handled = Uri.IsHexDigit(e.KeyChar) == false;
                    }
                }
            }
            else
            {
                e.Handled = false;
            }

            // Called after Handled is set, so KeyPress subscribers still receive blocked keys.
            base.OnKeyPress(e);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            ResumeLayout(false);
        }
    }
}

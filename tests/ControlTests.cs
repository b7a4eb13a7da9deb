/*
 * Unit tests for the BaseControls text boxes, check box and movable panel, and for the app's
 * placeholder text box. Each control is driven without a window by calling its protected On…
 * handlers through reflection, as the framework would for a real event. Raise finds a handler by
 * its name and by the exact runtime type of the event argument. KeyPressHandled reports whether
 * the control swallowed a key, and the key-filter tests are built on that. Tests that parse or
 * format numbers first set the thread culture to invariant, so the decimal point and the padding
 * match the expected strings.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BaseControls;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs a control's protected event method, as Windows Forms does when the event happens.
    /// </summary>
    internal static class Raise
    {
        /// <summary>
        /// Looks up a non-public instance method with a single parameter whose type is e's runtime
        /// type, so a MouseEventArgs reaches OnMouseDown(MouseEventArgs). If no such method exists,
        /// GetMethod returns null and the Invoke call throws NullReferenceException.
        /// </summary>
        public static void Event(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Handled set to true means the control refused the key; false means the key would reach
        /// the text.
        /// </summary>
        public static bool KeyPressHandled(Control control, char key)
        {
            var e = new KeyPressEventArgs(key);
            Event(control, "OnKeyPress", e);
            return e.Handled;
        }
    }

    public class TextBoxTests
    {
        [Fact]
        public void TxtBox_filters_keys_by_IsUint_then_IsHex()
        {
            // With both flags set, IsUint takes precedence: 'a' is refused although it is a hex
            // digit, while digits and backspace pass.
            var box = new TxtBox { IsUint = true, IsHex = true };
            Assert.True(Raise.KeyPressHandled(box, 'a'));
            Assert.False(Raise.KeyPressHandled(box, '5'));
            Assert.False(Raise.KeyPressHandled(box, '\b'));
            // Once IsUint is off, IsHex applies: 'a' passes and 'g', not a hex digit, is refused.
            box.IsUint = false;
            Assert.False(Raise.KeyPressHandled(box, 'a'));
            Assert.True(Raise.KeyPressHandled(box, 'g'));
        }

        [Fact]
        public void TxtBox_keeps_its_text_on_enter_and_swaps_apostrophes_on_leave()
        {
            // OldValue holds the text captured on enter, so it still reads it's after leave has
            // replaced the apostrophe in Text with a backtick.
            var box = new TxtBox { Text = "it's" };
            Raise.Event(box, "OnEnter", EventArgs.Empty);
            Raise.Event(box, "OnLeave", EventArgs.Empty);
            Assert.Equal("it's", box.OldValue);
            Assert.Equal("it`s", box.Text);
        }

        [Fact]
        public void TxtBoxHex_pads_to_MaxLength_and_takes_only_hex()
        {
            // Leave left-pads with zeros up to MaxLength: one character with MaxLength 4 gets
            // three zeros in front of it.
            var box = new TxtBoxHex { MaxLength = 4, Text = "A" };
            Raise.Event(box, "OnLeave", EventArgs.Empty);
            Assert.Equal("000A", box.Text);
            Assert.True(Raise.KeyPressHandled(box, 'x'));
            Assert.False(Raise.KeyPressHandled(box, 'f'));
        }

        [Fact]
        public void TxtBoxNum_formats_on_leave()
        {
            // Number parsing and formatting follow the thread culture; invariant culture makes '.'
            // the separator the expected strings use.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var box = new TxtBoxNum { Text = "12.4" };
            Raise.Event(box, "OnLeave", EventArgs.Empty);
            // The default format right-aligns the value in ten characters with two decimals, and
            // IntValue reads the whole part 12.
            Assert.Equal("     12.40", box.Text);
            Assert.Equal(12, box.IntValue);
            // Zero clears the box instead of showing 0.00, and leaving again while the box is
            // empty keeps it empty.
            box.Text = "0";
            Raise.Event(box, "OnLeave", EventArgs.Empty);
            Assert.Equal(string.Empty, box.Text);
            Assert.Equal(0, box.IntValue);
            Raise.Event(box, "OnLeave", EventArgs.Empty);
            Assert.Equal(string.Empty, box.Text);
            // A custom format drops the padding, and two leaves in a row give the same text, so
            // reformatting an already formatted value leaves it unchanged.
            box.PStringFormat = "{0:0.00}";
            box.Text = "3.5";
            Raise.Event(box, "OnLeave", EventArgs.Empty);
            Raise.Event(box, "OnLeave", EventArgs.Empty);
            Assert.Equal("3.50", box.Text);
            // A lone minus sign is left as typed rather than cleared or reformatted.
            box.Text = "-";
            Raise.Event(box, "OnLeave", EventArgs.Empty);
            Assert.Equal("-", box.Text);
        }

        [Fact]
        public void TxtBoxNum_takes_digits_signs_and_separators_only()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var box = new TxtBoxNum();
            Assert.False(Raise.KeyPressHandled(box, '7'));
            Assert.False(Raise.KeyPressHandled(box, '-'));
            Assert.True(Raise.KeyPressHandled(box, 'x'));
            Assert.True(Raise.KeyPressHandled(box, ' '));
            // A comma is not refused; its KeyChar is rewritten in place to '.', the decimal
            // separator under invariant culture.
            var comma = new KeyPressEventArgs(',');
            Raise.Event(box, "OnKeyPress", comma);
            Assert.Equal('.', comma.KeyChar);
        }
    }

    public class ChkBoxTests
    {
        [Fact]
        public void Hover_colours_follow_the_theme_and_leaving_restores()
        {
            // Entering shows gold on dark blue and hovering turns the background lawn green.
            // Leaving restores the background set before entering and, for the default theme,
            // black text.
            var box = new ChkBox { BackColor = Color.Navy };
            Raise.Event(box, "OnMouseEnter", EventArgs.Empty);
            Assert.Equal(Color.Gold, box.BackColor);
            Assert.Equal(Color.DarkBlue, box.ForeColor);
            Raise.Event(box, "OnMouseHover", EventArgs.Empty);
            Assert.Equal(Color.LawnGreen, box.BackColor);
            Raise.Event(box, "OnMouseLeave", EventArgs.Empty);
            Assert.Equal(Color.Navy, box.BackColor);
            Assert.Equal(Color.Black, box.ForeColor);
            // Under the dark theme the hover text is black and leaving restores white text.
            box.ThemeType = WFormsGenDef.ThemeType.Dark;
            Raise.Event(box, "OnMouseEnter", EventArgs.Empty);
            Assert.Equal(Color.Black, box.ForeColor);
            Raise.Event(box, "OnMouseLeave", EventArgs.Empty);
            Assert.Equal(Color.White, box.ForeColor);
        }
    }

    public class TableLayoutPanelMovableTests
    {
        [Fact]
        public void The_panel_follows_a_left_drag_until_release()
        {
            // Pressing the left button only records the grab point (10,10). A later move with the
            // button held shifts Location by the pointer's offset from that point: (25,30) adds
            // (15,20), taking (40,50) to (55,70). After release, further moves leave the panel
            // where it is.
            var panel = new TableLayoutPanelMovable { Location = new Point(40, 50) };
            Raise.Event(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Assert.Equal(new Point(40, 50), panel.Location);
            Raise.Event(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 25, 30, 0));
            Assert.Equal(new Point(55, 70), panel.Location);
            Raise.Event(panel, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 25, 30, 0));
            Raise.Event(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 60, 60, 0));
            Assert.Equal(new Point(55, 70), panel.Location);
        }
    }

    public class PlaceholderTextBoxTests
    {
        [Fact]
        public void The_hint_shows_only_while_the_box_is_empty_and_unfocused()
        {
            // While the box is empty, the base TextBox.Text holds the hint but the control's own
            // Text reports an empty string, so the cast reads what is drawn.
            var box = new App.PlaceholderTextBox { PlaceHolderText = "hint" };
            Assert.Equal(string.Empty, box.Text);
            Assert.Equal("hint", ((TextBox)box).Text);
            box.Text = "set";
            // Focus leaves real text alone. Losing focus while empty brings the hint back, and
            // regaining focus clears it for typing.
            Raise.Event(box, "OnGotFocus", EventArgs.Empty);
            Assert.Equal("set", box.Text);
            box.Text = string.Empty;
            Raise.Event(box, "OnLostFocus", EventArgs.Empty);
            Assert.Equal("hint", ((TextBox)box).Text);
            Raise.Event(box, "OnGotFocus", EventArgs.Empty);
            Assert.Equal(string.Empty, ((TextBox)box).Text);
            // Typed text survives losing and regaining focus.
            box.Text = "typed";
            Raise.Event(box, "OnLostFocus", EventArgs.Empty);
            Raise.Event(box, "OnGotFocus", EventArgs.Empty);
            Assert.Equal("typed", box.Text);
        }

        [Fact]
        public void Keys_are_filtered_by_IsUint_then_IsHex()
        {
            // The same key filter order as TxtBox: IsUint is checked first, then IsHex.
            var box = new App.PlaceholderTextBox { IsUint = true, IsHex = true };
            Assert.True(Raise.KeyPressHandled(box, 'a'));
            box.IsUint = false;
            Assert.False(Raise.KeyPressHandled(box, 'a'));
            Assert.True(Raise.KeyPressHandled(box, 'z'));
        }
    }
}

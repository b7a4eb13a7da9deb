using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using App.Strings;
using BaseControls;
using WinFormsControls;

namespace App
{
    /// <summary>
    /// Dialog that sends one hex command typed by the user as a single packet, then closes.
    /// </summary>
    public class SendCommandForm : BaseForm
    {
        private object[] _oParamsFromSender;
        private LblBase LblTitle;
        private TxtBox TxtCustomCommand;
        private BtnBase btnSend;
        private BtnBase BtnKeyboard;
        private ToolTip MyToolTip;
        private BtnBase BtnClose;
        private byte[] _commandBytes = null;
        private string _param = string.Empty;
        private IContainer components = null;

        public SendCommandForm()
        {
            InitializeComponent();
            ApplyLocalizedTexts();
        }

        /// <summary>
        /// Only the first element is read, and it must be a string, or the cast throws. A null
        /// array or an empty one leaves _param empty.
        /// </summary>
        public SendCommandForm(object[] paramsFromSender)
        {
            InitializeComponent();
            ApplyLocalizedTexts();
            if (paramsFromSender != null)
            {
                _oParamsFromSender = paramsFromSender;
                if (paramsFromSender.Length != 0)
                {
                    _param = (string)paramsFromSender[0];
                }
            }
        }

        private void SendCommandForm_Load(object sender, EventArgs e)
        {
        }

        public void ApplyLocalizedTexts()
        {
            string title = StringDecoder.GetString80();
            Text = title;
            LblTitle.Text = title;
            MyToolTip.SetToolTip(BtnKeyboard, StringDecoder.GetString328());
            BtnClose.Text = StringDecoder.GetString58();
            btnSend.Text = StringDecoder.GetString329();
        }

        /// <summary>
        /// The form stays open when validation fails so the user can correct the text. It closes
        /// only after the packet has been handed to the packetizer.
        /// </summary>
        private void SendCommand()
        {
            if (ValidateCommand())
            {
                Program.mainFrm.myMFDevice.serialPacketizer.SendPacket(_commandBytes);
                Close();
            }
        }

        private bool ValidateCommand()
        {
            bool isValid = false;
            string command = TxtCustomCommand.Text;
            // The length is checked to be even before parsing, because ParseHex would throw on a
            // trailing single character.
            if (command.Length < 1)
            {
                MessageBox.Show(StringDecoder.GetString330());
            }
            else if (command.Length % 2 != 0)
            {
                MessageBox.Show(StringDecoder.GetString331());
            }
            else
            {
                _commandBytes = ParseHex(command);
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Two hex characters make one byte: "0A1B" gives { 0x0A, 0x1B }, and a length of 4 gives 2
        /// bytes. The caller must pass an even length. Convert.ToByte with base 16 throws
        /// FormatException on a pair that is not hex.
        /// </summary>
        public static byte[] ParseHex(string hex)
        {
            int length = hex.Length;
            byte[] bytes = new byte[length / 2];
            for (int i = 0; i < length; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }
            return bytes;
        }

        private void BtnKeyboard_Click(object sender, EventArgs e)
        {
            WFormsFuncs.ShowKeyboard();
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BtnSend_Click(object sender, EventArgs e)
        {
            SendCommand();
        }

        /// <summary>
        /// components owns the ToolTip, so disposing it releases the tooltip too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SendCommandForm));
            this.LblTitle = new LblBase();
            this.TxtCustomCommand = new TxtBox();
            this.btnSend = new BtnBase();
            this.BtnKeyboard = new BtnBase();
            this.MyToolTip = new ToolTip(this.components);
            this.BtnClose = new BtnBase();
            this.SuspendLayout();
            // 
            // LblTitle
            // 
            this.LblTitle.AdminOnly = false;
            this.LblTitle.AutoSize = true;
            this.LblTitle.Font = new Font(StringDecoder.GetString54(), 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(161)));
            this.LblTitle.ForeColor = Color.Chocolate;
            this.LblTitle.LangKey = null;
            this.LblTitle.Location = new Point(12, 9);
            this.LblTitle.Name = StringDecoder.GetString332();
            this.LblTitle.Size = new Size(145, 21);
            this.LblTitle.TabIndex = 400;
            this.LblTitle.Text = StringDecoder.GetString80();
            // 
            // TxtCustomCommand
            // 
            this.TxtCustomCommand.BackColor = Color.FromArgb(68, 68, 68);
            this.TxtCustomCommand.BorderStyle = BorderStyle.FixedSingle;
            this.TxtCustomCommand.Font = new Font(StringDecoder.GetString54(), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(161)));
            this.TxtCustomCommand.ForeColor = Color.WhiteSmoke;
            this.TxtCustomCommand.IsEditBox = false;
            this.TxtCustomCommand.IsHex = true;
            this.TxtCustomCommand.IsUint = false;
            this.TxtCustomCommand.Location = new Point(12, 73);
            this.TxtCustomCommand.Name = StringDecoder.GetString333();
            this.TxtCustomCommand.OldValue = null;
            this.TxtCustomCommand.Size = new Size(776, 25);
            this.TxtCustomCommand.TabIndex = 1;
            this.TxtCustomCommand.ValidationLevel = -1;
            // 
            // btnSend
            // 
            this.btnSend.AdminOnly = false;
            this.btnSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSend.Cursor = Cursors.Hand;
            this.btnSend.FlatStyle = FlatStyle.Flat;
            this.btnSend.Font = new Font(StringDecoder.GetString54(), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(161)));
            this.btnSend.ForeColor = Color.WhiteSmoke;
            this.btnSend.Image = ((Image)(resources.GetObject(StringDecoder.GetString334())));
            this.btnSend.ImageAlign = ContentAlignment.TopCenter;
            this.btnSend.InitialBackColor = Color.Empty;
            this.btnSend.LangKey = null;
            this.btnSend.Location = new Point(581, 134);
            this.btnSend.Name = StringDecoder.GetString335();
            this.btnSend.Size = new Size(101, 50);
            this.btnSend.TabIndex = 2;
            this.btnSend.TagC = null;
            this.btnSend.Text = StringDecoder.GetString329();
            this.btnSend.TextAlign = ContentAlignment.BottomCenter;
            this.btnSend.ThemeType = default(WFormsGenDef.ThemeType);
            this.btnSend.UseVisualStyleBackColor = false;
            this.btnSend.Click += new EventHandler(this.BtnSend_Click);
            // 
            // BtnKeyboard
            // 
            this.BtnKeyboard.AdminOnly = false;
            this.BtnKeyboard.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.BtnKeyboard.Cursor = Cursors.Hand;
            this.BtnKeyboard.FlatAppearance.BorderSize = 0;
            this.BtnKeyboard.FlatStyle = FlatStyle.Flat;
            this.BtnKeyboard.Font = new Font(StringDecoder.GetString54(), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(161)));
            this.BtnKeyboard.Image = ((Image)(resources.GetObject(StringDecoder.GetString324())));
            this.BtnKeyboard.InitialBackColor = Color.Empty;
            this.BtnKeyboard.LangKey = null;
            this.BtnKeyboard.Location = new Point(742, 12);
            this.BtnKeyboard.Name = StringDecoder.GetString325();
            this.BtnKeyboard.Size = new Size(45, 35);
            this.BtnKeyboard.TabIndex = 5;
            this.BtnKeyboard.TagC = null;
            this.BtnKeyboard.TextImageRelation = TextImageRelation.ImageAboveText;
            this.BtnKeyboard.ThemeType = default(WFormsGenDef.ThemeType);
            this.BtnKeyboard.UseVisualStyleBackColor = false;
            this.BtnKeyboard.Click += new EventHandler(this.BtnKeyboard_Click);
            // 
            // BtnClose
            // 
            this.BtnClose.AdminOnly = false;
            this.BtnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.BtnClose.BackColor = Color.FromArgb(60, 56, 54);
            this.BtnClose.Cursor = Cursors.Hand;
            this.BtnClose.DialogResult = DialogResult.No;
            this.BtnClose.FlatStyle = FlatStyle.Flat;
            this.BtnClose.Font = new Font(StringDecoder.GetString54(), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(161)));
            this.BtnClose.ForeColor = Color.WhiteSmoke;
            this.BtnClose.Image = ((Image)(resources.GetObject(StringDecoder.GetString55())));
            this.BtnClose.ImageAlign = ContentAlignment.TopCenter;
            this.BtnClose.InitialBackColor = Color.Empty;
            this.BtnClose.LangKey = StringDecoder.GetString56();
            this.BtnClose.Location = new Point(687, 134);
            this.BtnClose.Name = StringDecoder.GetString57();
            this.BtnClose.Size = new Size(101, 50);
            this.BtnClose.TabIndex = 401;
            this.BtnClose.TagC = null;
            this.BtnClose.Text = StringDecoder.GetString58();
            this.BtnClose.TextAlign = ContentAlignment.BottomCenter;
            this.BtnClose.ThemeType = default(WFormsGenDef.ThemeType);
            this.BtnClose.UseVisualStyleBackColor = false;
            this.BtnClose.Click += new EventHandler(this.BtnClose_Click);
            // 
            // SendCommandForm
            // 
            this.AutoScaleDimensions = new SizeF(8F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(60, 56, 54);
            this.ClientSize = new Size(800, 196);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.BtnKeyboard);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.TxtCustomCommand);
            this.Controls.Add(this.LblTitle);
            this.MinimumSize = new Size(816, 235);
            this.Name = StringDecoder.GetString336();
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = StringDecoder.GetString80();
            this.Load += new EventHandler(this.SendCommandForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

using App.Strings;

namespace App
{
    partial class RfChannelForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RfChannelForm));
            this.panelCustomSettings = new BaseControls.PanelBase();
            this.lblNid = new BaseControls.LblBase();
            this.lblSetToDefaults = new BaseControls.LinkLabelBase();
            this.lblRfChannel = new BaseControls.LblBase();
            this.txtNidToGo = new BaseControls.TxtBox();
            this.cboRfChannelToGo = new BaseControls.CboBox();
            this.txtSidToGo = new BaseControls.TxtBox();
            this.lblSid = new BaseControls.LblBase();
            this.picBoxWait3 = new BaseControls.PicBoxWait();
            this.btnChange = new BaseControls.BtnBase();
            this.panelCurrentValues = new BaseControls.PanelBase();
            this.txtUidCurr = new BaseControls.TxtBox();
            this.lblBase1 = new BaseControls.LblBase();
            this.txtRfChannelCurr = new BaseControls.TxtBox();
            this.lblRfChannelCurr = new BaseControls.LblBase();
            this.txtSidCurr = new BaseControls.TxtBox();
            this.lblSidCurr = new BaseControls.LblBase();
            this.lblCurrentValues = new BaseControls.LblBase();
            this.MyToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.BtnKeyboard = new BaseControls.BtnBase();
            this.BtnClose = new BaseControls.BtnBase();
            this.lblNewValues = new BaseControls.LblBase();
            this.picBoxPhase = new System.Windows.Forms.PictureBox();
            this.panelCustomSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxWait3)).BeginInit();
            this.panelCurrentValues.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxPhase)).BeginInit();
            this.SuspendLayout();
            // 
            // panelCustomSettings
            // 
            this.panelCustomSettings.BackColor = System.Drawing.Color.Gainsboro;
            this.panelCustomSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCustomSettings.Controls.Add(this.lblNid);
            this.panelCustomSettings.Controls.Add(this.lblSetToDefaults);
            this.panelCustomSettings.Controls.Add(this.lblRfChannel);
            this.panelCustomSettings.Controls.Add(this.txtNidToGo);
            this.panelCustomSettings.Controls.Add(this.cboRfChannelToGo);
            this.panelCustomSettings.Controls.Add(this.txtSidToGo);
            this.panelCustomSettings.Controls.Add(this.lblSid);
            this.panelCustomSettings.Cursor = System.Windows.Forms.Cursors.Default;
            this.panelCustomSettings.Font = new System.Drawing.Font(StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.panelCustomSettings.Location = new System.Drawing.Point(297, 53);
            this.panelCustomSettings.Name = StringDecoder.GetString422();
            this.panelCustomSettings.Size = new System.Drawing.Size(263, 150);
            this.panelCustomSettings.TabIndex = 110;
            // 
            // lblNid
            // 
            this.lblNid.AdminOnly = false;
            this.lblNid.AutoSize = true;
            this.lblNid.Font = new System.Drawing.Font(StringDecoder.GetString314(), 9.75F, System.Drawing.FontStyle.Bold);
            this.lblNid.LangKey = null;
            this.lblNid.Location = new System.Drawing.Point(3, 108);
            this.lblNid.Name = StringDecoder.GetString423();
            this.lblNid.Size = new System.Drawing.Size(44, 17);
            this.lblNid.TabIndex = 118;
            this.lblNid.Text = StringDecoder.GetString424();
            this.lblNid.Visible = false;
            // 
            // lblSetToDefaults
            // 
            this.lblSetToDefaults.AdminOnly = false;
            this.lblSetToDefaults.AutoSize = true;
            this.lblSetToDefaults.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSetToDefaults.Font = new System.Drawing.Font(StringDecoder.GetString314(), 9.5F, System.Drawing.FontStyle.Bold);
            this.lblSetToDefaults.InitialBackColor = System.Drawing.Color.Empty;
            this.lblSetToDefaults.LangKey = null;
            this.lblSetToDefaults.Location = new System.Drawing.Point(4, 9);
            this.lblSetToDefaults.Name = StringDecoder.GetString425();
            this.lblSetToDefaults.Size = new System.Drawing.Size(152, 17);
            this.lblSetToDefaults.TabIndex = 117;
            this.lblSetToDefaults.TabStop = true;
            this.lblSetToDefaults.TagC = null;
            this.lblSetToDefaults.Text = StringDecoder.GetString426();
            this.lblSetToDefaults.ThemeType = BaseControls.WFormsGenDef.ThemeType.Secondary;
            this.lblSetToDefaults.Click += new System.EventHandler(this.CustomizeresetToDefaults);
            // 
            // lblRfChannel
            // 
            this.lblRfChannel.AdminOnly = false;
            this.lblRfChannel.AutoSize = true;
            this.lblRfChannel.Font = new System.Drawing.Font(StringDecoder.GetString314(), 9.75F, System.Drawing.FontStyle.Bold);
            this.lblRfChannel.LangKey = null;
            this.lblRfChannel.Location = new System.Drawing.Point(3, 72);
            this.lblRfChannel.Name = StringDecoder.GetString427();
            this.lblRfChannel.Size = new System.Drawing.Size(81, 17);
            this.lblRfChannel.TabIndex = 116;
            this.lblRfChannel.Text = StringDecoder.GetString428();
            // 
            // txtNidToGo
            // 
            this.txtNidToGo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNidToGo.Font = new System.Drawing.Font(StringDecoder.GetString314(), 9.75F, System.Drawing.FontStyle.Bold);
            this.txtNidToGo.IsEditBox = false;
            this.txtNidToGo.IsHex = true;
            this.txtNidToGo.IsUint = false;
            this.txtNidToGo.Location = new System.Drawing.Point(85, 104);
            this.txtNidToGo.MaxLength = 8;
            this.txtNidToGo.Name = StringDecoder.GetString429();
            this.txtNidToGo.OldValue = null;
            this.txtNidToGo.ReadOnly = true;
            this.txtNidToGo.Size = new System.Drawing.Size(86, 25);
            this.txtNidToGo.TabIndex = 114;
            this.txtNidToGo.ValidationLevel = -1;
            this.txtNidToGo.Visible = false;
            this.txtNidToGo.Leave += new System.EventHandler(this.CustomizetxtSelectedValueValidating);
            // 
            // cboRfChannelToGo
            // 
            this.cboRfChannelToGo.AdminOnly = false;
            this.cboRfChannelToGo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cboRfChannelToGo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRfChannelToGo.Font = new System.Drawing.Font(StringDecoder.GetString314(), 9.75F, System.Drawing.FontStyle.Bold);
            this.cboRfChannelToGo.FormattingEnabled = true;
            this.cboRfChannelToGo.Location = new System.Drawing.Point(85, 68);
            this.cboRfChannelToGo.Name = StringDecoder.GetString430();
            this.cboRfChannelToGo.OldValue = null;
            this.cboRfChannelToGo.Size = new System.Drawing.Size(86, 25);
            this.cboRfChannelToGo.TabIndex = 116;
            this.cboRfChannelToGo.SelectedIndexChanged += new System.EventHandler(this.cboRfChannelToGo_SelectedIndexChanged);
            // 
            // txtSidToGo
            // 
            this.txtSidToGo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSidToGo.Font = new System.Drawing.Font(StringDecoder.GetString314(), 9.75F, System.Drawing.FontStyle.Bold);
            this.txtSidToGo.IsEditBox = false;
            this.txtSidToGo.IsHex = true;
            this.txtSidToGo.IsUint = false;
            this.txtSidToGo.Location = new System.Drawing.Point(85, 34);
            this.txtSidToGo.MaxLength = 8;
            this.txtSidToGo.Name = StringDecoder.GetString431();
            this.txtSidToGo.OldValue = null;
            this.txtSidToGo.Size = new System.Drawing.Size(86, 25);
            this.txtSidToGo.TabIndex = 112;
            this.txtSidToGo.ValidationLevel = -1;
            this.txtSidToGo.Leave += new System.EventHandler(this.CustomizetxtSelectedValueValidating);
            // 
            // lblSid
            // 
            this.lblSid.AdminOnly = false;
            this.lblSid.AutoSize = true;
            this.lblSid.Font = new System.Drawing.Font(StringDecoder.GetString314(), 9.75F, System.Drawing.FontStyle.Bold);
            this.lblSid.LangKey = null;
            this.lblSid.Location = new System.Drawing.Point(3, 38);
            this.lblSid.Name = StringDecoder.GetString432();
            this.lblSid.Size = new System.Drawing.Size(33, 17);
            this.lblSid.TabIndex = 111;
            this.lblSid.Text = StringDecoder.GetString433();
            // 
            // picBoxWait3
            // 
            this.picBoxWait3.BackColor = System.Drawing.Color.FromArgb(60, 56, 54);
            this.picBoxWait3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBoxWait3.Image = ((System.Drawing.Image)(resources.GetObject(StringDecoder.GetString434())));
            this.picBoxWait3.InitialBackColor = System.Drawing.Color.Empty;
            this.picBoxWait3.Location = new System.Drawing.Point(566, 165);
            this.picBoxWait3.Name = StringDecoder.GetString435();
            this.picBoxWait3.Size = new System.Drawing.Size(43, 38);
            this.picBoxWait3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBoxWait3.TabIndex = 119;
            this.picBoxWait3.TabStop = false;
            this.picBoxWait3.TagC = null;
            this.picBoxWait3.Visible = false;
            // 
            // btnChange
            // 
            this.btnChange.AdminOnly = false;
            this.btnChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChange.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnChange.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChange.Font = new System.Drawing.Font(StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.btnChange.ForeColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.btnChange.Image = ((System.Drawing.Image)(resources.GetObject(StringDecoder.GetString436())));
            this.btnChange.InitialBackColor = System.Drawing.Color.Empty;
            this.btnChange.LangKey = StringDecoder.GetString437();
            this.btnChange.Location = new System.Drawing.Point(448, 253);
            this.btnChange.Name = StringDecoder.GetString438();
            this.btnChange.Size = new System.Drawing.Size(101, 50);
            this.btnChange.TabIndex = 125;
            this.btnChange.TagC = StringDecoder.GetString439();
            this.btnChange.Text = StringDecoder.GetString439();
            this.btnChange.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnChange.ThemeType = BaseControls.WFormsGenDef.ThemeType.Primary;
            this.btnChange.UseVisualStyleBackColor = false;
            this.btnChange.Click += new System.EventHandler(this.cmdChange_Click);
            // 
            // panelCurrentValues
            // 
            this.panelCurrentValues.BackColor = System.Drawing.Color.FromArgb(158, 154, 150);
            this.panelCurrentValues.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCurrentValues.Controls.Add(this.txtUidCurr);
            this.panelCurrentValues.Controls.Add(this.lblBase1);
            this.panelCurrentValues.Controls.Add(this.txtRfChannelCurr);
            this.panelCurrentValues.Controls.Add(this.lblRfChannelCurr);
            this.panelCurrentValues.Controls.Add(this.txtSidCurr);
            this.panelCurrentValues.Controls.Add(this.lblSidCurr);
            this.panelCurrentValues.Cursor = System.Windows.Forms.Cursors.Default;
            this.panelCurrentValues.Font = new System.Drawing.Font(StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.panelCurrentValues.Location = new System.Drawing.Point(7, 53);
            this.panelCurrentValues.Name = StringDecoder.GetString440();
            this.panelCurrentValues.Size = new System.Drawing.Size(263, 150);
            this.panelCurrentValues.TabIndex = 118;
            // 
            // txtUidCurr
            // 
            this.txtUidCurr.BackColor = System.Drawing.Color.FromArgb(188, 184, 180);
            this.txtUidCurr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUidCurr.Font = new System.Drawing.Font(StringDecoder.GetString314(), 9.75F, System.Drawing.FontStyle.Bold);
            this.txtUidCurr.IsEditBox = false;
            this.txtUidCurr.IsHex = false;
            this.txtUidCurr.IsUint = false;
            this.txtUidCurr.Location = new System.Drawing.Point(91, 9);
            this.txtUidCurr.MaxLength = 8;
            this.txtUidCurr.Name = StringDecoder.GetString441();
            this.txtUidCurr.OldValue = null;
            this.txtUidCurr.ReadOnly = true;
            this.txtUidCurr.Size = new System.Drawing.Size(86, 25);
            this.txtUidCurr.TabIndex = 172;
            this.txtUidCurr.ValidationLevel = -1;
            // 
            // lblBase1
            // 
            this.lblBase1.AdminOnly = false;
            this.lblBase1.AutoSize = true;
            this.lblBase1.Font = new System.Drawing.Font(StringDecoder.GetString314(), 9.75F, System.Drawing.FontStyle.Bold);
            this.lblBase1.LangKey = null;
            this.lblBase1.Location = new System.Drawing.Point(5, 13);
            this.lblBase1.Name = StringDecoder.GetString308();
            this.lblBase1.Size = new System.Drawing.Size(35, 17);
            this.lblBase1.TabIndex = 171;
            this.lblBase1.Text = StringDecoder.GetString442();
            // 
            // txtRfChannelCurr
            // 
            this.txtRfChannelCurr.BackColor = System.Drawing.Color.FromArgb(188, 184, 180);
            this.txtRfChannelCurr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRfChannelCurr.Font = new System.Drawing.Font(StringDecoder.GetString314(), 9.75F, System.Drawing.FontStyle.Bold);
            this.txtRfChannelCurr.IsEditBox = false;
            this.txtRfChannelCurr.IsHex = false;
            this.txtRfChannelCurr.IsUint = false;
            this.txtRfChannelCurr.Location = new System.Drawing.Point(91, 69);
            this.txtRfChannelCurr.MaxLength = 8;
            this.txtRfChannelCurr.Name = StringDecoder.GetString443();
            this.txtRfChannelCurr.OldValue = null;
            this.txtRfChannelCurr.ReadOnly = true;
            this.txtRfChannelCurr.Size = new System.Drawing.Size(52, 25);
            this.txtRfChannelCurr.TabIndex = 170;
            this.txtRfChannelCurr.ValidationLevel = -1;
            // 
            // lblRfChannelCurr
            // 
            this.lblRfChannelCurr.AdminOnly = false;
            this.lblRfChannelCurr.AutoSize = true;
            this.lblRfChannelCurr.Font = new System.Drawing.Font(StringDecoder.GetString314(), 9.75F, System.Drawing.FontStyle.Bold);
            this.lblRfChannelCurr.LangKey = null;
            this.lblRfChannelCurr.Location = new System.Drawing.Point(4, 73);
            this.lblRfChannelCurr.Name = StringDecoder.GetString444();
            this.lblRfChannelCurr.Size = new System.Drawing.Size(81, 17);
            this.lblRfChannelCurr.TabIndex = 116;
            this.lblRfChannelCurr.Text = StringDecoder.GetString428();
            // 
            // txtSidCurr
            // 
            this.txtSidCurr.BackColor = System.Drawing.Color.FromArgb(188, 184, 180);
            this.txtSidCurr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSidCurr.Font = new System.Drawing.Font(StringDecoder.GetString314(), 9.75F, System.Drawing.FontStyle.Bold);
            this.txtSidCurr.IsEditBox = false;
            this.txtSidCurr.IsHex = false;
            this.txtSidCurr.IsUint = false;
            this.txtSidCurr.Location = new System.Drawing.Point(90, 38);
            this.txtSidCurr.MaxLength = 8;
            this.txtSidCurr.Name = StringDecoder.GetString445();
            this.txtSidCurr.OldValue = null;
            this.txtSidCurr.ReadOnly = true;
            this.txtSidCurr.Size = new System.Drawing.Size(86, 25);
            this.txtSidCurr.TabIndex = 160;
            this.txtSidCurr.ValidationLevel = -1;
            // 
            // lblSidCurr
            // 
            this.lblSidCurr.AdminOnly = false;
            this.lblSidCurr.AutoSize = true;
            this.lblSidCurr.Font = new System.Drawing.Font(StringDecoder.GetString314(), 9.75F, System.Drawing.FontStyle.Bold);
            this.lblSidCurr.LangKey = null;
            this.lblSidCurr.Location = new System.Drawing.Point(4, 42);
            this.lblSidCurr.Name = StringDecoder.GetString446();
            this.lblSidCurr.Size = new System.Drawing.Size(33, 17);
            this.lblSidCurr.TabIndex = 111;
            this.lblSidCurr.Text = StringDecoder.GetString433();
            // 
            // lblCurrentValues
            // 
            this.lblCurrentValues.AdminOnly = false;
            this.lblCurrentValues.AutoSize = true;
            this.lblCurrentValues.Font = new System.Drawing.Font(StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblCurrentValues.ForeColor = System.Drawing.Color.Chocolate;
            this.lblCurrentValues.LangKey = StringDecoder.GetString78();
            this.lblCurrentValues.Location = new System.Drawing.Point(7, 28);
            this.lblCurrentValues.Name = StringDecoder.GetString447();
            this.lblCurrentValues.Size = new System.Drawing.Size(96, 17);
            this.lblCurrentValues.TabIndex = 126;
            this.lblCurrentValues.Text = StringDecoder.GetString448();
            // 
            // BtnKeyboard
            // 
            this.BtnKeyboard.AdminOnly = false;
            this.BtnKeyboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnKeyboard.BackColor = System.Drawing.Color.FromArgb(60, 56, 54);
            this.BtnKeyboard.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnKeyboard.FlatAppearance.BorderSize = 0;
            this.BtnKeyboard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnKeyboard.Font = new System.Drawing.Font(StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.BtnKeyboard.Image = ((System.Drawing.Image)(resources.GetObject(StringDecoder.GetString324())));
            this.BtnKeyboard.InitialBackColor = System.Drawing.Color.Empty;
            this.BtnKeyboard.LangKey = null;
            this.BtnKeyboard.Location = new System.Drawing.Point(611, 10);
            this.BtnKeyboard.Name = StringDecoder.GetString325();
            this.BtnKeyboard.Size = new System.Drawing.Size(45, 35);
            this.BtnKeyboard.TabIndex = 223;
            this.BtnKeyboard.TagC = null;
            this.BtnKeyboard.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BtnKeyboard.ThemeType = BaseControls.WFormsGenDef.ThemeType.Secondary;
            this.BtnKeyboard.UseVisualStyleBackColor = false;
            this.BtnKeyboard.Click += new System.EventHandler(this.cmdShowKeyboard_Click);
            // 
            // BtnClose
            // 
            this.BtnClose.AdminOnly = false;
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.BackColor = System.Drawing.Color.FromArgb(60, 56, 54);
            this.BtnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnClose.DialogResult = System.Windows.Forms.DialogResult.No;
            this.BtnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnClose.Font = new System.Drawing.Font(StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.BtnClose.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.BtnClose.Image = ((System.Drawing.Image)(resources.GetObject(StringDecoder.GetString55())));
            this.BtnClose.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.BtnClose.InitialBackColor = System.Drawing.Color.Empty;
            this.BtnClose.LangKey = StringDecoder.GetString56();
            this.BtnClose.Location = new System.Drawing.Point(555, 253);
            this.BtnClose.Name = StringDecoder.GetString57();
            this.BtnClose.Size = new System.Drawing.Size(101, 50);
            this.BtnClose.TabIndex = 224;
            this.BtnClose.TagC = null;
            this.BtnClose.Text = StringDecoder.GetString58();
            this.BtnClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BtnClose.ThemeType = BaseControls.WFormsGenDef.ThemeType.Primary;
            this.BtnClose.UseVisualStyleBackColor = false;
            this.BtnClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // lblNewValues
            // 
            this.lblNewValues.AdminOnly = false;
            this.lblNewValues.AutoSize = true;
            this.lblNewValues.Font = new System.Drawing.Font(StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblNewValues.ForeColor = System.Drawing.Color.Chocolate;
            this.lblNewValues.LangKey = StringDecoder.GetString78();
            this.lblNewValues.Location = new System.Drawing.Point(297, 28);
            this.lblNewValues.Name = StringDecoder.GetString449();
            this.lblNewValues.Size = new System.Drawing.Size(77, 17);
            this.lblNewValues.TabIndex = 225;
            this.lblNewValues.Text = StringDecoder.GetString450();
            // 
            // picBoxPhase
            // 
            this.picBoxPhase.Location = new System.Drawing.Point(566, 178);
            this.picBoxPhase.Name = StringDecoder.GetString451();
            this.picBoxPhase.Size = new System.Drawing.Size(40, 25);
            this.picBoxPhase.TabIndex = 226;
            this.picBoxPhase.TabStop = false;
            // 
            // RfChannelForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(60, 56, 54);
            this.ClientSize = new System.Drawing.Size(668, 315);
            this.Controls.Add(this.picBoxPhase);
            this.Controls.Add(this.lblNewValues);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.BtnKeyboard);
            this.Controls.Add(this.lblCurrentValues);
            this.Controls.Add(this.panelCurrentValues);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.picBoxWait3);
            this.Controls.Add(this.panelCustomSettings);
            this.Name = StringDecoder.GetString452();
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringDecoder.GetString453();
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormClosing_Event);
            this.Load += new System.EventHandler(this.RfChannelForm_Load);
            this.panelCustomSettings.ResumeLayout(false);
            this.panelCustomSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxWait3)).EndInit();
            this.panelCurrentValues.ResumeLayout(false);
            this.panelCurrentValues.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxPhase)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private BaseControls.PanelBase panelCustomSettings;
        private BaseControls.LblBase lblSid;
        private BaseControls.TxtBox txtNidToGo;
        private BaseControls.CboBox cboRfChannelToGo;
        private BaseControls.TxtBox txtSidToGo;
        private BaseControls.LblBase lblRfChannel;
        private BaseControls.PicBoxWait picBoxWait3;
        private BaseControls.BtnBase btnChange;
        private BaseControls.LinkLabelBase lblSetToDefaults;
        private BaseControls.PanelBase panelCurrentValues;
        private BaseControls.LblBase lblRfChannelCurr;
        private BaseControls.TxtBox txtSidCurr;
        private BaseControls.LblBase lblSidCurr;
        private BaseControls.LblBase lblCurrentValues;
        private BaseControls.TxtBox txtRfChannelCurr;
        private System.Windows.Forms.ToolTip MyToolTip;
        private BaseControls.BtnBase BtnKeyboard;
        private BaseControls.BtnBase BtnClose;
        private BaseControls.LblBase lblNewValues;
        private BaseControls.LblBase lblNid;
        private BaseControls.TxtBox txtUidCurr;
        private BaseControls.LblBase lblBase1;
        private System.Windows.Forms.PictureBox picBoxPhase;
    }
}

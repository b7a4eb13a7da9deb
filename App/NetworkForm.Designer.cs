namespace App
{
    partial class NetworkForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ComboBox ComboTmNetwork;
        private BaseControls.BtnBase BtnAdd;
        private BaseControls.BtnBase BtnDelete;
        private BaseControls.BtnBase BtnClose;
        private BaseControls.LblBase LblSID;
        private BaseControls.TxtBox TxtBoxSID;
        private BaseControls.LblBase LblFromNID;
        private BaseControls.LblBase LblFromChannel;
        private BaseControls.CboBox CboChannel;
        private BaseControls.TxtBox TxtBoxNID;
        private BaseControls.LblBase lblBase1;

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkForm));
            this.ComboTmNetwork = new System.Windows.Forms.ComboBox();
            this.BtnAdd = new BaseControls.BtnBase();
            this.BtnDelete = new BaseControls.BtnBase();
            this.BtnClose = new BaseControls.BtnBase();
            this.LblSID = new BaseControls.LblBase();
            this.TxtBoxSID = new BaseControls.TxtBox();
            this.LblFromNID = new BaseControls.LblBase();
            this.LblFromChannel = new BaseControls.LblBase();
            this.CboChannel = new BaseControls.CboBox();
            this.TxtBoxNID = new BaseControls.TxtBox();
            this.lblBase1 = new BaseControls.LblBase();
            this.SuspendLayout();
            // 
            // ComboTmNetwork
            // 
            this.ComboTmNetwork.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboTmNetwork.Font = new System.Drawing.Font(global::App.Strings.StringDecoder.GetString54(), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboTmNetwork.FormattingEnabled = true;
            this.ComboTmNetwork.Location = new System.Drawing.Point(12, 137);
            this.ComboTmNetwork.Name = "ComboTmNetwork";
            this.ComboTmNetwork.Size = new System.Drawing.Size(383, 29);
            this.ComboTmNetwork.TabIndex = 5;
            // 
            // BtnAdd
            // 
            this.BtnAdd.AdminOnly = false;
            this.BtnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnAdd.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.BtnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnAdd.Font = new System.Drawing.Font(global::App.Strings.StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.BtnAdd.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.BtnAdd.HelpTag = null;
            this.BtnAdd.InitialBackColor = System.Drawing.Color.Empty;
            this.BtnAdd.LangKey = "ADD";
            this.BtnAdd.Location = new System.Drawing.Point(401, 53);
            this.BtnAdd.Name = "BtnAdd";
            this.BtnAdd.Size = new System.Drawing.Size(101, 29);
            this.BtnAdd.TabIndex = 4;
            this.BtnAdd.TagC = null;
            this.BtnAdd.Text = "WT_ADD";
            this.BtnAdd.ThemeType = BaseControls.WFormsGenDef.ThemeType.ActionButton;
            this.BtnAdd.UseVisualStyleBackColor = false;
            this.BtnAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // BtnDelete
            // 
            this.BtnDelete.AdminOnly = false;
            this.BtnDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnDelete.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.BtnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnDelete.Font = new System.Drawing.Font(global::App.Strings.StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.BtnDelete.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.BtnDelete.HelpTag = null;
            this.BtnDelete.InitialBackColor = System.Drawing.Color.Empty;
            this.BtnDelete.LangKey = global::App.Strings.StringDecoder.GetString291();
            this.BtnDelete.Location = new System.Drawing.Point(401, 137);
            this.BtnDelete.Name = "BtnDelete";
            this.BtnDelete.Size = new System.Drawing.Size(101, 29);
            this.BtnDelete.TabIndex = 6;
            this.BtnDelete.TagC = null;
            this.BtnDelete.Text = "WT_DELETE";
            this.BtnDelete.ThemeType = BaseControls.WFormsGenDef.ThemeType.ActionButton;
            this.BtnDelete.UseVisualStyleBackColor = false;
            this.BtnDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            // 
            // BtnClose
            // 
            this.BtnClose.AdminOnly = false;
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(56)))), ((int)(((byte)(54)))));
            this.BtnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnClose.DialogResult = System.Windows.Forms.DialogResult.No;
            this.BtnClose.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.BtnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnClose.Font = new System.Drawing.Font(global::App.Strings.StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.BtnClose.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.BtnClose.HelpTag = null;
            this.BtnClose.Image = ((System.Drawing.Image)(resources.GetObject("BtnClose.Image")));
            this.BtnClose.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.BtnClose.InitialBackColor = System.Drawing.Color.Empty;
            this.BtnClose.LangKey = "CLOSE";
            this.BtnClose.Location = new System.Drawing.Point(401, 194);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(101, 50);
            this.BtnClose.TabIndex = 7;
            this.BtnClose.TagC = null;
            this.BtnClose.Text = "WT_EXIT";
            this.BtnClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BtnClose.ThemeType = BaseControls.WFormsGenDef.ThemeType.ActionButton;
            this.BtnClose.UseVisualStyleBackColor = false;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // LblSID
            // 
            this.LblSID.AdminOnly = false;
            this.LblSID.AutoSize = true;
            this.LblSID.Font = new System.Drawing.Font(global::App.Strings.StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.LblSID.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.LblSID.LangKey = null;
            this.LblSID.Location = new System.Drawing.Point(12, 32);
            this.LblSID.Name = "LblSID";
            this.LblSID.Size = new System.Drawing.Size(28, 17);
            this.LblSID.TabIndex = 30;
            this.LblSID.Text = "SID:";
            this.LblSID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TxtBoxSID
            // 
            this.TxtBoxSID.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.TxtBoxSID.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TxtBoxSID.Font = new System.Drawing.Font(global::App.Strings.StringDecoder.GetString54(), 12F, System.Drawing.FontStyle.Bold);
            this.TxtBoxSID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(228)))), ((int)(((byte)(228)))));
            this.TxtBoxSID.IsEditBox = false;
            this.TxtBoxSID.IsHex = true;
            this.TxtBoxSID.IsUint = false;
            this.TxtBoxSID.Location = new System.Drawing.Point(12, 53);
            this.TxtBoxSID.MaxLength = 8;
            this.TxtBoxSID.Name = "TxtBoxSID";
            this.TxtBoxSID.OldValue = null;
            this.TxtBoxSID.Size = new System.Drawing.Size(129, 29);
            this.TxtBoxSID.TabIndex = 1;
            this.TxtBoxSID.ValidationLevel = -1;
            this.TxtBoxSID.Leave += new System.EventHandler(this.TxtBoxSID_Leave);
            // 
            // LblFromNID
            // 
            this.LblFromNID.AdminOnly = false;
            this.LblFromNID.AutoSize = true;
            this.LblFromNID.Font = new System.Drawing.Font(global::App.Strings.StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.LblFromNID.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.LblFromNID.LangKey = null;
            this.LblFromNID.Location = new System.Drawing.Point(266, 32);
            this.LblFromNID.Name = "LblFromNID";
            this.LblFromNID.Size = new System.Drawing.Size(40, 17);
            this.LblFromNID.TabIndex = 32;
            this.LblFromNID.Text = "NID:";
            this.LblFromNID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblFromChannel
            // 
            this.LblFromChannel.AdminOnly = false;
            this.LblFromChannel.AutoSize = true;
            this.LblFromChannel.Font = new System.Drawing.Font(global::App.Strings.StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.LblFromChannel.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.LblFromChannel.LangKey = "CHANNEL";
            this.LblFromChannel.Location = new System.Drawing.Point(159, 32);
            this.LblFromChannel.Name = "LblFromChannel";
            this.LblFromChannel.Size = new System.Drawing.Size(57, 17);
            this.LblFromChannel.TabIndex = 31;
            this.LblFromChannel.Text = "WT_CH:";
            this.LblFromChannel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CboChannel
            // 
            this.CboChannel.AdminOnly = false;
            this.CboChannel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.CboChannel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CboChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboChannel.Font = new System.Drawing.Font(global::App.Strings.StringDecoder.GetString54(), 12F, System.Drawing.FontStyle.Bold);
            this.CboChannel.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.CboChannel.FormattingEnabled = true;
            this.CboChannel.Location = new System.Drawing.Point(159, 53);
            this.CboChannel.Name = "CboChannel";
            this.CboChannel.OldValue = null;
            this.CboChannel.Size = new System.Drawing.Size(90, 29);
            this.CboChannel.TabIndex = 2;
            this.CboChannel.SelectedIndexChanged += new System.EventHandler(this.CboChannel_SelectedIndexChanged);
            // 
            // TxtBoxNID
            // 
            this.TxtBoxNID.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.TxtBoxNID.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TxtBoxNID.Font = new System.Drawing.Font(global::App.Strings.StringDecoder.GetString54(), 12F, System.Drawing.FontStyle.Bold);
            this.TxtBoxNID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(228)))), ((int)(((byte)(228)))));
            this.TxtBoxNID.IsEditBox = false;
            this.TxtBoxNID.IsHex = true;
            this.TxtBoxNID.IsUint = false;
            this.TxtBoxNID.Location = new System.Drawing.Point(266, 53);
            this.TxtBoxNID.MaxLength = 8;
            this.TxtBoxNID.Name = "TxtBoxNID";
            this.TxtBoxNID.OldValue = null;
            this.TxtBoxNID.Size = new System.Drawing.Size(129, 29);
            this.TxtBoxNID.TabIndex = 3;
            this.TxtBoxNID.ValidationLevel = -1;
            this.TxtBoxNID.Leave += new System.EventHandler(this.TxtBoxSID_Leave);
            // 
            // lblBase1
            // 
            this.lblBase1.AdminOnly = false;
            this.lblBase1.AutoSize = true;
            this.lblBase1.Font = new System.Drawing.Font(global::App.Strings.StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblBase1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblBase1.LangKey = "WT_SAVED_COMBO";
            this.lblBase1.Location = new System.Drawing.Point(12, 108);
            this.lblBase1.Name = "lblBase1";
            this.lblBase1.Size = new System.Drawing.Size(92, 17);
            this.lblBase1.TabIndex = 33;
            this.lblBase1.Text = "WT_SAVED :";
            this.lblBase1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // NetworkForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(56)))), ((int)(((byte)(54)))));
            this.ClientSize = new System.Drawing.Size(513, 256);
            this.Controls.Add(this.lblBase1);
            this.Controls.Add(this.LblSID);
            this.Controls.Add(this.TxtBoxSID);
            this.Controls.Add(this.LblFromNID);
            this.Controls.Add(this.LblFromChannel);
            this.Controls.Add(this.CboChannel);
            this.Controls.Add(this.TxtBoxNID);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.BtnDelete);
            this.Controls.Add(this.BtnAdd);
            this.Controls.Add(this.ComboTmNetwork);
            this.MaximumSize = new System.Drawing.Size(529, 295);
            this.MinimumSize = new System.Drawing.Size(529, 295);
            this.Name = "NetworkForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WT_MANAGE_TM_NET";
            this.Load += new System.EventHandler(this.NetworkForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

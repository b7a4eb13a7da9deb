namespace App
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        private BaseControls.LblBase LblConnection;
        private System.Windows.Forms.DataGridView GridNodes;
        private System.Windows.Forms.DataGridView GridDetails;
        private LevelIndicator Level;
        private BaseControls.CboBox CboNetworks;
        private BaseControls.BtnBase BtnReceiveMode;
        private BaseControls.BtnBase BtnStatusRequest;
        private BaseControls.BtnBase BtnChangeNetwork;
        private BaseControls.BtnBase BtnCancel;
        private BaseControls.BtnBase BtnLanguage;
        private BaseControls.BtnBase BtnNetworks;
        private BaseControls.BtnBase BtnRfChannel;
        private BaseControls.BtnBase BtnSendCommand;
        private BaseControls.BtnBase BtnOpenPts;
        private System.Windows.Forms.OpenFileDialog OpenPtsDialog;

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
            this.LblConnection = new BaseControls.LblBase();
            this.GridNodes = new System.Windows.Forms.DataGridView();
            this.GridDetails = new System.Windows.Forms.DataGridView();
            this.Level = new LevelIndicator();
            this.CboNetworks = new BaseControls.CboBox();
            this.BtnReceiveMode = new BaseControls.BtnBase();
            this.BtnStatusRequest = new BaseControls.BtnBase();
            this.BtnChangeNetwork = new BaseControls.BtnBase();
            this.BtnCancel = new BaseControls.BtnBase();
            this.BtnLanguage = new BaseControls.BtnBase();
            this.BtnNetworks = new BaseControls.BtnBase();
            this.BtnRfChannel = new BaseControls.BtnBase();
            this.BtnSendCommand = new BaseControls.BtnBase();
            this.BtnOpenPts = new BaseControls.BtnBase();
            this.OpenPtsDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.GridNodes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // LblConnection
            // 
            this.LblConnection.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.LblConnection.Location = new System.Drawing.Point(12, 9);
            this.LblConnection.Name = "LblConnection";
            this.LblConnection.Size = new System.Drawing.Size(640, 25);
            this.LblConnection.TabIndex = 0;
            this.LblConnection.Text = "Stopped";
            // 
            // GridNodes
            // 
            this.GridNodes.AllowUserToAddRows = false;
            this.GridNodes.AllowUserToDeleteRows = false;
            this.GridNodes.Location = new System.Drawing.Point(12, 40);
            this.GridNodes.Name = "GridNodes";
            this.GridNodes.ReadOnly = true;
            this.GridNodes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridNodes.Size = new System.Drawing.Size(640, 300);
            this.GridNodes.TabIndex = 1;
            this.GridNodes.SelectionChanged += new System.EventHandler(this.GridNodes_SelectionChanged);
            // 
            // GridDetails
            // 
            this.GridDetails.AllowUserToAddRows = false;
            this.GridDetails.AllowUserToDeleteRows = false;
            this.GridDetails.Location = new System.Drawing.Point(660, 40);
            this.GridDetails.Name = "GridDetails";
            this.GridDetails.ReadOnly = true;
            this.GridDetails.Size = new System.Drawing.Size(330, 410);
            this.GridDetails.TabIndex = 2;
            // 
            // Level
            // 
            this.Level.Location = new System.Drawing.Point(1000, 40);
            this.Level.Name = "Level";
            this.Level.Size = new System.Drawing.Size(56, 219);
            this.Level.TabIndex = 3;
            // 
            // CboNetworks
            // 
            this.CboNetworks.BackColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.CboNetworks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CboNetworks.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.CboNetworks.Location = new System.Drawing.Point(268, 353);
            this.CboNetworks.Name = "CboNetworks";
            this.CboNetworks.Size = new System.Drawing.Size(122, 25);
            this.CboNetworks.TabIndex = 3;
            // 
            // BtnReceiveMode
            // 
            this.BtnReceiveMode.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.BtnReceiveMode.Location = new System.Drawing.Point(12, 350);
            this.BtnReceiveMode.Name = "BtnReceiveMode";
            this.BtnReceiveMode.Size = new System.Drawing.Size(122, 40);
            this.BtnReceiveMode.TabIndex = 4;
            this.BtnReceiveMode.Text = "Receive mode";
            this.BtnReceiveMode.Click += new System.EventHandler(this.BtnReceiveMode_Click);
            // 
            // BtnStatusRequest
            // 
            this.BtnStatusRequest.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.BtnStatusRequest.Location = new System.Drawing.Point(140, 350);
            this.BtnStatusRequest.Name = "BtnStatusRequest";
            this.BtnStatusRequest.Size = new System.Drawing.Size(122, 40);
            this.BtnStatusRequest.TabIndex = 5;
            this.BtnStatusRequest.Text = "Status request";
            this.BtnStatusRequest.Click += new System.EventHandler(this.BtnStatusRequest_Click);
            // 
            // BtnChangeNetwork
            // 
            this.BtnChangeNetwork.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.BtnChangeNetwork.Location = new System.Drawing.Point(396, 350);
            this.BtnChangeNetwork.Name = "BtnChangeNetwork";
            this.BtnChangeNetwork.Size = new System.Drawing.Size(122, 40);
            this.BtnChangeNetwork.TabIndex = 7;
            this.BtnChangeNetwork.Text = "Change network";
            this.BtnChangeNetwork.Click += new System.EventHandler(this.BtnChangeNetwork_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.BtnCancel.Location = new System.Drawing.Point(524, 350);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(122, 40);
            this.BtnCancel.TabIndex = 8;
            this.BtnCancel.Text = "Cancel changes";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnLanguage
            // 
            this.BtnLanguage.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.BtnLanguage.Location = new System.Drawing.Point(12, 400);
            this.BtnLanguage.Name = "BtnLanguage";
            this.BtnLanguage.Size = new System.Drawing.Size(122, 40);
            this.BtnLanguage.TabIndex = 9;
            this.BtnLanguage.Text = "Language";
            this.BtnLanguage.Click += new System.EventHandler(this.BtnLanguage_Click);
            // 
            // BtnNetworks
            // 
            this.BtnNetworks.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.BtnNetworks.Location = new System.Drawing.Point(140, 400);
            this.BtnNetworks.Name = "BtnNetworks";
            this.BtnNetworks.Size = new System.Drawing.Size(122, 40);
            this.BtnNetworks.TabIndex = 10;
            this.BtnNetworks.Text = "Networks";
            this.BtnNetworks.Click += new System.EventHandler(this.BtnNetworks_Click);
            // 
            // BtnRfChannel
            // 
            this.BtnRfChannel.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.BtnRfChannel.Location = new System.Drawing.Point(268, 400);
            this.BtnRfChannel.Name = "BtnRfChannel";
            this.BtnRfChannel.Size = new System.Drawing.Size(122, 40);
            this.BtnRfChannel.TabIndex = 11;
            this.BtnRfChannel.Text = "RF channel";
            this.BtnRfChannel.Click += new System.EventHandler(this.BtnRfChannel_Click);
            // 
            // BtnSendCommand
            // 
            this.BtnSendCommand.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.BtnSendCommand.Location = new System.Drawing.Point(396, 400);
            this.BtnSendCommand.Name = "BtnSendCommand";
            this.BtnSendCommand.Size = new System.Drawing.Size(122, 40);
            this.BtnSendCommand.TabIndex = 12;
            this.BtnSendCommand.Text = "Send command";
            this.BtnSendCommand.Click += new System.EventHandler(this.BtnSendCommand_Click);
            // 
            // BtnOpenPts
            // 
            this.BtnOpenPts.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.BtnOpenPts.Location = new System.Drawing.Point(524, 400);
            this.BtnOpenPts.Name = "BtnOpenPts";
            this.BtnOpenPts.Size = new System.Drawing.Size(122, 40);
            this.BtnOpenPts.TabIndex = 13;
            this.BtnOpenPts.Text = "Open PTS file";
            this.BtnOpenPts.Click += new System.EventHandler(this.BtnOpenPts_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(60, 56, 54);
            this.ClientSize = new System.Drawing.Size(1068, 462);
            this.Controls.Add(this.LblConnection);
            this.Controls.Add(this.GridNodes);
            this.Controls.Add(this.GridDetails);
            this.Controls.Add(this.Level);
            this.Controls.Add(this.CboNetworks);
            this.Controls.Add(this.BtnReceiveMode);
            this.Controls.Add(this.BtnStatusRequest);
            this.Controls.Add(this.BtnChangeNetwork);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnLanguage);
            this.Controls.Add(this.BtnNetworks);
            this.Controls.Add(this.BtnRfChannel);
            this.Controls.Add(this.BtnSendCommand);
            this.Controls.Add(this.BtnOpenPts);
            this.Name = "MainForm";
            this.Text = "Radio installation tool";
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.GridNodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridDetails)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

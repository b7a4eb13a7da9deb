/*
 * A dialog that lets the user pick one of four languages with flag buttons. Each flag button
 * carries a language string in TagC, and all four are wired to BtnClick. BtnClick hands that
 * string to Localizer.SetLanguage and closes the form. The close button only closes the form. The
 * constructor must build the controls before UpdateLanguage relabels the close button.
 */
namespace App
{
    using System;
    using App.Strings;

    /// <summary>
    /// Summary description for LanguageForm.
    /// </summary>
    public class LanguageForm : BaseControls.BaseForm
    {
        private BaseControls.BtnBase BtnClose;
        private BaseControls.BtnBase BtnEng;
        private BaseControls.BtnBase BtnGre;
        private BaseControls.BtnBase BtnSwe;
        private BaseControls.BtnBase BtnNor;
        /// <summary>
        /// Holds the last button handled by BtnClick; it is only read inside that call.
        /// </summary>
        private BaseControls.BtnBase _btnSender = null;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private global::System.ComponentModel.IContainer components = null;

        public LanguageForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because BtnClose is null until that method creates
            // it.
            UpdateLanguage();
        }

        private void UpdateLanguage()
        {
            // When the localized lookup returns null or empty, the close button keeps its designer
            // text; the lookup is made twice, once to test and once to assign.
            if (!String.IsNullOrEmpty(Localizer.GetText(StringDecoder.GetString56())))
            {
                BtnClose.Text = Localizer.GetText(StringDecoder.GetString56());
            }
        }

        /// <summary>
        /// Language button clicked. This function pass the language string has button tag.
        /// </summary>
        /// <param name="sender">Expected sender: BaseControls.Button</param>
        /// <param name="e">Empty eventargs</param>
        private void BtnClick(object sender, EventArgs e)
        {
            // Any other sender is ignored, and the form stays open.
            if (!(sender is BaseControls.BtnBase))
            {
                return; //Not expected sender
            }

            _btnSender = (BaseControls.BtnBase)sender;
            string Lang = _btnSender.TagC;

            // All four branches do the same thing; a tag matching none of the four compared
            // strings leaves the language unchanged and the form open.
            if (_btnSender.TagC == StringDecoder.GetString39())
            {
                Localizer.SetLanguage(Lang);
                this.Close();
            }
            else if (_btnSender.TagC == StringDecoder.GetString40())
            {
                Localizer.SetLanguage(Lang);
                this.Close();
            }
            else if (_btnSender.TagC == StringDecoder.GetString41())
            {
                Localizer.SetLanguage(Lang);
                this.Close();
            }
            else if (_btnSender.TagC == StringDecoder.GetString42())
            {
                Localizer.SetLanguage(Lang);
                this.Close();
            }
        }

        /// <summary>
        /// Close button clicked.
        /// </summary>
        /// <param name="sender">Expected sender: BaseControls.Button</param>
        /// <param name="e">Empty eventargs</param>
        private void close_Click(object sender, EventArgs e)
        {
            // Closes without calling Localizer.SetLanguage, so the current language is kept.
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The base form is disposed in every case, even when components is null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguageForm));
            BtnClose = new BaseControls.BtnBase();
            BtnEng = new BaseControls.BtnBase();
            BtnGre = new BaseControls.BtnBase();
            BtnSwe = new BaseControls.BtnBase();
            BtnNor = new BaseControls.BtnBase();
            base.SuspendLayout();
            // 
            // BtnClose
            // 
            BtnClose.AdminOnly = false;
            BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            BtnClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)60))), ((int)(((byte)56))), ((int)(((byte)54))));
            BtnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            BtnClose.DialogResult = System.Windows.Forms.DialogResult.No;
            BtnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtnClose.Font = new System.Drawing.Font(StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            BtnClose.ForeColor = System.Drawing.Color.WhiteSmoke;
            BtnClose.Image = ((System.Drawing.Image)(resources.GetObject(StringDecoder.GetString55())));
            BtnClose.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            BtnClose.InitialBackColor = System.Drawing.Color.Empty;
            BtnClose.LangKey = StringDecoder.GetString78();
            BtnClose.Location = new System.Drawing.Point(272, 136);
            BtnClose.Name = StringDecoder.GetString57();
            BtnClose.Size = new System.Drawing.Size(101, 50);
            BtnClose.TabIndex = 31;
            BtnClose.TagC = null;
            BtnClose.Text = StringDecoder.GetString58();
            BtnClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            BtnClose.ThemeType = default(global::BaseControls.WFormsGenDef.ThemeType);
            BtnClose.UseVisualStyleBackColor = false;
            BtnClose.Click += new System.EventHandler(close_Click);
            // 
            // BtnEng
            // 
            BtnEng.AdminOnly = false;
            BtnEng.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)60))), ((int)(((byte)56))), ((int)(((byte)54))));
            BtnEng.Cursor = System.Windows.Forms.Cursors.Hand;
            BtnEng.DialogResult = System.Windows.Forms.DialogResult.No;
            BtnEng.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtnEng.Font = new System.Drawing.Font(StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            BtnEng.ForeColor = System.Drawing.Color.WhiteSmoke;
            BtnEng.Image = global::FlagImages.Great_Britain_48;
            BtnEng.InitialBackColor = System.Drawing.Color.Empty;
            BtnEng.LangKey = StringDecoder.GetString78();
            BtnEng.Location = new System.Drawing.Point(23, 46);
            BtnEng.Name = StringDecoder.GetString454();
            BtnEng.Size = new System.Drawing.Size(80, 60);
            BtnEng.TabIndex = 32;
            BtnEng.TagC = StringDecoder.GetString39();
            BtnEng.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            BtnEng.ThemeType = default(global::BaseControls.WFormsGenDef.ThemeType);
            BtnEng.UseVisualStyleBackColor = false;
            BtnEng.Click += new System.EventHandler(BtnClick);
            // 
            // BtnGre
            // 
            BtnGre.AdminOnly = false;
            BtnGre.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)60))), ((int)(((byte)56))), ((int)(((byte)54))));
            BtnGre.Cursor = System.Windows.Forms.Cursors.Hand;
            BtnGre.DialogResult = System.Windows.Forms.DialogResult.No;
            BtnGre.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtnGre.Font = new System.Drawing.Font(StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            BtnGre.ForeColor = System.Drawing.Color.WhiteSmoke;
            BtnGre.Image = global::FlagImages.Greece_48;
            BtnGre.InitialBackColor = System.Drawing.Color.Empty;
            BtnGre.LangKey = StringDecoder.GetString78();
            BtnGre.Location = new System.Drawing.Point(109, 46);
            BtnGre.Name = StringDecoder.GetString455();
            BtnGre.Size = new System.Drawing.Size(80, 60);
            BtnGre.TabIndex = 33;
            BtnGre.TagC = StringDecoder.GetString40();
            BtnGre.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            BtnGre.ThemeType = default(global::BaseControls.WFormsGenDef.ThemeType);
            BtnGre.UseVisualStyleBackColor = false;
            BtnGre.Click += new System.EventHandler(BtnClick);
            // 
            // BtnSwe
            // 
            BtnSwe.AdminOnly = false;
            BtnSwe.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)60))), ((int)(((byte)56))), ((int)(((byte)54))));
            BtnSwe.Cursor = System.Windows.Forms.Cursors.Hand;
            BtnSwe.DialogResult = System.Windows.Forms.DialogResult.No;
            BtnSwe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtnSwe.Font = new System.Drawing.Font(StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            BtnSwe.ForeColor = System.Drawing.Color.WhiteSmoke;
            BtnSwe.Image = global::FlagImages.Sweden_48;
            BtnSwe.InitialBackColor = System.Drawing.Color.Empty;
            BtnSwe.LangKey = StringDecoder.GetString78();
            BtnSwe.Location = new System.Drawing.Point(195, 46);
            BtnSwe.Name = StringDecoder.GetString456();
            BtnSwe.Size = new System.Drawing.Size(80, 60);
            BtnSwe.TabIndex = 34;
            BtnSwe.TagC = StringDecoder.GetString41();
            BtnSwe.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            BtnSwe.ThemeType = default(global::BaseControls.WFormsGenDef.ThemeType);
            BtnSwe.UseVisualStyleBackColor = false;
            BtnSwe.Click += new System.EventHandler(BtnClick);
            // 
            // BtnNor
            // 
            BtnNor.AdminOnly = false;
            BtnNor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)60))), ((int)(((byte)56))), ((int)(((byte)54))));
            BtnNor.Cursor = System.Windows.Forms.Cursors.Hand;
            BtnNor.DialogResult = System.Windows.Forms.DialogResult.No;
            BtnNor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtnNor.Font = new System.Drawing.Font(StringDecoder.GetString54(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            BtnNor.ForeColor = System.Drawing.Color.WhiteSmoke;
            BtnNor.Image = global::FlagImages.Norway_48;
            BtnNor.InitialBackColor = System.Drawing.Color.Empty;
            BtnNor.LangKey = StringDecoder.GetString78();
            BtnNor.Location = new System.Drawing.Point(281, 46);
            BtnNor.Name = StringDecoder.GetString457();
            BtnNor.Size = new System.Drawing.Size(80, 60);
            BtnNor.TabIndex = 35;
            BtnNor.TagC = StringDecoder.GetString42();
            BtnNor.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            BtnNor.ThemeType = default(global::BaseControls.WFormsGenDef.ThemeType);
            BtnNor.UseVisualStyleBackColor = false;
            BtnNor.Click += new System.EventHandler(BtnClick);
            // 
            // LanguageForm
            // 
            base.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(((int)(((byte)60))), ((int)(((byte)56))), ((int)(((byte)54))));
            base.ClientSize = new System.Drawing.Size(385, 198);
            base.Controls.Add(BtnNor);
            base.Controls.Add(BtnSwe);
            base.Controls.Add(BtnGre);
            base.Controls.Add(BtnEng);
            base.Controls.Add(BtnClose);
            base.Name = StringDecoder.GetString458();
            base.ShowIcon = false;
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = StringDecoder.GetString459();
            base.ResumeLayout(false);
        }
        #endregion
    }
}

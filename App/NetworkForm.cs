/*
 * Sets up a dialog that keeps a persisted list of telemetry network entries, each built from a SID
 * text box and an RF channel. Loading fills the saved-entry combo from AppSettings, localizes the
 * title, buttons and labels, and fills the channel list. Add and Delete edit the saved combo and
 * then write its whole item list back to AppSettings and save, so the combo is the source the
 * stored list is rebuilt from. Picking a channel can lock the NID box to its default value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using BaseControls;
using GlobalLibs;
using App.Strings;

namespace App
{
    public partial class NetworkForm : BaseForm
    {
        public NetworkForm()
        {
            InitializeComponent();
        }

        private void NetworkForm_Load(object sender, EventArgs e)
        {
            LoadChannelsInNetworkForm();
        }
        private void LoadChannelsInNetworkForm()
        {
            PopulateTelemetryNetworkCombo();

            this.Text = Localizer.GetLocalised(StringDecoder.GetString288());
            // Only top-level controls are visited, and designer text stays whenever a LangKey is
            // empty or has no translation.
            foreach (Control control in this.Controls)
            {
                if (control is BtnBase btnBase)
                {
                    if (!string.IsNullOrEmpty(btnBase.LangKey))
                    {
                        if (!String.IsNullOrEmpty(Localizer.GetLocalised(btnBase.LangKey)))
                        {
                            btnBase.Text = Localizer.GetLocalised(btnBase.LangKey);
                        }
                    }
                }
            }
            foreach (Control control in this.Controls)
            {
                if (control is LblBase lblBase)
                {
                    if (!string.IsNullOrEmpty(lblBase.LangKey))
                    {
                        if (!String.IsNullOrEmpty(Localizer.GetLocalised(lblBase.LangKey)))
                        {
                            lblBase.Text = Localizer.GetLocalised(lblBase.LangKey);
                        }
                    }
                }
            }
            // Items are cleared first so each reload starts from the allowed channel list.
            // Selecting index 0 assumes the list has at least one entry. It also fires
            // CboChannel_SelectedIndexChanged, so the NID lock check runs here, after the channels
            // are loaded.
            CboChannel.Items.Clear();
            if (GenDef.RfChannels_Allowed != null)
            {
                foreach (int i in GenDef.RfChannels_Allowed.ToList())
                {
                    CboChannel.Items.Add(i);
                }
                CboChannel.SelectedIndex = 0;
                TxtBoxNID.Visible = false;
                LblFromNID.Visible = false;
            }
        }
        private void PopulateTelemetryNetworkCombo()//This function is called on Form Load
        {
            if (AppSettings.Default.TmNetworkList != null)
            {
                // Stored entries are added as they are, with no check for duplicates.
                ComboTmNetwork.Items.AddRange(AppSettings.Default.TmNetworkList.ToArray());
            }
        }
        private Requests.NetworkConfig GetSIDNID()
        {
            // Builds the entry text as the SID text, a separator string and the channel, then
            // parses it. The channel must be selected, because SelectedItem is dereferenced.
            string combotext = TxtBoxSID.Text + StringDecoder.GetString289() + CboChannel.SelectedItem.ToString();
            return Requests.NetworkConfig.StringToPair(combotext);
        }
        private void TxtBoxSID_Leave(object sender, EventArgs e)//Converts SID to 8 digit display.
        {
            if (TxtBoxSID.Text != string.Empty)
            {
                if (TxtBoxSID.TextLength != 8)
                {
                    // Pads with leading zeros to eight characters, so "1A" becomes "0000001A".
                    TxtBoxSID.Text = TxtBoxSID.Text.PadLeft(8, '0');
                }
            }
            // A matching value is replaced with the default SID and focus returns to the box.
            if (TxtBoxSID.Text == StringDecoder.GetString243())
            {
                TxtBoxSID.Text = Constants.DefaultSID.ToString(StringDecoder.GetString290());
                TxtBoxSID.Focus();
            }
        }
        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            TmNetwork_Add_AddComboInfo();
        }

        private void TmNetwork_Add_AddComboInfo()
        {
            if (TxtBoxSID.Text != string.Empty && CboChannel.SelectedItem != null)
            {
                // The string form of the entry is the duplicate key. An existing entry is not
                // added again, but it is still selected below.
                if (ComboTmNetwork.Items.IndexOf(GetSIDNID().ToString()) == -1)
                {
                    ComboTmNetwork.Items.Add(GetSIDNID().ToString());
                    AppSettings.Default.TmNetworkList = new ArrayList(ComboTmNetwork.Items);
                    AppSettings.Default.Save();
                }
                ComboTmNetwork.Text = GetSIDNID().ToString();
            }
        }
        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            ButtonDeleteFunc();
        }
        private void ButtonDeleteFunc()
        {
            if (ComboTmNetwork.Items.Count > 0)
            {
                // Removes the item whose text is shown. If none matches, nothing is removed, but
                // the list is still saved.
                ComboTmNetwork.Items.Remove(ComboTmNetwork.Text);
                if (ComboTmNetwork.Items.Count > 0)
                    ComboTmNetwork.SelectedIndex = (ComboTmNetwork.Items.Count - 1);
                else
                {
                    ComboTmNetwork.SelectedIndex = -1;
                    ComboTmNetwork.Text = string.Empty;
                }
                AppSettings.Default.TmNetworkList = new ArrayList(ComboTmNetwork.Items);
                AppSettings.Default.Save();
            }
        }
        private void BtnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void CboChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            CboChannelIndexChanged();
        }
        private void CboChannelIndexChanged()
        {
            // On channel 13 with a SID of 1, the NID is fixed at 0 and locked; any other channel
            // unlocks it.
            TxtBoxNID.ReadOnly = false;
            // Channel items are boxed ints, so both sides are compared as strings.
            if (CboChannel.SelectedItem.ToString() == Constants.DefaultRFChannel.ToString())
            {
                if (TxtBoxSID.Text == Constants.DefaultSID.ToString(StringDecoder.GetString290()))
                {
                    TxtBoxNID.ReadOnly = true;
                    TxtBoxNID.Text = Constants.DefaultNID.ToString(StringDecoder.GetString290());
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            // The designer container exists only if components were added to it, hence the null
            // check.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

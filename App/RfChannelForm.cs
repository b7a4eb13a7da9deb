/*
 * Shows the device's current unique ID, system ID and RF channel, and lets the user pick a new hex
 * system ID and a channel from the allowed list. The Change button passes these to the device's
 * RSSI tester. Progress comes back through the tester's phaseChanged event, which is marshalled
 * onto the UI thread and drives the wait spinner, the result icon and which controls are enabled.
 * The constructor that takes parameters subscribes to that event, and closing the form
 * unsubscribes, but only once the tester no longer reports busy. Load fills the channel list
 * before selecting defaults in it.
 */
using System;
using System.Windows.Forms;
using GlobalLibs;
using WinFormsControls;
using BaseControls;
using App.Strings;

namespace App
{
    public partial class RfChannelForm : BaseForm
    {
        #region Private Variables
        private System.Timers.Timer TimerNetreqPolling = new System.Timers.Timer();
        private PhaseStateHandler myDelegate;
        private object[] _oParamsFromSender = null;
        private int _defRfchannelToGo = Constants.DefaultRFChannel;
        private string _hexSidToGo = Constants.DefaultSID.ToString(StringDecoder.GetString290());
        private string _hexNidToGo = Constants.DefaultNID.ToString(StringDecoder.GetString290());
        private String _rfChannel = String.Empty;
        private Boolean _randomed = false;
        private System.Diagnostics.Stopwatch _stopwatchGwayStatus = new System.Diagnostics.Stopwatch();
        private Int32 _currStepUI = 0;
        private Boolean  _entry_with_another_process_running = false;
        public const Int32 TimerNetreqPolling_Interval = 1000;/*ms*/
        private String _procFkey = String.Empty;
        private BaseForm _frmSender = new BaseForm();

        /// <summary>
        /// Signature shared by the tester's phaseChanged handler and the UI-thread callback, so
        /// that UpdatePhase can be passed to Invoke.
        /// </summary>
        private delegate void PhaseStateHandler(ControlProfile.OperationStatus p);
        #endregion

        #region Public Constructors
        public RfChannelForm()
        {
            this.Hide();
            //Khởi tạo giao diện
            InitializeComponent();

            MyToolTip.SetToolTip(BtnKeyboard, StringDecoder.GetString312());
        }

        /// <param name="oParamsFromSender"></param>
        public RfChannelForm(object[] oParamsFromSender)
        {

            // Hiding first keeps the form from appearing before the language and parameters below
            // are applied.
            this.Hide();//Không hiển thị ngay lập tức để custom lại trước
            //Khởi tạo giao diện
            InitializeComponent();
            CustomizeLanguage();
            if (oParamsFromSender != null)
            {
                _oParamsFromSender = oParamsFromSender;
            }
            // Only this constructor subscribes; the handler stays attached until FormClosing
            // removes it when the tester is not busy.
            Program.mainFrm.myMFDevice.rSSITester.phaseChanged += PhaseChanged;
            myDelegate = new PhaseStateHandler(UpdatePhase);
        }
        #endregion

        #region Private Methods
        private void CustomizeLanguage()
        {
            // Each caption is replaced only when the localized lookup is non-empty, so the
            // designer text remains as a fallback.
            if (!String.IsNullOrEmpty(Localizer.GetStringResource(StringDecoder.GetString312())))
            {
                this.MyToolTip.SetToolTip(this.BtnKeyboard,
                    Localizer.GetStringResource(StringDecoder.GetString312()));
            }

            if (!String.IsNullOrEmpty(Localizer.GetStringResource(StringDecoder.GetString82())))
                this.Text = Localizer.GetStringResource(StringDecoder.GetString82());

            if (!String.IsNullOrEmpty(Localizer.GetStringResource(StringDecoder.GetString417())))
                lblCurrentValues.Text = Localizer.GetStringResource(StringDecoder.GetString417());
            if (!String.IsNullOrEmpty(Localizer.GetStringResource(StringDecoder.GetString418())))
                lblNewValues.Text = Localizer.GetStringResource(StringDecoder.GetString418());
            // One resource key labels both the current-channel and new-channel captions.
            if (!String.IsNullOrEmpty(Localizer.GetStringResource(StringDecoder.GetString419())))
            {
                lblRfChannelCurr.Text = Localizer.GetStringResource(StringDecoder.GetString419());
                lblRfChannel.Text = Localizer.GetStringResource(StringDecoder.GetString419());
            }
         
            if (!String.IsNullOrEmpty(Localizer.GetStringResource(StringDecoder.GetString420())))
                lblSetToDefaults.Text = Localizer.GetStringResource(StringDecoder.GetString420());
            if (!String.IsNullOrEmpty(Localizer.GetStringResource(StringDecoder.GetString421())))
                btnChange.Text = Localizer.GetStringResource(StringDecoder.GetString421());
            if (!String.IsNullOrEmpty(Localizer.GetStringResource(StringDecoder.GetString56())))
                BtnClose.Text = Localizer.GetStringResource(StringDecoder.GetString56());

        }

        /// <param name="p"></param>
        private void ShowPhase(ControlProfile.OperationStatus p)
        {
            // PENDING locks the inputs and CHANGING locks the Change and Close buttons. SUCCESS
            // and FAILED unlock all four and show the result icon. NONE only hides the indicators
            // and enables nothing.
            switch (p)
            {
                case ControlProfile.OperationStatus.NONE:
                    {
                        this.picBoxPhase.Image = null;
                        this.picBoxPhase.Visible = false;
                        picBoxWait3.Visible = false;
                    }
                    break;
                case ControlProfile.OperationStatus.PENDING:
                    {
                        this.picBoxPhase.Image = FlagImages.pending_24;
                        this.picBoxPhase.Visible = false;
                        picBoxWait3.Visible = true;
                        this.cboRfChannelToGo.Enabled = false;
                        this.txtSidToGo.Enabled = false;
                    }
                    break;
                case ControlProfile.OperationStatus.CHANGING:
                    {
                        this.picBoxPhase.Image = FlagImages.pending_24;
                        this.picBoxPhase.Visible = false;
                        picBoxWait3.Visible = true;
                        this.btnChange.Enabled = false;
                        this.BtnClose.Enabled = false;
                    }
                    break;
                case ControlProfile.OperationStatus.SUCCESS:
                    {
                        // Only on success are the requested values copied into the read-only
                        // current fields, so they match the device without being read back from
                        // it.
                        this.txtSidCurr.Text = txtSidToGo.Text;
                        this.txtRfChannelCurr.Text = cboRfChannelToGo.Text;
                        this.picBoxPhase.Image = FlagImages.succes_24;
                        this.picBoxPhase.Visible = true;
                        picBoxWait3.Visible = false;
                        this.btnChange.Enabled = true;
                        this.BtnClose.Enabled = true;
                        this.cboRfChannelToGo.Enabled = true;
                        this.txtSidToGo.Enabled = true;
                    }
                    break;
                case ControlProfile.OperationStatus.FAILED:
                    {
                        this.picBoxPhase.Image = FlagImages.failed_24;
                        this.picBoxPhase.Visible = true;
                        picBoxWait3.Visible = false;
                        this.btnChange.Enabled = true;
                        this.BtnClose.Enabled = true;
                        this.cboRfChannelToGo.Enabled = true;
                        this.txtSidToGo.Enabled = true;
                    }
                    break;
            }
        }

        /// <param name="p"></param>
        private void PhaseChanged(ControlProfile.OperationStatus p)
        {
            // The event can be raised off the UI thread, so Invoke runs UpdatePhase on the form's
            // thread and blocks the raiser until the controls are updated.
            this.Invoke(myDelegate, new object[] { p });
        }

        private void UpdatePhase(ControlProfile.OperationStatus p)
        {
            this.ShowPhase(p);
        }

        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RfChannelForm_Load(object sender, EventArgs e)
        {
            // Fills the combo first, because CustomizetxtSelectedText selects from its items and
            // falls back to index 0.
            txtNidToGo.Visible = lblNid.Visible = false;
            CustomizecboSelectedItems();
            this.CustomizetxtCurrParams();
            this.CustomizetxtSelectedText();
        }

        private void CustomizeresetToDefaults(Object o, EventArgs e)
        {
            this.CustomizetxtSelectedText();
        }

        private void CustomizetxtSelectedText()
        {
            // Defaults are applied only while _currStepUI is below 2 and no other process was
            // running on entry. Otherwise, the reset link leaves the fields unchanged.
            if (_currStepUI < 2 & !_entry_with_another_process_running)
            {
                txtSidToGo.Text = Constants.DefaultSID.ToString(StringDecoder.GetString290());
                this._defRfchannelToGo = Constants.DefaultRFChannel;
                // If the default channel is not among the allowed ones, the first entry is selected
                // instead.
                // Setting SelectedIndex to 0 throws when the list is empty.
                if (cboRfChannelToGo.Items.Contains(_defRfchannelToGo))
                    cboRfChannelToGo.SelectedItem = _defRfchannelToGo;
                else
                    cboRfChannelToGo.SelectedIndex = 0;

                // Records the just-applied defaults as each control's baseline OldValue.
                this.txtSidToGo.OldValue = txtSidToGo.Text;
                this.cboRfChannelToGo.OldValue = cboRfChannelToGo.Text;
            }
        }

        private void CustomizecboSelectedItems()
        {
            // Clearing first keeps repeated calls from duplicating the channel list.
            this.cboRfChannelToGo.Items.Clear();
            foreach (var channel in GenDef.RfChannels_Allowed)
                this.cboRfChannelToGo.Items.Add(channel);
        }

        private void CustomizetxtCurrParams()
        {
            // Reads the values the device memory object holds now; the fields are not refreshed
            // later except by a successful change.
            this.txtUidCurr.Text = Program.mainFrm.myMFDevice.MF_MEMORY.UniqueID;
            this.txtSidCurr.Text = Program.mainFrm.myMFDevice.MF_MEMORY.SystemID;
            this.txtRfChannelCurr.Text = Program.mainFrm.myMFDevice.MF_MEMORY.RFChannel.ToString();
        }

        private void cboRfChannelToGo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Caches the selected channel's text, but cmdChange_Click reads the combo directly
            // instead of this field.
            _rfChannel = cboRfChannelToGo.SelectedItem.ToString();
        }

        /// <summary>
        /// This is wired to Leave on both the SID and NID boxes, but it only normalizes the SID
        /// box.
        /// </summary>
        private void CustomizetxtSelectedValueValidating(Object o, EventArgs e)
        {
            // An empty entry falls back to the default SID before padding, so a blank box never
            // leaves as "00000000" from the padding alone.
            if (txtSidToGo.Text == String.Empty)
                txtSidToGo.Text = Constants.DefaultSID.ToString(StringDecoder.GetString290());
            // Left-pads with zeros to eight characters, so "1A2B" becomes "00001A2B". PadLeft
            // never shortens a longer string, and the box's MaxLength of 8 is what limits typing.
            if (txtSidToGo.TextLength != 8)
            {
                txtSidToGo.Text = txtSidToGo.Text.PadLeft(8, '0');
            }
            // One specific value is rejected: it is replaced with the default and focus is
            // returned, so the user can edit it again at once.
            if (txtSidToGo.Text == StringDecoder.GetString243())
            {
                txtSidToGo.Text = Constants.DefaultSID.ToString(StringDecoder.GetString290());
                //Cho quyền đổi lại ngay hexString
                txtSidToGo.Focus();
            }

        }

        private void cmdShowKeyboard_Click(object sender, EventArgs e)
        {
            WFormsFuncs.ShowKeyboard();
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmdChange_Click(object sender, EventArgs e)
        {
            // The SID is sent as typed, after padding, and the channel is the combo text parsed
            // with Convert.ToInt32; the third argument is an empty string. The result arrives
            // later through phaseChanged.
            Program.mainFrm.myMFDevice.rSSITester.do_work_associate_changerf(new Requests.NetworkConfig(txtSidToGo.Text, Convert.ToInt32(cboRfChannelToGo.Text), String.Empty));
        }

        private void FormClosing_Event(Object sender, FormClosingEventArgs e)
        {
            // Keeps the dialog open, still following the tester, while it reports it is busy.
            if (Program.mainFrm.myMFDevice.rSSITester.isBusy)
            {
                e.Cancel = true;
                return;
            }
            // The tester's busy state is stopped before detaching the handler.
            Program.mainFrm.myMFDevice.rSSITester.StopBusy();
            Program.mainFrm.myMFDevice.rSSITester.phaseChanged -= PhaseChanged;
        }
        #endregion
    }
}

/*
 * Wires the tester device to the window, moving each device event onto the UI thread with
 * BeginInvoke. On load the form fills the saved networks, shows the connection state and connects.
 * Once the port reports Connected, it enters receive mode and then sends a status request. Each
 * network manager event rebuilds the nodes grid from a copy of the manager's node table, keeps the
 * same UIDs selected and shows the first selected node's messages and RSSI. Buttons pass commands
 * to the network manager or open dialogs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BaseControls;

namespace App
{
    /// <summary>
    /// Main form: the tester's connection, the nodes it hears, the selected node's details and
    /// signal, and the way into every dialog.
    /// </summary>
    public partial class MainForm : BaseForm
    {
        public Device myMFDevice;

        public MainForm()
        {
            InitializeComponent();
            myMFDevice = new Device();
            // The three network manager events all lead to one full refresh, so the grid does not
            // depend on which event fired.
            myMFDevice.serialPort.connectionStatusChanged += ConnectionStatusChanged;
            myMFDevice.networkManager.UpdateUI += NetworkChanged;
            myMFDevice.networkManager.BusyCondition += NetworkChanged;
            myMFDevice.networkManager.NodesChangingEvent += NetworkChanged;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The label gets the current state before Connect, so it has a value before the first
            // status event arrives.
            LoadSavedNetworks();
            ShowConnection(myMFDevice.serialPort.GetConnectionState());
            myMFDevice.Connect();
        }

        private void ConnectionStatusChanged(FtdiSerialPort.ConnectionStatus state)
        {
            // Raised before the port's state changes, and possibly off the UI thread.
            BeginInvoke(new Action(() => ShowConnection(state)));
            if (state == FtdiSerialPort.ConnectionStatus.Connected)
            {
                // The startup exchange runs only on Connected; other states just update the label.
                BeginInvoke(new Action(StartupExchange));
            }
        }

        private void ShowConnection(FtdiSerialPort.ConnectionStatus state)
        {
            FtdiSerialPort.ConnectedDeviceInfo info = myMFDevice.serialPort.GetConnectedDeviceInfo();
            LblConnection.Text = state.ToString() + " " + info.connected_ftdidescription + " " + info.connected_comport;
        }

        /// <summary>
        /// Puts the tester in receive mode, which brings its memory dump, then asks every node for its
        /// status once the mode is set.
        /// </summary>
        private async void StartupExchange()
        {
            myMFDevice.networkManager.BeginSetITMode();
            // This is a fixed wait, not a confirmation: the status request goes out 1500 ms later
            // whether or not the mode was set.
            await Task.Delay(1500);
            myMFDevice.networkManager.SendStatusRequest();
        }

        private void NetworkChanged(object sender, EventArgs e)
        {
            // BeginInvoke needs a window handle, so an event that comes before the handle exists
            // is dropped; a later event shows the current state.
            if (IsHandleCreated) BeginInvoke(new Action(RefreshNodes));
        }

        private void RefreshNodes()
        {
            List<string> selected = SelectedUids();
            DataTable nodes = myMFDevice.networkManager.GetNodesState();
            DataTable copy;
            // Copied under the table's lock, shown outside it: showing it selects a node, which
            // takes the lock on Nodes, and the packet thread takes those two locks the other way.
            lock (nodes) copy = nodes.Copy();
            // Rebinding and reselecting change the selection several times; the details are shown
            // once, below, for the selection that results.
            GridNodes.SelectionChanged -= GridNodes_SelectionChanged;
            GridNodes.DataSource = copy;
            GridNodes.ClearSelection();
            foreach (DataGridViewRow row in GridNodes.Rows)
            {
                // Rows are matched by the UID in the first column, so the same nodes stay selected
                // even if the row order changes; a selected UID that has left the table is
                // dropped.
                row.Selected = selected.Contains(row.Cells[0].Value as string);
            }
            GridNodes.SelectionChanged += GridNodes_SelectionChanged;
            // Cancel stays enabled while node changes are pending or the tester is changing its
            // own network.
            BtnCancel.Enabled = myMFDevice.networkManager.NodesChanging || myMFDevice.networkManager.ITisBusyChangingNetwork;
            ShowSelectedNode();
        }

        private List<string> SelectedUids()
        {
            return GridNodes.SelectedRows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value as string).ToList();
        }

        private void GridNodes_SelectionChanged(object sender, EventArgs e)
        {
            ShowSelectedNode();
        }

        private void ShowSelectedNode()
        {
            // Only the first selected node is shown; with no selection uid is null, no node
            // matches, and the previous details stay on screen.
            string uid = SelectedUids().FirstOrDefault();
            NetworkNode node;
            lock (myMFDevice.networkManager.Nodes) node = myMFDevice.networkManager.Nodes.Find(n => n.UID == uid);
            // Received sets lastTMpacket and adds an RSSI in the same call, so any node that
            // passes this check has a non-empty history for Last, Max and Average.
            if (node?.lastTMpacket == null) return;
            // The details show the telemetry packet first, then whichever of payload, message,
            // configuration and bad packet the node has, in that order.
            List<DataView> views = new List<DataView> { node.lastTMpacket.ToDataView() };
            if (node.lastPayload != null) views.Add(new PayloadView(node.lastPayload, 0).ToDataView());
            if (node.lastMessage != null) views.Add(node.lastMessage.ToDataView());
            if (node.lastConfiguration != null) views.Add(node.lastConfiguration.ToDataView());
            if (node.lastBadPacket != null) views.Add(node.lastBadPacket.ToDataView());
            ShowDetails(views);
            lock (node.RssiHistory)
            {
                // For a history of 60, 71, 65 the bar shows 65, and the values are max 71, average
                // 65 (65.33 truncated) and last 65.
                Level.SetProgressBarValue = node.RssiHistory.Last();
                Level.ShowLines();
                Level.UpdateValues(node.RssiHistory.Max(), (int)node.RssiHistory.Average(), node.RssiHistory.Last());
            }
        }

        /// <summary>
        /// Shows the rows of every view, one after the other, as field and value.
        /// </summary>
        private void ShowDetails(IEnumerable<DataView> views)
        {
            DataTable details = new DataTable();
            details.Columns.Add("Field");
            details.Columns.Add("Value");
            foreach (DataView view in views)
            {
                foreach (DataRowView row in view)
                {
                    // Only the first two columns of each view are copied, read as field and value.
                    details.Rows.Add(row[0], row[1]);
                }
            }
            GridDetails.DataSource = details;
        }

        private void LoadSavedNetworks()
        {
            CboNetworks.Items.Clear();
            if (AppSettings.Default.TmNetworkList != null)
            {
                // The list is null when nothing has been saved, since the setting has no default
                // value.
                CboNetworks.Items.AddRange(AppSettings.Default.TmNetworkList.ToArray());
            }
        }

        private void BtnReceiveMode_Click(object sender, EventArgs e)
        {
            myMFDevice.networkManager.BeginSetITMode();
        }

        private void BtnStatusRequest_Click(object sender, EventArgs e)
        {
            myMFDevice.networkManager.SendStatusRequest();
        }

        private void BtnChangeNetwork_Click(object sender, EventArgs e)
        {
            string[] uids = SelectedUids().ToArray();
            if (uids.Length == 0 || CboNetworks.SelectedItem == null) return;
            // The combo text is parsed back into a network, so the NID is the fixed one
            // StringToPair supplies; every selected node gets that same network.
            Requests.NetworkConfig network = Requests.NetworkConfig.StringToPair(CboNetworks.SelectedItem.ToString());
            myMFDevice.networkManager.SetChangeTargets(uids, Enumerable.Repeat(network, uids.Length).ToArray());
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            myMFDevice.networkManager.CancelChanges();
        }

        private void BtnLanguage_Click(object sender, EventArgs e)
        {
            using (LanguageForm form = new LanguageForm()) form.ShowDialog(this);
        }

        private void BtnNetworks_Click(object sender, EventArgs e)
        {
            using (NetworkForm form = new NetworkForm()) form.ShowDialog(this);
            // The list is reloaded after the dialog closes, so the combo box matches the saved
            // networks as they now stand.
            LoadSavedNetworks();
        }

        private void BtnRfChannel_Click(object sender, EventArgs e)
        {
            using (RfChannelForm form = new RfChannelForm(new object[] { this })) form.ShowDialog(this);
        }

        private void BtnSendCommand_Click(object sender, EventArgs e)
        {
            using (SendCommandForm form = new SendCommandForm()) form.ShowDialog(this);
        }

        private void BtnOpenPts_Click(object sender, EventArgs e)
        {
            if (OpenPtsDialog.ShowDialog(this) == DialogResult.OK) ShowPtsFile(OpenPtsDialog.FileName);
        }

        /// <summary>
        /// Shows the radio settings held in a PTS file image.
        /// </summary>
        internal void ShowPtsFile(string path)
        {
            // The file bytes become uppercase hex with the separators removed, so bytes 0x0A 0xFF
            // give "0AFF".
            string hex = BitConverter.ToString(File.ReadAllBytes(path)).Replace("-", string.Empty);
            ShowDetails(new[] { new DeviceConfiguration(hex, true).ToDataView() });
        }
    }
}

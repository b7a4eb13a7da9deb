using System;
using System.Diagnostics;
using System.Threading;

namespace App
{
    /// <summary>
    /// Moves the tester itself to a new RF channel and SID, reporting each phase of the change.
    /// </summary>
    public class RSSITester
    {
        public delegate void PhaseChangedHandler(ControlProfile.OperationStatus phase);

        /// <summary>
        /// Raised on the tester's own thread, never on the UI thread.
        /// </summary>
        public event PhaseChangedHandler phaseChanged;

        /// <summary>
        /// How long the tester's dump may take to show the new network, in milliseconds.
        /// </summary>
        private const int CONFIRM_TIME = 10000;

        private readonly Device device;
        private volatile bool busy;
        private volatile bool cancelled;

        public RSSITester(Device myDevice)
        {
            device = myDevice;
        }

        public bool isBusy => busy;

        /// <summary>
        /// Starts the change unless one is running: PENDING, CHANGING while NetworkManager sends it,
        /// then SUCCESS once a fresh memory dump shows the new SID and channel, or FAILED.
        /// </summary>
        public void do_work_associate_changerf(Requests.NetworkConfig newNetwork)
        {
            if (busy) return;
            busy = true;
            cancelled = false;
            new Thread(() => Associate(newNetwork)) { IsBackground = true }.Start();
        }

        public void StopBusy()
        {
            cancelled = true;
            device.networkManager.CancelChanges();
        }

        private void Associate(Requests.NetworkConfig newNetwork)
        {
            NetworkManager manager = device.networkManager;
            phaseChanged?.Invoke(ControlProfile.OperationStatus.PENDING);
            ManualResetEvent sent = new ManualResetEvent(false);
            EventHandler busyChanged = (sender, e) => { if (!manager.ITisBusyChangingNetwork) sent.Set(); };
            manager.BusyCondition += busyChanged;
            phaseChanged?.Invoke(ControlProfile.OperationStatus.CHANGING);
            manager.StartITChange(newNetwork);
            sent.WaitOne(CONFIRM_TIME);
            manager.BusyCondition -= busyChanged;

            bool confirmed = false;
            if (!cancelled)
            {
                // Receive mode ends with a push command, which the tester answers with its dump. A
                // receive mode that is already running ends with the same push.
                try
                {
                    manager.BeginSetITMode();
                }
                catch (InvalidOperationException)
                {
                }
                Stopwatch stopWatch = Stopwatch.StartNew();
                while (!confirmed && !cancelled && stopWatch.ElapsedMilliseconds < CONFIRM_TIME)
                {
                    Thread.Sleep(200);
                    DeviceConfiguration memory = device.MF_MEMORY;
                    confirmed = memory != null && memory.RFChannel == newNetwork.Channel && string.Equals(memory.SystemID, newNetwork.SID, StringComparison.OrdinalIgnoreCase);
                }
            }
            busy = false;
            phaseChanged?.Invoke(confirmed ? ControlProfile.OperationStatus.SUCCESS : ControlProfile.OperationStatus.FAILED);
        }
    }
}

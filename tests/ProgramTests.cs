/*
 * End-to-end tests that start the whole program on its own STA thread, talking to a radio process
 * whose log file, named by RADIO_LOG, records the frames it took and the changes it made.
 * ProgramFixture is shared by every test in the "program" collection, so all steps act on one
 * running MainForm. ByName runs the steps in name order, so each one builds on what earlier ones
 * left: decoded nodes, a saved network, a moved node. Controls are touched only through Invoke or
 * BeginInvoke, private fields are read by reflection, and results are awaited by polling with
 * Until.
 */
extern alias radio;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using App;
using App.Requests;
using App.Strings;
using BaseControls;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Tests
{
    /// <summary>
    /// Starts the program as Program.Main does, on its own UI thread, connected to the radio
    /// stand-in that test.sh starts (stubs/with-radio.sh).
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        /// <summary>
        /// Program.Main stores the form in Program.mainFrm; the fixture reads it from there.
        /// </summary>
        public MainForm Main => Program.mainFrm;

        public ProgramFixture()
        {
            // Main is not public, so it is fetched by reflection and run on a background STA
            // thread. Windows Forms needs STA, and IsBackground lets the test process exit while
            // the message loop still runs.
            MethodInfo main = typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            Thread ui = new Thread(() => main.Invoke(null, null)) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Blocks until the form exists and has a handle, because Invoke on a control without a
            // handle throws.
            ProgramTests.Until(() => Program.mainFrm != null && Program.mainFrm.IsHandleCreated);
        }

        public void Dispose()
        {
            // Close must run on the UI thread, so it is marshalled there with Invoke.
            Main.Invoke(new Action(Main.Close));
        }
    }

    [CollectionDefinition("program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }

    /// <summary>
    /// Runs the tests of a class in the order of their names.
    /// </summary>
    public class ByName : ITestCaseOrderer
    {
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase
        {
            // Ordinal ordering of method names, so the two-digit prefixes make Step01 through
            // Step13 run in numeric order.
            return testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
        }
    }

    /// <summary>
    /// What the program does, one step after the other, through MainForm and its dialogs as a user
    /// reaches them.
    /// </summary>
    [Collection("program")]
    [TestCaseOrderer("Tests.ByName", "Tests")]
    public class ProgramTests
    {
        private readonly MainForm main;

        public ProgramTests(ProgramFixture program)
        {
            main = program.Main;
        }

        /// <summary>
        /// Polls every 100 ms and throws TimeoutException once the limit passes (20 s by default).
        /// The condition runs on the test thread, so a condition that reads controls must wrap its
        /// read in Ui.
        /// </summary>
        internal static void Until(Func<bool> condition, int seconds = 20)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > seconds) throw new TimeoutException("condition not met in " + seconds + " s");
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Runs read on the UI thread and waits for its result; Invoke returns object, hence the
        /// cast.
        /// </summary>
        private T Ui<T>(Func<T> read) => (T)main.Invoke(read);

        private static T Field<T>(object owner, string name)
        {
            // Reads an instance field of any visibility by name from the runtime type; an unknown
            // name makes GetField return null and GetValue throw.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>
        /// Clicks without waiting, since the click may open a modal dialog.
        /// </summary>
        private void Click(object owner, string button)
        {
            Button control = Field<Button>(owner, button);
            // BeginInvoke only posts the click, so a modal dialog opened by it cannot block the
            // test thread.
            main.BeginInvoke(new Action(control.PerformClick));
        }

        private Form Opened(string typeName)
        {
            Form form = null;
            // Picks the last matching form in Application.OpenForms, polling until one appears or
            // the Until limit expires.
            Until(() => (form = Ui(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == typeName))) != null);
            return form;
        }

        private bool IsOpen(Form form) => Ui(() => Application.OpenForms.Cast<Form>().Contains(form));

        /// <summary>
        /// Counts regex matches over the whole log so far, so callers compare against a count taken
        /// before acting. The file is opened with FileShare.ReadWrite because the radio process
        /// keeps it open for writing.
        /// </summary>
        private static int RadioLines(string pattern)
        {
            string log = Environment.GetEnvironmentVariable("RADIO_LOG");
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return Regex.Matches(reader.ReadToEnd(), pattern).Count;
            }
        }

        private NetworkManager Manager => main.myMFDevice.networkManager;

        /// <summary>
        /// Searches an array taken from Nodes; null entries are skipped by ?. and a missing UID
        /// gives null.
        /// </summary>
        private NetworkNode Node(string uid) => Manager.Nodes.ToArray().FirstOrDefault(n => n?.UID == uid);

        /// <summary>
        /// Finds the row by the UID in its first column and throws if none has it; ClearSelection
        /// first leaves exactly one node selected.
        /// </summary>
        private void Select(string uid)
        {
            main.Invoke(new Action(() =>
            {
                DataGridView grid = Field<DataGridView>(main, "GridNodes");
                grid.ClearSelection();
                grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == uid).Selected = true;
            }));
        }

        /// <summary>
        /// Reads the fifth column of the node's row as an OperationStatus number; null while the
        /// row or its value is missing.
        /// </summary>
        private ControlProfile.OperationStatus? NodePhase(string uid)
        {
            object phase = Ui(() => Field<DataGridView>(main, "GridNodes").Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells[0].Value == uid)?.Cells[4].Value);
            return phase == null ? null : (ControlProfile.OperationStatus?)Convert.ToInt32(phase);
        }

        [Fact]
        public void Step01_Start_connects_through_the_adapter_and_shows_it()
        {
            // Connecting may still be in progress, so the label is polled until it starts with
            // Connected; then it must also contain the adapter text.
            Until(() => Ui(() => Field<LblBase>(main, "LblConnection").Text).StartsWith("Connected"));
            Assert.Contains(StringDecoder.GetString552(), Ui(() => Field<LblBase>(main, "LblConnection").Text));
        }

        [Fact]
        public void Step02_What_the_radio_sends_is_decoded_into_the_node_table()
        {
            // Three node rows are expected. The log must show the first frame taken exactly once
            // and the status frame at least once.
            Until(() => Ui(() => Field<DataGridView>(main, "GridNodes").Rows.Count) == 3);
            Assert.Equal(1, RadioLines("took 0A000000000603130000"));
            Assert.True(RadioLines("took 23FFFFFFFF061147573A18") >= 1);
            Assert.Equal("1E550001", main.myMFDevice.MF_MEMORY.UniqueID);
            // Later steps need A0000001 to have a good message and A0000002 a bad packet, so both
            // are awaited here.
            Until(() => Node("A0000001")?.lastMessage != null && Node("A0000002")?.lastBadPacket != null);
        }

        [Fact]
        public void Step03_Details_show_the_selected_nodes_last_messages()
        {
            Until(() => Node("A0000001")?.lastMessage != null);
            Select("A0000001");
            DataTable details = Ui(() => (DataTable)Field<DataGridView>(main, "GridDetails").DataSource);
            // The details table has one row per member of the packet, the payload view and the
            // message, and one of its rows carries the node's UID.
            Assert.Equal(TelemetryPacket.nofmembers + PayloadView.nofmembers + TelemetryMessage.nofmembers, details.Rows.Count);
            Assert.Contains(details.Rows.Cast<DataRow>(), r => (string)r[1] == "A0000001");
        }

        [Fact]
        public void Step04_The_level_shows_the_selected_nodes_signal()
        {
            Select("A0000003");
            LevelIndicator level = Field<LevelIndicator>(main, "Level");
            // Max, average and current all read -89 because this node has reported only one signal
            // level so far.
            Assert.Equal(new[] { -89, -89, -89 }, Ui(() => new[] { Field<int>(level, "_max"), Field<int>(level, "_average"), Field<int>(level, "_current") }));
            Assert.Equal("-89", Ui(() => Field<Label>(level, "LblCurrentText").Text));
        }

        [Fact]
        public void Step05_Receive_mode_and_status_request_reach_the_radio()
        {
            // Counts are taken before the clicks, since earlier steps already produced dumps and
            // requests; the checks then wait for each count to rise.
            int dumps = Manager.GW_Dumps.Count;
            int requests = RadioLines("took 23FFFFFFFF");
            Click(main, "BtnReceiveMode");
            Until(() => Manager.GW_Dumps.Count > dumps);
            Click(main, "BtnStatusRequest");
            Until(() => RadioLines("took 23FFFFFFFF") > requests);
        }

        [Fact]
        public void Step06_Saved_networks_are_added_once_deleted_and_kept()
        {
            Click(main, "BtnNetworks");
            Form form = Opened("NetworkForm");
            Assert.Equal("Add", Ui(() => Field<BtnBase>(form, "BtnAdd").Text));
            ComboBox saved = Field<ComboBox>(form, "ComboTmNetwork");
            // ABCD is entered twice and EEEE once, each committed by the SID box's leave handler.
            // The list ends with two entries, so the repeated ABCD adds nothing.
            foreach (string sid in new[] { "ABCD", "EEEE", "ABCD" })
            {
                main.Invoke(new Action(() =>
                {
                    TxtBox box = Field<TxtBox>(form, "TxtBoxSID");
                    box.Text = sid;
                    Raise.Event(box, "OnLeave", EventArgs.Empty);
                    Field<CboBox>(form, "CboChannel").SelectedItem = 15;
                    Field<BtnBase>(form, "BtnAdd").PerformClick();
                }));
            }
            // Setting the combo text to a config's ToString selects the entry to delete.
            // Afterwards the saved settings and, once the dialog has closed, the main form's
            // network list both hold only the ABCD network on channel 15.
            string kept = new NetworkConfig("0000ABCD", 15, null).ToString();
            main.Invoke(new Action(() => saved.Text = new NetworkConfig("0000EEEE", 15, null).ToString()));
            Click(form, "BtnDelete");
            Until(() => Ui(() => saved.Items.Count) == 1);
            Assert.Equal(new ArrayList { kept }, new AppSettings().TmNetworkList);
            Click(form, "BtnClose");
            Until(() => !IsOpen(form));
            Until(() => Ui(() => Field<CboBox>(main, "CboNetworks").Items.Count) == 1);
            Assert.Equal(kept, Ui(() => Field<CboBox>(main, "CboNetworks").Items.Cast<object>().Single().ToString()));
        }

        [Fact]
        public void Step07_A_chosen_node_moves_to_the_saved_network()
        {
            Until(() => Ui(() => Field<DataGridView>(main, "GridNodes").Rows.Count) == 3);
            Select("A0000002");
            main.Invoke(new Action(() => Field<CboBox>(main, "CboNetworks").SelectedIndex = 0));
            Click(main, "BtnChangeNetwork");
            // The change runs in the background, so this waits up to 40 s; the radio log and the
            // node must then both show the new SID.
            Until(() => NodePhase("A0000002") == ControlProfile.OperationStatus.SUCCESS, 40);
            Assert.True(RadioLines("node A0000002 adopts SID 0000ABCD channel 15") >= 1);
            Assert.Equal("0000ABCD", Node("A0000002").GetCurrentNetworkSID());
        }

        [Fact]
        public void Step08_Cancel_stops_a_node_change()
        {
            Select("A0000001");
            Click(main, "BtnChangeNetwork");
            // Cancel is clicked only once the node is CHANGING, and the node must then reach
            // FAILED.
            Until(() => NodePhase("A0000001") == ControlProfile.OperationStatus.CHANGING);
            Click(main, "BtnCancel");
            Until(() => NodePhase("A0000001") == ControlProfile.OperationStatus.FAILED, 30);
            // A target whose SID is not hex cannot be sent, and fails instead of starting again.
            Until(() => !Field<System.ComponentModel.BackgroundWorker>(Manager, "ChangeNetworkNodeBGW").IsBusy);
            // The earlier wait for ChangeNetworkNodeBGW to be idle keeps this call from meeting
            // the cancelled run still in progress.
            main.Invoke(new Action(() => Manager.SetChangeTargets(new[] { "A0000001" }, new[] { new NetworkConfig("0000ZZZZ", 15, null) })));
            Until(() => NodePhase("A0000001") == ControlProfile.OperationStatus.CHANGING);
            Until(() => NodePhase("A0000001") == ControlProfile.OperationStatus.FAILED, 10);
        }

        [Fact]
        public void Step09_The_tester_moves_to_a_new_channel_and_SID()
        {
            Click(main, "BtnRfChannel");
            Form form = Opened("RfChannelForm");
            main.Invoke(new Action(() =>
            {
                Field<TxtBox>(form, "txtSidToGo").Text = "00001234";
                Field<CboBox>(form, "cboRfChannelToGo").SelectedItem = 15;
            }));
            var phases = new List<ControlProfile.OperationStatus>();
            // The handler is attached before the click and removed after three phases. The order
            // must be exactly PENDING, CHANGING, SUCCESS, and then memory, the dialog's current
            // SID and one radio log line all show the new SID and channel.
            main.myMFDevice.rSSITester.phaseChanged += phases.Add;
            Click(form, "btnChange");
            Until(() => phases.Count == 3, 30);
            main.myMFDevice.rSSITester.phaseChanged -= phases.Add;
            Assert.Equal("PENDING CHANGING SUCCESS", string.Join(" ", phases));
            Assert.Equal("00001234", main.myMFDevice.MF_MEMORY.SystemID);
            Assert.Equal(15, main.myMFDevice.MF_MEMORY.RFChannel);
            Assert.Equal("00001234", Ui(() => Field<TxtBox>(form, "txtSidCurr").Text));
            Assert.Equal(1, RadioLines("device config: tester now on SID 00001234 channel 15"));
            Click(form, "BtnClose");
            Until(() => !IsOpen(form));
        }

        [Fact]
        public void Step10_A_flag_button_sets_the_language()
        {
            Click(main, "BtnLanguage");
            Form form = Opened("LanguageForm");
            // The flag click closes the dialog, switches the localiser and saves the choice. The
            // final SetLanguage call resets the language, so later steps do not see the Swedish
            // texts.
            Click(form, "BtnSwe");
            Until(() => !IsOpen(form));
            Assert.Equal("Stäng", Localizer.GetLocalised("CLOSE"));
            Assert.Equal(StringDecoder.GetString41(), new AppSettings().Language);
            Localizer.SetLanguage(StringDecoder.GetString39());
        }

        [Fact]
        public void Step11_A_custom_command_is_checked_then_sent()
        {
            Click(main, "BtnSendCommand");
            Form form = Opened("SendCommandForm");
            // Empty text and the three-digit ABC are each refused with a message box while the
            // dialog stays open; 030102 closes it and reaches the radio exactly once.
            foreach (string refused in new[] { "", "ABC" })
            {
                main.Invoke(new Action(() => Field<TxtBox>(form, "TxtCustomCommand").Text = refused));
                Click(form, "btnSend");
                Form message = Opened("MessageBoxForm");
                main.Invoke(new Action(message.Close));
                Until(() => !IsOpen(message));
                Assert.True(IsOpen(form));
            }
            main.Invoke(new Action(() => Field<TxtBox>(form, "TxtCustomCommand").Text = "030102"));
            Click(form, "btnSend");
            Until(() => !IsOpen(form));
            Until(() => RadioLines("took 030102") == 1);
        }

        [Fact]
        public void Step12_The_keyboard_button_starts_the_on_screen_keyboard()
        {
            // Counts processes whose name ends in xvkbd before and after the click, then kills
            // every match, including any that were already running.
            Func<Process[]> keyboards = () => Process.GetProcesses().Where(p => p.ProcessName.EndsWith("xvkbd")).ToArray();
            int running = keyboards().Length;
            Click(main, "BtnSendCommand");
            Form form = Opened("SendCommandForm");
            Click(form, "BtnKeyboard");
            Until(() => keyboards().Length > running);
            foreach (Process keyboard in keyboards()) keyboard.Kill();
            Click(form, "BtnClose");
            Until(() => !IsOpen(form));
        }

        [Fact]
        public void Step13_A_PTS_file_is_shown_in_the_details()
        {
            string path = Path.GetTempFileName();
            // The file holds a tester memory dump without its first 18 bytes. Showing it fills the
            // details with one row per DeviceConfiguration member, the first value reading 13.
            File.WriteAllBytes(path, Wire.Tester.MemoryDump().Skip(18).ToArray());
            main.Invoke(new Action(() => main.ShowPtsFile(path)));
            DataTable details = Ui(() => (DataTable)Field<DataGridView>(main, "GridDetails").DataSource);
            Assert.Equal(DeviceConfiguration.nofmembers, details.Rows.Count);
            Assert.Equal("13", details.Rows[0][1]);
            File.Delete(path);
        }
    }
}

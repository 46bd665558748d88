/*
 * Drives the thermometer window and its sensor dialog against the simulated THERMO06 module. Each
 * test builds a CIO from Sim.IO and reads or writes the same device's SensorPorts through
 * SimBus.FindByID, so what the forms send can be checked on the bus side. The private handlers are
 * invoked by name in the order a user would trigger them. A modal sensor dialog is answered by a
 * WinForms Timer whose ticks run while that dialog is shown. Every test ends in a finally that
 * runs the window's Closing handler, so cleanup happens even when an assertion fails.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static LANNOTRA.Tests.Sim;

namespace LANNOTRA.Tests
{
    /// <summary>005 AI_Thermometer on THERMO06 of modules.csv (port 0: 5A.. at index 5, 1D.. and C3.. new).</summary>
    public class ThermometerTests
    {
        private const string ID = "THERMO06";
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Returns the texts of the child nodes under one port's node of the tree, in tree order.
        /// </summary>
        private static string[] Listed(UI_Thermometer ui, int port)
        {
            return Get<TreeView>(ui, "tView").Nodes[port].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void AssignAllListsTheSensorsAndIndex0ShowsItsTemperature()
        {
            CIO io = Sim.IO(ID);
            UI_Thermometer ui = new UI_Thermometer(io, false);
            try
            {
                Call(ui, "UI_Thermometer_Load", ui, EventArgs.Empty);
                Assert.Equal(new[] { "Assigned_Sensor_5_5A0000071C3E4128" }, Listed(ui, 0));

                // Choosing entry 2 assigns the new sensors to free indices while 5A.. keeps index
                // 5. On port 0, 1D.. gets index 0 and C3.. gets index 1.
                Get<ComboBox>(ui, "cboSensor").SelectedIndex = 2;
                Assert.Equal(new[] { "Assigned_Sensor_0_1D0000071C3F0228", "Assigned_Sensor_1_C30000071C40A728", "Assigned_Sensor_5_5A0000071C3E4128" }, Listed(ui, 0));
                Assert.Equal(new[] { "Assigned_Sensor_0_470000071D2B9E28", "Assigned_Sensor_1_F10000071D2C1328" }, Listed(ui, 3));
                Assert.Equal(0x1D0000071C3F0228UL, SimBus.FindByID(ID).SensorPorts[0].Index[0]);

                // One pass of the monitor: the queued call stops it at its DoEvents.
                IntPtr handle = ui.Handle;
                // Reading Handle on the line above creates the window, which BeginInvoke needs in
                // order to post to its queue. The posted delegate runs only when the monitor loop
                // pumps messages, so the loop makes one pass and then sees runFlag false.
                ui.BeginInvoke((MethodInvoker)delegate { ui.GetType().GetField("runFlag", Private).SetValue(ui, false); });
                // Runs the monitor loop synchronously and returns once runFlag is false, leaving
                // the labels as they stood after that one pass.
                Call(ui, "UI_Thermometer_Activated", ui, EventArgs.Empty);
                Label[] values = Get<Label[]>(ui, "lbAI");
                Assert.Equal("024.25", values[0].Text);
                Assert.Equal("023.50", values[5].Text);
                // Index 2 holds no sensor on port 0 after the assign step, and its label reads
                // Error.
                Assert.Equal("Error", values[2].Text);
            }
            finally
            {
                Call(ui, "UI_Thermometer_Closing", ui, new CancelEventArgs());
            }
        }

        [Fact]
        public void SensorDialogSetsAndRemovesAnIndexAndRemoveAllFreesTheRest()
        {
            CIO io = Sim.IO(ID);
            // The bus-side port, read directly to check what the dialog wrote.
            SensorPort port = SimBus.FindByID(ID).SensorPorts[0];
            UI_Thermometer ui = new UI_Thermometer(io, false);
            try
            {
                // New sensor 1 of port 0 (C3..) set to index 7, as the dialog opened from the tree.
                Sensor s = new Sensor();
                s.SerialNo = "C30000071C40A728";
                s.TempIndex = 1;
                // The dialog is built for port 0 with the sensor at list position 1, as the tree
                // would open it.
                frmSensor fs = new frmSensor(io, 0, s);
                Call(fs, "frmSensor_Load", fs, EventArgs.Empty);
                Get<ComboBox>(fs, "cboSensor").SelectedIndex = 7;
                Call(fs, "btnAddNew_Click", fs, EventArgs.Empty);
                Assert.Equal(0xC30000071C40A728UL, port.Index[7]);
                // Refreshes the tree in the same mode as the window's entry 1, which lists the
                // sensor as Assigned_Sensor_7.
                Call(ui, "GetSensorMap", 1, false);
                Assert.Contains("Assigned_Sensor_7_C30000071C40A728", Listed(ui, 0));

                s = new Sensor();
                // With SensorStat 1 and TempIndex 7, the dialog works on the sensor as held at
                // index 7, and Remove frees that slot.
                s.SensorStat = 1;
                s.SerialNo = "C30000071C40A728";
                s.TempIndex = 7;
                fs = new frmSensor(io, 0, s);
                Call(fs, "frmSensor_Load", fs, EventArgs.Empty);
                Call(fs, "btnRemove_Click", fs, EventArgs.Empty);
                Assert.Equal(SensorPort.None, port.Index[7]);
                Call(ui, "GetSensorMap", 2, false);
                Assert.Equal(new[] { "Removed_Sensor_0_C30000071C40A728" }, Listed(ui, 0));

                // Entry 3 clears every index on the port, so all three sensors become Undefined
                // and are numbered 0 to 2. It also relabels the export button.
                Get<ComboBox>(ui, "cboSensor").SelectedIndex = 3;
                Assert.All(port.Index, serial => Assert.Equal(SensorPort.None, serial));
                Assert.Equal(new[] { "Undefined_Sensor_0_5A0000071C3E4128", "Undefined_Sensor_1_1D0000071C3F0228", "Undefined_Sensor_2_C30000071C40A728" }, Listed(ui, 0));
                Assert.Equal("Export Un-Assigned Sensor", Get<Button>(ui, "btnExport").Text);
            }
            finally
            {
                Call(ui, "UI_Thermometer_Closing", ui, new CancelEventArgs());
            }
        }

        [Fact]
        public void ClickedSensorIsAssignedOnItsOwnPortWhenAnotherPortWasExpandedLast()
        {
            CIO io = Sim.IO(ID);
            UI_Thermometer ui = new UI_Thermometer(io, false);
            // The timer plays the user's part: it fires inside the dialog that tView_AfterSelect
            // opens.
            Timer user = new Timer();
            try
            {
                Call(ui, "UI_Thermometer_Load", ui, EventArgs.Empty);
                Get<ComboBox>(ui, "cboSensor").SelectedIndex = 0;
                TreeView tree = Get<TreeView>(ui, "tView");
                Call(ui, "tView_AfterExpand", tree, new TreeViewEventArgs(tree.Nodes[0]));
                // Port 3 is expanded last, so a handler that relied on the last expanded port
                // would write to port 3.
                Call(ui, "tView_AfterExpand", tree, new TreeViewEventArgs(tree.Nodes[3]));
                // The user sets index 3 in the sensor's dialog.
                user.Interval = 200;
                user.Tick += delegate
                {
                    // The list is copied first because the handlers can close a form and change
                    // Application.OpenForms during the loop.
                    foreach (frmSensor fs in Application.OpenForms.OfType<frmSensor>().ToList())
                    {
                        Get<ComboBox>(fs, "cboSensor").SelectedIndex = 3;
                        Call(fs, "btnAddNew_Click", fs, EventArgs.Empty);
                    }
                };
                user.Start();
                TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text.EndsWith("1D0000071C3F0228"));
                Call(ui, "tView_AfterSelect", tree, new TreeViewEventArgs(node));
                Assert.Equal(0x1D0000071C3F0228UL, SimBus.FindByID(ID).SensorPorts[0].Index[3]);
                // The clicked node sits under port 0, so index 3 must be written there and port 3
                // must stay empty.
                Assert.Equal(SensorPort.None, SimBus.FindByID(ID).SensorPorts[3].Index[3]);
            }
            finally
            {
                user.Dispose();
                Call(ui, "UI_Thermometer_Closing", ui, new CancelEventArgs());
            }
        }

        [Fact]
        public void SetWithNoNewIndexSendsNothingAndTheClosedDialogLeavesTheEvents()
        {
            CIO io = Sim.IO(ID);
            UI_Thermometer ui = new UI_Thermometer(io, false);
            Timer user = new Timer();
            frmSensor dialog = null;
            string afterSet = null;
            string atClose = null;
            try
            {
                Call(ui, "UI_Thermometer_Load", ui, EventArgs.Empty);
                Get<ComboBox>(ui, "cboSensor").SelectedIndex = 0;
                TreeView tree = Get<TreeView>(ui, "tView");
                // The user presses Set with no new index chosen, then closes the dialog.
                user.Interval = 200;
                user.Tick += delegate
                {
                    foreach (frmSensor fs in Application.OpenForms.OfType<frmSensor>().ToList())
                    {
                        // The timer is stopped first so that later ticks cannot act again on the
                        // dialog this tick closes.
                        user.Stop();
                        dialog = fs;
                        Call(fs, "frmSensor_Activated", fs, EventArgs.Empty);
                        Click(Get<Button>(fs, "btnAddNew"));
                        // An empty status bar right after Set shows that no command was sent when
                        // no new index was chosen.
                        afterSet = Get<StatusBar>(fs, "statusBar").Text;
                        fs.Close();
                        atClose = Get<StatusBar>(fs, "statusBar").Text;
                    }
                };
                user.Start();
                Call(ui, "tView_AfterSelect", tree, new TreeViewEventArgs(tree.Nodes[0].Nodes[0]));
            }
            finally
            {
                user.Dispose();
                Call(ui, "UI_Thermometer_Closing", ui, new CancelEventArgs());
            }
            // Checked after the finally because the values are captured inside the tick, and only
            // the window's Closing has to run first.
            Assert.Equal("", afterSet);
            // The list reloaded after the dialog sends its commands through the event center.
            Assert.Equal(atClose, Get<StatusBar>(dialog, "statusBar").Text);
        }

        [Fact]
        public void WriteOnARemote87KModuleSetsTheModuleWithNoCommentBlock()
        {
            CIO io = Sim.IO(ID);
            io.isRemote = true;
            io.isOffline = true;
            // The module is remote, offline and ru87K, and the window is opened with true. Writing
            // the address must still reach netAddress.
            io.module.ru87K = true;
            UI_Thermometer ui = new UI_Thermometer(io, true);
            try
            {
                Get<ConfigCtrl>(ui, "ioConfig").txtAddress.Text = "07";
                Click(Get<Button>(ui, "btnSetting"));
                Assert.Equal(7, io.netAddress);
            }
            finally
            {
                Call(ui, "UI_Thermometer_Closing", ui, new CancelEventArgs());
            }
        }

        [Fact]
        public void ExportWritesTheListedSensorsToCsv()
        {
            CIO io = Sim.IO(ID);
            UI_Thermometer ui = new UI_Thermometer(io, false);
            // A Guid in the name keeps runs from sharing a temp file.
            string file = Path.Combine(Path.GetTempPath(), "thermo_" + Guid.NewGuid().ToString("N") + ".csv");
            string suggested = null;
            Timer user = null;
            try
            {
                Call(ui, "UI_Thermometer_Load", ui, EventArgs.Empty);
                // Fills in the Save dialog with the path and reports the file name the window
                // suggested.
                user = AnswerFileDialog(file, "Save", name => suggested = name);
                Call(ui, "btnExport_Click", ui, EventArgs.Empty);
                Assert.Equal("THERMO06_AA_6_Assigned_Sensor.csv", suggested);
                Assert.Equal(new[] { "Port,Sensor Index,Serial Number", "Port_ 0,Sensor[5], 5A0000071C3E4128" },
                    File.ReadAllLines(file).Where(l => l.Length > 0).ToArray());
            }
            finally
            {
                // user stays null if Load throws before the dialog helper is set up.
                user?.Dispose();
                File.Delete(file);
                Call(ui, "UI_Thermometer_Closing", ui, new CancelEventArgs());
            }
        }
    }
}

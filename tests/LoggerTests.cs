/*
 * Drives frm_Logger end to end without ever showing it. Sim.IO resets SimBus with a 7060 module,
 * and the form's private Load, Click and Closing handlers are reached through Sim's reflection
 * helpers. File dialogs and message boxes are answered by timers. Every test runs inside Job,
 * which builds the form through SearchAndSelect and calls frm_Logger_Closing afterwards, even when
 * an assert throws. Runs go through RunOnePass, which queues a Stop click before clicking Start so
 * the logging loop ends after one pass. The tests then check the ListView row, the module's
 * outputs on SimBus, and the files written under log_report and cmd_config.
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
    public class LoggerTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Selects the item whose text equals text. IndexOf gives -1 when no item matches, and a
        /// SelectedIndex of -1 clears the selection instead of throwing, so a misspelt item only
        /// shows up as a failure in a later assert.
        /// </summary>
        private static void Select(ListControl list, string text)
        {
            list.SelectedIndex = list is ComboBox ? ((ComboBox)list).Items.IndexOf(text) : ((ListBox)list).Items.IndexOf(text);
        }

        /// <summary>The form as the plug-in opens it, COM1 searched and the module at address 02 selected.</summary>
        private static frm_Logger SearchAndSelect()
        {
            // Resets SimBus and places the 7060 module, so each test starts from the same bus
            // state whatever earlier tests wrote to it.
            Sim.IO("7060");
            frm_Logger frm = new frm_Logger();
            // The form is never shown, so Load would never run on its own; its handler is invoked
            // directly before any control is used.
            Call(frm, "frm_Logger_Load", frm, EventArgs.Empty);
            Select(Get<ComboBox>(frm, "cboClientPort"), "COM1");
            // The first click starts a search on COM1 and the second toggles the button back;
            // lstID is then expected to list the module found as AA[2],7060.
            Click(Get<Button>(frm, "btnSearch"));
            Click(Get<Button>(frm, "btnSearch"));
            Select(Get<ListBox>(frm, "lstID"), "AA[2],7060");
            // Index 0 of the timeout and span boxes is chosen so every run uses the same first
            // entries.
            Get<ComboBox>(frm, "cboTimeout").SelectedIndex = 0;
            Get<ComboBox>(frm, "cboSpan").SelectedIndex = 0;
            return frm;
        }

        /// <summary>The job on the form of SearchAndSelect, which then leaves the host's events as when the dialog closes.</summary>
        private static void Job(Action<frm_Logger> job)
        {
            frm_Logger frm = SearchAndSelect();
            try
            {
                job(frm);
            }
            finally
            {
                // Runs even when the job throws, so the form stops handling the host's events
                // before the next test builds a new one.
                Call(frm, "frm_Logger_Closing", frm, new CancelEventArgs());
            }
        }

        /// <summary>Start; Stop is clicked from the message queue, which the loop reads after each pass.</summary>
        private static void RunOnePass(frm_Logger frm)
        {
            // Reading Handle creates the window handle, without which BeginInvoke throws; the
            // posted click only runs once the loop started by btnStart pumps messages.
            IntPtr handle = frm.Handle;
            frm.BeginInvoke((MethodInvoker)delegate { Click(Get<Button>(frm, "btnStop")); });
            // Blocks until the logging loop handles the queued Stop click, so when it returns one
            // pass has been logged.
            Click(Get<Button>(frm, "btnStart"));
        }

        [Fact]
        public void LoggedCommandReachesTheModuleAndTheReport()
        {
            Job(delegate (frm_Logger frm)
            {
                // Selecting AA[2],7060 filled in the module's default command at address 02 and
                // the reply it is expected to give.
                Assert.Equal("$02M", Get<TextBox>(frm, "txtSendCmd").Text);
                Assert.Equal("!027060", Get<TextBox>(frm, "txtCmpResponse").Text);
                // Choosing a command from the selector rewrites txtSendCmd for the same address,
                // here #0200FF.
                Select(Get<ComboBox>(frm, "cboCmdSelector"), "Set All DO On");
                Assert.Equal("#0200FF", Get<TextBox>(frm, "txtSendCmd").Text);
                // The compare text is typed by hand; the entry added next stores it after ==>.
                Get<TextBox>(frm, "txtCmpResponse").Text = ">";
                Click(Get<Button>(frm, "btnAdd"));
                // List entries read [index]command==>compare text.
                Assert.Equal("[0]#0200FF==>>", Get<ListBox>(frm, "lstCmd").Items[0]);

                RunOnePass(frm);

                ListViewItem row = Get<ListView>(frm, "LV").Items[0];
                // SubItems[4] is left out of this comparison and only checked against the report
                // line below. After one matching pass, columns 6 to 8 read 1, 0 and 0.
                Assert.Equal(new[] { "COM1", "#0200FF", ">", ">", "True", "1", "0", "0" },
                    new[] { row.Text, row.SubItems[1].Text, row.SubItems[2].Text, row.SubItems[3].Text, row.SubItems[5].Text, row.SubItems[6].Text, row.SubItems[7].Text, row.SubItems[8].Text });
                // After the pass, SimBus's 7060 reports DO as 0x0F, so the logged command reached
                // the module and not just the view.
                Assert.Equal(0x0Fu, SimBus.FindByID("7060").DO);
                string report = (string)Get<ComboBox>(frm, "cboReportList").SelectedItem;
                // The report's file name is the item selected in cboReportList; the file sits
                // under log_report in the app folder.
                string[] lines = File.ReadAllLines(FileUtil.GetAppPath() + "log_report/" + report);
                // One pass gives two lines, the second being that pass's record.
                Assert.Equal(2, lines.Length);
                // The start of the line is not checked. Its tail repeats the row, takes
                // SubItems[4] verbatim from it and names the compare mode as Full Match.
                Assert.EndsWith(",0,COM1,#0200FF,>,>," + row.SubItems[4].Text + ",Full Match,True,1,0,0,", lines[1]);
            });
        }

        [Fact]
        public void CompareFailureIsCounted()
        {
            Job(delegate (frm_Logger frm)
            {
                // The module answers !027060, so this expected text cannot match.
                Get<TextBox>(frm, "txtCmpResponse").Text = "!027061";
                Click(Get<Button>(frm, "btnAdd"));

                RunOnePass(frm);

                ListViewItem row = Get<ListView>(frm, "LV").Items[0];
                // The row shows the reply actually received, not the expected text.
                Assert.Equal("!027060", row.SubItems[2].Text);
                Assert.Equal("False", row.SubItems[5].Text);
                // In the first test a match left SubItems[7] at 0; here the failed compare raises
                // it to 1.
                Assert.Equal("1", row.SubItems[7].Text);
            });
        }

        [Fact]
        public void SavedCommandListLoadsBack()
        {
            Job(delegate (frm_Logger frm)
            {
                // Adds the default $02M entry before the selector changes anything.
                Click(Get<Button>(frm, "btnAdd"));
                Select(Get<ComboBox>(frm, "cboCmdSelector"), "Read DI/DO");
                // Compare mode index 2 with 05 as its text; the reloaded list shows this entry as
                // $026==>05.
                Get<ComboBox>(frm, "cboCmpMode").SelectedIndex = 2;
                Get<TextBox>(frm, "txtCmpResponse").Text = "05";
                Click(Get<Button>(frm, "btnAdd"));
                // A GUID in N form (32 hex digits) keeps the file name from clashing with other
                // files in cmd_config.
                string file = FileUtil.GetAppPath() + "cmd_config/lg_" + Guid.NewGuid().ToString("N");
                using (AnswerFileDialog(file + ".csv", "Save")) Click(Get<Button>(frm, "btnSave"));
                Assert.True(File.Exists(file + ".csv"));
                // Removing entry 0 moves the other entry up to index 0, so the same index is
                // selected twice to empty the list.
                Get<ListBox>(frm, "lstCmd").SelectedIndex = 0;
                Click(Get<Button>(frm, "btnRemove"));
                Get<ListBox>(frm, "lstCmd").SelectedIndex = 0;
                Click(Get<Button>(frm, "btnRemove"));
                Assert.Empty(Get<ListBox>(frm, "lstCmd").Items);

                // Loading the saved file must rebuild both entries, renumbered from [0].
                using (AnswerFileDialog(file + ".csv", "Open")) Click(Get<Button>(frm, "btnLoad"));

                Assert.Equal(new object[] { "[0]$02M==>!027060", "[1]$026==>05" }, Get<ListBox>(frm, "lstCmd").Items.Cast<object>().ToArray());
                // Selecting an entry copies its command and module slot back into the editing
                // fields.
                Get<ListBox>(frm, "lstCmd").SelectedIndex = 1;
                Assert.Equal("$026", Get<TextBox>(frm, "txtSendCmd").Text);
                Assert.Equal("2[02h]", Get<ComboBox>(frm, "cboSlotList").Text);
                File.Delete(file + ".csv");
            });
        }

        [Fact]
        public void CommandsLeftAfterARemoveReachTheirModule()
        {
            Job(delegate (frm_Logger frm)
            {
                Click(Get<Button>(frm, "btnAdd"));
                Select(Get<ComboBox>(frm, "cboCmdSelector"), "Set All DO On");
                Click(Get<Button>(frm, "btnAdd"));
                Get<ListBox>(frm, "lstCmd").SelectedIndex = 0;
                Click(Get<Button>(frm, "btnRemove"));

                RunOnePass(frm);

                Assert.Equal(0x0Fu, SimBus.FindByID("7060").DO);
            });
        }

        [Fact]
        public void ModifiedCommandLoadsBack()
        {
            Job(delegate (frm_Logger frm)
            {
                Click(Get<Button>(frm, "btnAdd"));
                // Saved without .csv and without a folder; the load and delete below show the file
                // lands as file.csv under cmd_config.
                string file = "lg_" + Guid.NewGuid().ToString("N");
                using (AnswerFileDialog(file, "Save")) Click(Get<Button>(frm, "btnSave"));
                Get<ListBox>(frm, "lstCmd").SelectedIndex = 0;
                // Only the selected entry's command is edited; its compare text stays !027060.
                Get<TextBox>(frm, "txtSendCmd").Text = "$026";
                Click(Get<Button>(frm, "btnModify"));

                // Reloading the earlier file shows the modified command, so btnModify wrote the
                // change into that file and not only into the list.
                using (AnswerFileDialog(file + ".csv", "Open")) Click(Get<Button>(frm, "btnLoad"));

                Assert.Equal("[0]$026==>!027060", Get<ListBox>(frm, "lstCmd").Items[0]);
                File.Delete(FileUtil.GetAppPath() + "cmd_config/" + file + ".csv");
            });
        }

        [Fact]
        public void LoadedModbusCommandRuns()
        {
            Job(delegate (frm_Logger frm)
            {
                string file = "lg_" + Guid.NewGuid().ToString("N");
                // The file follows the header btnLoad reads: one Modbus line for COM3 with a
                // Partial Match compare and -1 in the Slot column.
                File.WriteAllLines(FileUtil.GetAppPath() + "cmd_config/" + file + ".csv", new[] {
                    "COM,Protocol,Baudrate,DataFormat,Checksum,Address,Slot,Timeout(ms),Timespan(ms),SendCmd,ComparedStr,ComparedMode",
                    "COM3,RTU,115200,N81,0,1,-1,100,200,01 02 00 00 00 08,01 02 01 A5,Partial Match," });

                using (AnswerFileDialog(file + ".csv", "Open")) Click(Get<Button>(frm, "btnLoad"));

                // Loading takes the protocol from the file's line, not from the form's earlier
                // choice.
                Assert.Equal("RTU", Get<ComboBox>(frm, "cboProtocol").Text);
                RunOnePass(frm);
                // The reply from SimBus matched the compare text under Partial Match.
                Assert.Equal("True", Get<ListView>(frm, "LV").Items[0].SubItems[5].Text);
                File.Delete(FileUtil.GetAppPath() + "cmd_config/" + file + ".csv");
            });
        }

        [Fact]
        public void ModifiedCommandTakesTheChosenModulesAddress()
        {
            Job(delegate (frm_Logger frm)
            {
                Click(Get<Button>(frm, "btnAdd"));
                // Two identical entries, so there is another entry to switch to below.
                Click(Get<Button>(frm, "btnAdd"));
                string file = "lg_" + Guid.NewGuid().ToString("N");
                using (AnswerFileDialog(file, "Save")) Click(Get<Button>(frm, "btnSave"));
                Get<ListBox>(frm, "lstCmd").SelectedIndex = 0;
                // Picking another module before Modify gives the selected entry that module's
                // address.
                Select(Get<ListBox>(frm, "lstID"), "AA[5],7012");
                Click(Get<Button>(frm, "btnModify"));

                // Moving away and back makes the fields reload from the stored entry instead of
                // keeping what Modify left in them.
                Get<ListBox>(frm, "lstCmd").SelectedIndex = 1;
                Get<ListBox>(frm, "lstCmd").SelectedIndex = 0;

                // Address 05 from AA[5],7012 replaced 02 both in the command and in the slot
                // shown.
                Assert.Equal("$05M", Get<TextBox>(frm, "txtSendCmd").Text);
                Assert.Equal("5[05h]", Get<ComboBox>(frm, "cboSlotList").Text);
                File.Delete(FileUtil.GetAppPath() + "cmd_config/" + file + ".csv");
            });
        }

        [Fact]
        public void StoppingASearchOnAPortNotSearchedKeepsTheForm()
        {
            Job(delegate (frm_Logger frm)
            {
                // SearchAndSelect left COM1 searched; this click starts another search on COM1.
                Click(Get<Button>(frm, "btnSearch"));
                // The port changes while that search runs, so the stop below comes on COM2, which
                // was never searched.
                Select(Get<ComboBox>(frm, "cboClientPort"), "COM2");

                Click(Get<Button>(frm, "btnSearch"));

                // Stopping still restores the button text and re-enables the ID list, which holds
                // no entries.
                Assert.Equal("Start Search", Get<Button>(frm, "btnSearch").Text);
                Assert.True(Get<ListBox>(frm, "lstID").Enabled);
                Assert.Empty(Get<ListBox>(frm, "lstID").Items);
            });
        }

        [Fact]
        public void UnreadableModbusCommandEndsTheRun()
        {
            Job(delegate (frm_Logger frm)
            {
                Select(Get<ComboBox>(frm, "cboComport"), "COM3");
                // Index 1 of cboProtocol, with a command whose last group has a single digit.
                Get<ComboBox>(frm, "cboProtocol").SelectedIndex = 1;
                Get<TextBox>(frm, "txtSendCmd").Text = "01 03 0";
                Click(Get<Button>(frm, "btnAdd"));

                // Runs twice, so a refused Start must leave the form ready to start again.
                for (int run = 0; run < 2; run++)
                {
                    // Each Start shows exactly one message box, Command String Format Error.
                    Assert.Equal(new[] { "Command String Format Error" }, AnswerMessageBoxes(delegate { Click(Get<Button>(frm, "btnStart")); }));
                    Assert.True(Get<Button>(frm, "btnStart").Enabled);
                    Assert.False(Get<Button>(frm, "btnStop").Enabled);
                    // After each refused run, uart_ChangeFormat on port 3 gives ERR_PORT.
                    Assert.Equal(IOAPI.ERR_PORT, IOAPI.uart_ChangeFormat(3, 8, 0, 1));
                }
            });
        }

        [Fact]
        public void LogToFileTickedDuringARunWithoutItKeepsTheRunGoing()
        {
            Job(delegate (frm_Logger frm)
            {
                Get<CheckBox>(frm, "ckLogToFile").Checked = false;
                Click(Get<Button>(frm, "btnAdd"));
                IntPtr handle = frm.Handle;
                // Posted before Start, so the box is ticked from the message queue while the loop
                // runs.
                frm.BeginInvoke((MethodInvoker)delegate { Get<CheckBox>(frm, "ckLogToFile").Checked = true; });
                // A WinForms Timer ticks from the same message queue, so its Stop click arrives
                // through the loop's own message pumping after about 500 ms.
                using (Timer user = new Timer())
                {
                    user.Interval = 500;
                    user.Tick += delegate { user.Stop(); Click(Get<Button>(frm, "btnStop")); };
                    user.Start();
                    Click(Get<Button>(frm, "btnStart"));
                }

                // A count above 1 in SubItems[6] shows the run kept going after the box was
                // ticked.
                Assert.True(int.Parse(Get<ListView>(frm, "LV").Items[0].SubItems[6].Text) > 1);
            });
        }

        [Fact]
        public void CancelledLoadKeepsTheCommands()
        {
            Job(delegate (frm_Logger frm)
            {
                Click(Get<Button>(frm, "btnAdd"));
                // Cancel closes the open dialog without giving a file name.
                using (AnswerFileDialog("", "Cancel")) Click(Get<Button>(frm, "btnLoad"));

                RunOnePass(frm);

                // The one entry added above is still there, so the pass logs a single row.
                Assert.Single(Get<ListView>(frm, "LV").Items);
            });
        }

        [Fact]
        public void ClosingWhileLoggingClosesTheReportOnce()
        {
            Job(delegate (frm_Logger frm)
            {
                Click(Get<Button>(frm, "btnAdd"));
                IntPtr handle = frm.Handle;
                // Closing is posted so it runs inside the logging loop, and Job's finally then
                // calls the same handler a second time. There is no assert: the test passes if
                // neither call throws.
                frm.BeginInvoke((MethodInvoker)delegate { Call(frm, "frm_Logger_Closing", frm, new CancelEventArgs()); });
                Click(Get<Button>(frm, "btnStart"));
            });
        }

        [Fact]
        public void ChecksumCommandStaysAsGiven()
        {
            Job(delegate (frm_Logger frm)
            {
                // AA[5],7012 makes the added entry $05M.
                Select(Get<ListBox>(frm, "lstID"), "AA[5],7012");
                Click(Get<Button>(frm, "btnAdd"));

                RunOnePass(frm);

                // Reselecting the entry after the pass shows its stored command is still $05M,
                // unchanged by running it.
                Get<ListBox>(frm, "lstCmd").SelectedIndex = 0;
                Assert.Equal("$05M", Get<TextBox>(frm, "txtSendCmd").Text);
            });
        }
    }
}

/*
 * Drives frmTSL for a tSL-P4 on SimBus, opened through Open so that disposing the dialog runs its
 * Closing handler. The combinatorial table is shown nine entries a page, entry = page index * 9 +
 * row, with one box per row in the cboEn and cboDI_n arrays and the row's code in lbCode. Enabling
 * an entry writes its code to the module, and disabling writes 0xFFFF. Other tests check a refused
 * baud change with its event log, and a DO write followed by one pass of RunMonitor that a posted
 * message stops.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static LANNOTRA.Tests.Sim;

namespace LANNOTRA.Tests
{
    public class TSLTests
    {
        private const string ID = "tSL-P4";

        /// <summary>The dialog as the plug-in opens it, after its Load handler.</summary>
        private static frmTSL Open(CIO io)
        {
            frmTSL form = new frmTSL(io, false);
            // Load is called directly, since the form is never shown.
            Call(form, "frmTSL_Load", form, System.EventArgs.Empty);
            // Closed as the host closes it, so that it stops listening to the host's events.
            form.Disposed += delegate { Call(form, "frmTSL_Closing", form, new CancelEventArgs()); };
            return form;
        }

        [Fact]
        public void EnablingAnEntryWritesItsDIPatternAndANewDialogShowsIt()
        {
            CIO io = Sim.IO(ID);
            SimModule m = SimBus.FindByID(ID);
            using (frmTSL form = Open(io))
            {
                // Page 3, row 4: entry 22. DI3 OFF, DI2 Blinking, DI1 OFF, DI0 ON, the tiers' pattern.
                Get<ListBox>(form, "lstPage").SelectedIndex = 2;
                // DI2 gets item 2 and DI0 item 1; while the entry is disabled, lbCode shows the
                // pattern 0xF2F1.
                Get<ComboBox[]>(form, "cboDI_2")[4].SelectedIndex = 2;
                Get<ComboBox[]>(form, "cboDI_0")[4].SelectedIndex = 1;
                Assert.Equal("0xF2F1", Get<Label[]>(form, "lbCode")[4].Text);
                // Enabling turns the code into 0x0201 and writes it.
                Get<ComboBox[]>(form, "cboEn")[4].SelectedIndex = 1;
                Assert.Equal("0x0201", Get<Label[]>(form, "lbCode")[4].Text);
            }
            // Only entry 22 changes, entry 21 keeps 0xFFFF, and AI[4] reads 0x0201 as well.
            Assert.Equal(0x0201, m.CombinatorialCode[22]);
            Assert.Equal(0xFFFF, m.CombinatorialCode[21]);
            Assert.Equal(0x0201, (int)m.AI[4]);

            // A second dialog on the same io must read the stored entry back from the module.
            using (frmTSL form = Open(io))
            {
                Get<ListBox>(form, "lstPage").SelectedIndex = 2;
                // Page index 2, row 4: 2 * 9 + 4 = 22.
                Assert.Equal("22", Get<Label[]>(form, "lbItem")[4].Text);
                Assert.Equal("0x0201", Get<Label[]>(form, "lbCode")[4].Text);
                Assert.Equal(1, Get<ComboBox[]>(form, "cboEn")[4].SelectedIndex);
                Assert.Equal(2, Get<ComboBox[]>(form, "cboDI_2")[4].SelectedIndex);
                Assert.Equal(1, Get<ComboBox[]>(form, "cboDI_0")[4].SelectedIndex);
                // Row 3 on the same page stays disabled.
                Assert.Equal(0, Get<ComboBox[]>(form, "cboEn")[3].SelectedIndex);

                // Disable writes 0xFFFF.
                Get<ComboBox[]>(form, "cboEn")[4].SelectedIndex = 0;
                Assert.Equal("0xFFFF", Get<Label[]>(form, "lbCode")[4].Text);
            }
            Assert.Equal(0xFFFF, m.CombinatorialCode[22]);
            // AI[4] holds 0xFFFF as well, read here as -1.
            Assert.Equal(-1, (int)m.AI[4]);
        }

        [Fact]
        public void ABoxLockedForAFieldWithNoItemIsFreeAgainOnTheNextPage()
        {
            CIO io = Sim.IO(ID);
            SimModule m = SimBus.FindByID(ID);
            // All 81 entries are disabled except entry 4.
            m.CombinatorialCode = Enumerable.Repeat((ushort)0xFFFF, 81).ToArray();
            m.CombinatorialCode[4] = 0x0003;
            using (frmTSL form = Open(io))
            {
                // Entry 4 holds 3 in its DI0 field, which no item of the box shows.
                ComboBox di0 = Get<ComboBox[]>(form, "cboDI_0")[4];
                Assert.Equal("0x0003", Get<Label[]>(form, "lbCode")[4].Text);
                // A box whose field value matches none of its items is disabled rather than
                // showing a wrong item.
                Assert.False(di0.Enabled);

                // Row 4 now shows entry 1 * 9 + 4 = 13, which holds 0xFFFF, so the same box must
                // be enabled again.
                Get<ListBox>(form, "lstPage").SelectedIndex = 1;
                Assert.Equal("13", Get<Label[]>(form, "lbItem")[4].Text);
                Assert.True(di0.Enabled);
            }
        }

        [Fact]
        public void RefusedBaudRateTellsOfInitModeAndTheEventLogGetsTheCommandsSent()
        {
            CIO io = Sim.IO(ID);
            io.ifDebug = 1;
            using (frmTSL form = Open(io))
            {
                Get<CheckBox>(form, "ckLogOption").Checked = true;
                // 19200 baud: the module, not in INIT mode, refuses it.
                Get<ConfigCtrl>(form, "ioConfig").cboBaudrate.SelectedIndex = 4;
                // The only message box shown is Var.possibleInitConfigInfo.
                Assert.Equal(new[] { Var.possibleInitConfigInfo }, AnswerMessageBoxes(delegate { Click(Get<Button>(form, "btnSetting")); }));
                // The event list shows the same command and its ? reply twice.
                Assert.Equal(new[] { "SetConfig==>%1212400702 : ?12", "SetConfig==>%1212400702 : ?12" },
                    Get<ListBox>(form, "lstEvent").Items.Cast<string>());
            }
            // BaudCode stays 6 after the refusal.
            Assert.Equal(6, SimBus.FindByID(ID).BaudCode);
        }

        [Fact]
        public void DO0IsWrittenAndThePollReadsItBack()
        {
            CIO io = Sim.IO(ID);
            SimModule m = SimBus.FindByID(ID);
            using (frmTSL form = Open(io))
            {
                CheckBox ckDO = Get<CheckBox>(form, "ckDO");
                // A click raises CheckStateChanged; under Mono the Checked setter raises only CheckedChanged.
                ckDO.CheckState = CheckState.Checked;
                // The write reaches the module at once, and DO becomes 1.
                Assert.Equal(1u, m.DO);

                // One pass of the monitor (a message posted to the form stops it at its first
                // DoEvents) reads the output back; mirroring it writes nothing.
                Assert.NotEqual(System.IntPtr.Zero, form.Handle);
                // runFlag is set so RunMonitor enters its loop, and the posted delegate clears it;
                // RunMonitor runs on this thread and returns after that one pass.
                FieldInfo runFlag = typeof(frmTSL).GetField("runFlag", BindingFlags.NonPublic | BindingFlags.Instance);
                runFlag.SetValue(form, true);
                form.BeginInvoke((MethodInvoker)delegate { runFlag.SetValue(form, false); });
                Call(form, "RunMonitor");

                // The checkbox still mirrors DO, and DO is still 1.
                Assert.True(ckDO.Checked);
                Assert.Equal(1u, m.DO);
                // The DI, code and time labels show the tSL-P4's state as Sim.IO placed it.
                Assert.Equal("ON", Get<Label>(form, "lbDI0").Text);
                Assert.Equal("OFF", Get<Label>(form, "lbDI1").Text);
                Assert.Equal("Blinking", Get<Label>(form, "lbDI2").Text);
                Assert.Equal("0xFFFF", Get<Label>(form, "lbCombStatus").Text);
                Assert.Equal("0", Get<Label>(form, "lbCombTime").Text);
            }
        }
    }
}

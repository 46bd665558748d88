/*
 * Checks the DO alarm control on the simulated 7026, 7016, 7012 and XV107 modules: boxes are
 * clicked, UpdateAlarmDO is called with each channel's alarm mode as a host poll would, and the
 * module's state and the control's boxes and lamps are compared. In these tests mode 0 is no
 * alarm, 1 momentary and 2 latched. A DO driven by a set alarm follows the alarm and is disabled.
 * The last test checks only the layout of sixteen outputs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static LANNOTRA.Tests.Sim;

namespace LANNOTRA.Tests
{
    public class DOAlarmCtrlTests
    {
        [Fact]
        public void ClickingDO0SwitchesItOnAndTheRefreshTicksIt()
        {
            // 7026: channel 0 has no alarm, channel 1 a latched one (modules.csv), as the host reads them.
            CIO io = Sim.IO("7026");
            short[] modes = { 0, 2 };
            using (DOAlarmCtrl ctrl = new DOAlarmCtrl(io, false, 2))
            {
                CheckBox[] boxes = Get<CheckBox[]>(ctrl, "btnDO");
                // Clicking DO0 writes it to the module at once, so bit 0 then reads 1.
                Click(boxes[0]);
                Assert.Equal(1u, SimBus.FindByID("7026").DO & 1);

                // The box is cleared by hand so that the refresh, not the click, is what checks it
                // again from the module's outputs.
                boxes[0].Checked = false;
                ctrl.UpdateAlarmDO(modes);
                Assert.True(boxes[0].Checked);
                Assert.True(boxes[0].Enabled);
                // AI 1 (0.200) is above its high limit 0.150: DO1 is the alarm's, and its lamp is red.
                Assert.True(boxes[1].Checked);
                Assert.False(boxes[1].Enabled);
                Assert.Equal(Color.Red, Get<Label[]>(ctrl, "ckHiAlarmDO")[1].BackColor);
                Assert.Equal(Color.White, Get<Label[]>(ctrl, "ckLoAlarmDO")[1].BackColor);
            }
        }

        [Fact]
        public void ALatchedAlarmStaysOnUntilCleared()
        {
            CIO io = Sim.IO("7016");
            SimModule m = SimBus.FindByID("7016");
            // 7016 has one alarm for all channels, so the control gets one alarm pair, and mode 2
            // makes it latched.
            short[] modes = { 2, 0 };
            using (DOAlarmCtrl ctrl = new DOAlarmCtrl(io, false, 1))
            {
                Label high = Get<Label[]>(ctrl, "ckHiAlarmDO")[0];
                Button clear = Get<Button[]>(ctrl, "btnClearLatch")[0];
                ctrl.UpdateAlarmDO(modes);
                Assert.Equal(Color.White, high.BackColor);

                m.AI[0] = 2.500f;
                ctrl.UpdateAlarmDO(modes);
                Assert.Equal(Color.Red, high.BackColor);
                // The input drops back to 1.250; the latch keeps the lamp red and the high alarm's
                // output, DO1 (value 2), on.
                m.AI[0] = 1.250f;
                ctrl.UpdateAlarmDO(modes);
                Assert.Equal(Color.Red, high.BackColor);
                Assert.True(m.HiAlarm[0]);
                Assert.Equal(2u, m.DO);

                // Clearing the latch resets the module's high alarm and DO1, so the next poll
                // shows a white lamp and DO reads 0.
                clear.PerformClick();
                ctrl.UpdateAlarmDO(modes);
                Assert.Equal(Color.White, high.BackColor);
                Assert.False(m.HiAlarm[0]);
                Assert.Equal(0u, m.DO);
            }
        }

        [Fact]
        public void PowerOnAndSafeValuesReadBack()
        {
            CIO io = Sim.IO("7026");
            SimModule m = SimBus.FindByID("7026");
            short[] modes = { 0, 2 };
            // Stored in the module before: power-on DO0.
            m.PowerOn = 1;
            using (DOAlarmCtrl ctrl = new DOAlarmCtrl(io, false, 2))
            {
                CheckBox[] boxes = Get<CheckBox[]>(ctrl, "btnDO");
                Click(boxes[0]);
                ctrl.UpdateAlarmDO(modes);
                // At this point DO0 is on from the click and DO1 from its alarm, so the safe value
                // stored is 3.
                Get<Button>(ctrl, "btnSafeValue").PerformClick();
                // Setting the safe value keeps the power-on value.
                Assert.Equal(1, m.PowerOn);
                Click(boxes[0]);
                ctrl.UpdateAlarmDO(modes);
                // DO0 was clicked off before this, so the stored power-on value is DO1 alone, 2.
                Get<Button>(ctrl, "btnPowerOn").PerformClick();
                // Safe: DO0 on, DO1 on (its alarm); power-on: DO1 only.
                Assert.Equal(3, m.Safe);
                Assert.Equal(2, m.PowerOn);

                // The radio buttons pick what the boxes show on the next poll: rdo_PO the power-on
                // value, rdo_SA the safe value.
                Get<RadioButton>(ctrl, "rdo_PO").Checked = true;
                ctrl.UpdateAlarmDO(modes);
                Assert.False(boxes[0].Checked);
                Assert.True(boxes[1].Checked);
                Get<RadioButton>(ctrl, "rdo_SA").Checked = true;
                ctrl.UpdateAlarmDO(modes);
                Assert.True(boxes[0].Checked);
                Assert.True(boxes[1].Checked);
                // A poll that the module does not answer leaves the safe value shown.
                SimBus.Modules.Remove(m);
                ctrl.UpdateAlarmDO(modes);
                Assert.True(boxes[0].Checked);
                Assert.True(boxes[1].Checked);
            }
        }

        [Fact]
        public void AModuleWithOneAlarmForTwoDOIsShownAndRefreshed()
        {
            // 7012: one alarm (low drives DO0, high DO1) for its two DO; none set in modules.csv.
            List<string> errors = new List<string>();
            // Any exception reported through EventCenter in either block is collected, and at the
            // end the list must be empty.
            EventCenter.ExceptionHandler report = (source, msg) => errors.Add(msg + source);
            EventCenter.ExceptionEvent += report;
            try
            {
                CIO io = Sim.IO("7012");
                using (DOAlarmCtrl ctrl = new DOAlarmCtrl(io, false, 1))
                {
                    CheckBox[] boxes = Get<CheckBox[]>(ctrl, "btnDO");
                    Click(boxes[1]);
                    Assert.Equal(2u, SimBus.FindByID("7012").DO);
                    boxes[1].Checked = false;
                    ctrl.UpdateAlarmDO(new short[] { 0, 0 });
                    Assert.True(boxes[1].Checked);
                    Assert.True(boxes[1].Enabled);
                    // With no alarm set, the lamp is gray and DO1 stays a plain output, shown
                    // checked and enabled after the refresh.
                    Assert.Equal(Color.Gray, Get<Label[]>(ctrl, "ckHiAlarmDO")[0].BackColor);
                }

                // The alarm set, momentary: AI 0 (2.000) is above its high limit.
                io = Sim.IO("7012");
                SimModule m = SimBus.FindByID("7012");
                // The alarm is switched on in the module's settings with limits 1.000 and -1.000,
                // so AI 0 at 2.000 trips the high side, which drives DO1.
                m.Settings["alarm"] = "1";
                m.Settings["hi"] = "1.000";
                m.Settings["lo"] = "-1.000";
                using (DOAlarmCtrl ctrl = new DOAlarmCtrl(io, false, 1))
                {
                    CheckBox[] boxes = Get<CheckBox[]>(ctrl, "btnDO");
                    ctrl.UpdateAlarmDO(new short[] { 1, 0 });
                    Assert.True(boxes[1].Checked);
                    Assert.False(boxes[1].Enabled);
                    Assert.Equal(Color.Red, Get<Label[]>(ctrl, "ckHiAlarmDO")[0].BackColor);
                    Assert.Equal(Color.White, Get<Label[]>(ctrl, "ckLoAlarmDO")[0].BackColor);
                }
            }
            finally
            {
                EventCenter.ExceptionEvent -= report;
            }
            Assert.Empty(errors);
        }

        [Fact]
        public void SixteenDOOfAnXVBoardEachHaveTheirOwnPlace()
        {
            // An XV board with 16 DO.
            CIO io = Sim.IO("XV107");
            io.module.doCh = 16;
            // doCh is raised before the control is built, so the control lays out sixteen boxes.
            using (DOAlarmCtrl ctrl = new DOAlarmCtrl(io, false, 16))
            {
                CheckBox[] boxes = Get<CheckBox[]>(ctrl, "btnDO");
                Control[] others = { Get<Button>(ctrl, "btnPowerOn"), Get<RadioButton>(ctrl, "rdo_DO"), Get<RadioButton>(ctrl, "rdo_PO") };
                for (int i = 0; i < boxes.Length; i++)
                {
                    Assert.True(ctrl.ClientRectangle.Contains(boxes[i].Bounds), "DO" + i);
                    // Each box is compared only with the earlier ones, so every pair is checked
                    // once.
                    for (int k = 0; k < i; k++) Assert.False(boxes[i].Bounds.IntersectsWith(boxes[k].Bounds), "DO" + i + " on DO" + k);
                    foreach (Control c in others) Assert.False(boxes[i].Bounds.IntersectsWith(c.Bounds), "DO" + i + " on " + c.Name);
                }
            }
        }
    }
}

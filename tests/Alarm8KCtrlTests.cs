/*
 * Drives the 8K alarm control of the simulated 8017HW through its own controls, then checks the
 * module's stored alarm entries and what a newly built control reads back. Latching presets a
 * latched alarm directly in the module, and Poll feeds the control one round of values, so the
 * lamps can be watched as the input crosses the limit and as each latch is cleared.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static LANNOTRA.Tests.Sim;

namespace LANNOTRA.Tests
{
    public class Alarm8KCtrlTests
    {
        [Fact]
        public void LatchedHighAlarmIsSetAndReadBack()
        {
            CIO io = Sim.IO("8017HW");
            alarm8KCtrl ctrl = new alarm8KCtrl(io);
            // Channel 2 is picked first, because the alarm fields that follow are stored for the
            // selected channel; alarm type index 2 is the one a new control shows as Latch, stored
            // as mode 2.
            Get<ComboBox>(ctrl, "cboAIChIndex").SelectedIndex = 2;
            Get<CheckBox>(ctrl, "ckEnHiDOMap").Checked = true;
            Get<ComboBox>(ctrl, "cboHiAlarmType").SelectedIndex = 2;
            Get<TextBox>(ctrl, "txtHiLimit").Text = "5.0";
            Get<ComboBox>(ctrl, "cboHiDOSlot").SelectedIndex = 1;
            Get<ComboBox>(ctrl, "cboHiDOCh").SelectedIndex = 2;
            Assert.Equal("Set High Alarm OK!", string.Join("|", AnswerMessageBoxes(Get<Button>(ctrl, "btnSetHiAlarm").PerformClick)));

            // Alarms8K is indexed by channel, then side, with 1 the high side, so this is channel
            // 2's high alarm.
            Alarm8K high = SimBus.FindByID("8017HW").Alarms8K[2, 1];
            Assert.Equal(new object[] { (short)2, 5.0f, (short)1, (short)2 }, new object[] { high.Mode, high.Limit, high.Slot, high.DOCh });

            alarm8KCtrl again = new alarm8KCtrl(io);
            Get<ComboBox>(again, "cboAIChIndex").SelectedIndex = 2;
            Assert.Equal("Latch", Get<ComboBox>(again, "cboHiAlarmType").Text);
            // The limit typed as 5.0 is shown back as 5.
            Assert.Equal("5", Get<TextBox>(again, "txtHiLimit").Text);
            Assert.Equal("1", Get<ComboBox>(again, "cboHiDOSlot").Text);
            Assert.Equal("2", Get<ComboBox>(again, "cboHiDOCh").Text);
            Assert.True(Get<CheckBox>(again, "ckEnHiDOMap").Checked);
            Assert.Equal("Disable", Get<ComboBox>(again, "cboLoAlarmType").Text);
            Assert.False(Get<CheckBox>(again, "ckEnLoDOMap").Checked);
        }

        /// <summary>The control on channel ch of the 8017HW, whose alarm hilo (1 high, 0 low) latches at limit.</summary>
        private static alarm8KCtrl Latching(short ch, short hilo, float limit, out SimModule m)
        {
            CIO io = Sim.IO("8017HW");
            m = SimBus.FindByID("8017HW");
            // The latched mode is written into the module before the control is built, as if it
            // had been set earlier.
            m.Alarms8K[ch, hilo].Mode = 2;
            m.Alarms8K[ch, hilo].Limit = limit;
            alarm8KCtrl ctrl = new alarm8KCtrl(io);
            Get<ComboBox>(ctrl, "cboAIChIndex").SelectedIndex = ch;
            return ctrl;
        }

        /// <summary>One poll of the host: the module's AI values, type 08, every channel enabled.</summary>
        private static void Poll(alarm8KCtrl ctrl, SimModule m)
        {
            // The hex codes are left at zero; only the values, type code 8 and the enable flags
            // are filled in.
            ctrl.UpdateAlarmStatus(m.AI, new short[8], new byte[] { 8, 8, 8, 8, 8, 8, 8, 8 }, new byte[] { 1, 1, 1, 1, 1, 1, 1, 1 });
        }

        [Fact]
        public void HighLampTurnsRedAboveTheLimitAndStaysLatched()
        {
            SimModule m;
            alarm8KCtrl ctrl = Latching(2, 1, 5.0f, out m);

            m.AI[2] = 6.5f;
            Poll(ctrl, m);
            Assert.Equal("6.5", Get<Label>(ctrl, "lbAIVal").Text);
            Assert.Equal(Color.Red, Get<Label>(ctrl, "lbHiStatus").BackColor);
            Assert.Equal(Color.White, Get<Label>(ctrl, "lbLoStatus").BackColor);

            // At 3.0 the input is back under the 5.0 limit, yet the lamp stays red because the
            // module keeps the alarm latched.
            m.AI[2] = 3.0f;
            Poll(ctrl, m);
            Assert.Equal(Color.Red, Get<Label>(ctrl, "lbHiStatus").BackColor);
            Assert.True(m.Alarms8K[2, 1].Latched);
        }

        [Fact]
        public void ClearLatchClearsOnlyItsOwnSide()
        {
            SimModule m;
            alarm8KCtrl ctrl = Latching(0, 0, 1.5f, out m);
            m.AI[0] = 1.0f;
            Poll(ctrl, m);
            // At 2.0 the input is above the 1.5 low limit again, so only the latch keeps the low
            // alarm on.
            m.AI[0] = 2.0f;

            Click(Get<Button>(ctrl, "btnClearHiLatch"));
            Poll(ctrl, m);
            Assert.Equal(Color.Red, Get<Label>(ctrl, "lbLoStatus").BackColor);

            Click(Get<Button>(ctrl, "btnClearLoLatch"));
            Poll(ctrl, m);
            Assert.Equal(Color.White, Get<Label>(ctrl, "lbLoStatus").BackColor);
            // Clearing a latch leaves the alarm's mode at 2, so it can trip again.
            Assert.Equal(2, m.Alarms8K[0, 0].Mode);
        }
    }
}

using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LANNOTRA.Tests
{
    public class Alarm8KCtrlTests
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>Clicks the button and closes the message box it shows; the box's text.</summary>
        static string ClickAndAnswer(Button button)
        {
            List<string> shown = new List<string>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (text == null) continue;
                    shown.Add((string)text.GetValue(f));
                    f.Close();
                    break;
                }
            };
            timer.Start();
            button.PerformClick();
            timer.Dispose();
            return string.Join("|", shown);
        }

        [Fact]
        public void LatchedHighAlarmIsSetAndReadBack()
        {
            CIO io = Sim.IO("8017HW");
            alarm8KCtrl ctrl = new alarm8KCtrl(io);
            Field<ComboBox>(ctrl, "cboAIChIndex").SelectedIndex = 2;
            Field<CheckBox>(ctrl, "ckEnHiDOMap").Checked = true;
            Field<ComboBox>(ctrl, "cboHiAlarmType").SelectedIndex = 2;
            Field<TextBox>(ctrl, "txtHiLimit").Text = "5.0";
            Field<ComboBox>(ctrl, "cboHiDOSlot").SelectedIndex = 1;
            Field<ComboBox>(ctrl, "cboHiDOCh").SelectedIndex = 2;
            Assert.Equal("Set High Alarm OK!", ClickAndAnswer(Field<Button>(ctrl, "btnSetHiAlarm")));

            Alarm8K high = SimBus.FindByID("8017HW").Alarms8K[2, 1];
            Assert.Equal(new object[] { (short)2, 5.0f, (short)1, (short)2 }, new object[] { high.Mode, high.Limit, high.Slot, high.DOCh });

            alarm8KCtrl again = new alarm8KCtrl(io);
            Field<ComboBox>(again, "cboAIChIndex").SelectedIndex = 2;
            Assert.Equal("Latch", Field<ComboBox>(again, "cboHiAlarmType").Text);
            Assert.Equal("5", Field<TextBox>(again, "txtHiLimit").Text);
            Assert.Equal("1", Field<ComboBox>(again, "cboHiDOSlot").Text);
            Assert.Equal("2", Field<ComboBox>(again, "cboHiDOCh").Text);
            Assert.True(Field<CheckBox>(again, "ckEnHiDOMap").Checked);
            Assert.Equal("Disable", Field<ComboBox>(again, "cboLoAlarmType").Text);
            Assert.False(Field<CheckBox>(again, "ckEnLoDOMap").Checked);
        }

        [Fact]
        public void HighLampTurnsRedAboveTheLimitAndStaysLatched()
        {
            CIO io = Sim.IO("8017HW");
            SimModule m = SimBus.FindByID("8017HW");
            m.Alarms8K[2, 1].Mode = 2;
            m.Alarms8K[2, 1].Limit = 5.0f;
            alarm8KCtrl ctrl = new alarm8KCtrl(io);
            Field<ComboBox>(ctrl, "cboAIChIndex").SelectedIndex = 2;
            byte[] types = { 8, 8, 8, 8, 8, 8, 8, 8 };
            byte[] enabled = { 1, 1, 1, 1, 1, 1, 1, 1 };

            m.AI[2] = 6.5f;
            ctrl.UpdateAlarmStatus(m.AI, new short[8], types, enabled);
            Assert.Equal("6.5", Field<Label>(ctrl, "lbAIVal").Text);
            Assert.Equal(Color.Red, Field<Label>(ctrl, "lbHiStatus").BackColor);
            Assert.Equal(Color.White, Field<Label>(ctrl, "lbLoStatus").BackColor);

            m.AI[2] = 3.0f;
            ctrl.UpdateAlarmStatus(m.AI, new short[8], types, enabled);
            Assert.Equal(Color.Red, Field<Label>(ctrl, "lbHiStatus").BackColor);
            Assert.True(m.Alarms8K[2, 1].Latched);
        }
    }
}

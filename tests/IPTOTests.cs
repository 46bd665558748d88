using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LANNOTRA.Tests
{
    public class IPTOTests
    {
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static void Load(frmPTO frm)
        {
            typeof(frmPTO).GetMethod("frmPTO_Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { frm, EventArgs.Empty });
        }

        /// <summary>PerformClick does nothing on a form never shown; the button's own OnClick raises Click.</summary>
        private static void Click(frmPTO frm, string button)
        {
            typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<Button>(frm, button), new object[] { EventArgs.Empty });
        }

        [Fact]
        public void SetRowWritesTheChannelAndShowsItsReadBack()
        {
            CIO io = Sim.IO("FAN4");
            SimModule m = SimBus.FindByID("FAN4");
            m.FanID[1] = 9;
            m.FanSpeed[1] = 2;
            using (frmPTO frm = new frmPTO(io, false))
            {
                Load(frm);
                Assert.Equal("FAN4 Firmware[0100]", frm.Text);
                Assert.Equal(9, Field<ComboBox>(frm, "cboFAN1").SelectedIndex);
                Assert.Equal(2, Field<ComboBox>(frm, "cboRate1").SelectedIndex);
                Assert.Equal(5, Field<ListBox>(frm, "lstAbout").Items.Count);

                Field<ComboBox>(frm, "cboFAN2").SelectedIndex = 3;
                Field<ComboBox>(frm, "cboDir2").SelectedIndex = 1;
                Field<ComboBox>(frm, "cboRate2").SelectedIndex = 5;
                Field<ComboBox>(frm, "cboL2").SelectedIndex = 1;
                Click(frm, "btnFAN2");

                Assert.Equal(new[] { 3, 1, 5, 1 }, new[] { m.FanID[2], m.FanDir[2], m.FanSpeed[2], m.FanLight[2] });
                Assert.Equal("3", Field<ComboBox>(frm, "cboFAN2").Text);
                Assert.Equal("Backward", Field<ComboBox>(frm, "cboDir2").Text);
                Assert.Equal("5", Field<ComboBox>(frm, "cboRate2").Text);
                Assert.Equal("ON", Field<ComboBox>(frm, "cboL2").Text);
            }
        }

        [Fact]
        public void ClosingSavesTheCommandsSentAsCsv()
        {
            CIO io = Sim.IO("FAN4");
            string dir = Path.Combine(Path.GetTempPath(), "ipto_log_" + Guid.NewGuid().ToString("N"));
            string oldPath = Document.logPath;
            Utility.LogProtocol = true;
            Document.logPath = dir;
            try
            {
                using (frmPTO frm = new frmPTO(io, false))
                {
                    Load(frm);
                    Field<ComboBox>(frm, "cboFAN2").SelectedIndex = 3;
                    Field<ComboBox>(frm, "cboDir2").SelectedIndex = 1;
                    Field<ComboBox>(frm, "cboRate2").SelectedIndex = 5;
                    Field<ComboBox>(frm, "cboL2").SelectedIndex = 1;
                    Click(frm, "btnFAN2");
                    Click(frm, "btnExit");
                }
                string[] lines = File.ReadAllLines(Path.Combine(dir, "FAN4_0100.csv"));
                Assert.Equal("ID,Name,Command,Reply", lines[0]);
                Assert.Contains("FAN4,GetConfig,$0A2,!0A400600", lines);
                Assert.Contains("FAN4,ClearCnt,$0AP23151,!0A", lines);
                Assert.Contains("FAN4,ClearCnt,$0AP2,!0A3151", lines);
                Assert.Contains("FAN4", ModTable.ModbusRegisterSupportModuleList);
            }
            finally
            {
                Utility.LogProtocol = false;
                Document.logPath = oldPath;
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }
    }
}

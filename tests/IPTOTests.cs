/*
 * Tests the PTO form on the simulated FAN4 fan controller: the form's Load handler is called
 * directly, rows are set through their combo boxes and sent with each row's button, and the
 * module's fan arrays are checked along with the values the row shows afterwards. One test adds a
 * second FAN4 at address 0B to show that a form writes only to the module of its own CIO; another
 * turns on protocol logging into a temporary folder and reads the CSV written when the form
 * closes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static LANNOTRA.Tests.Sim;

namespace LANNOTRA.Tests
{
    public class IPTOTests
    {
        private static void Load(frmPTO frm)
        {
            // The form is not shown, so Load is raised by hand to run the handler that reads the
            // module.
            Call(frm, "frmPTO_Load", frm, EventArgs.Empty);
        }

        [Fact]
        public void SetRowWritesTheChannelAndShowsItsReadBack()
        {
            CIO io = Sim.IO("FAN4");
            SimModule m = SimBus.FindByID("FAN4");
            // These are set in the module first, so Load has to fill row 1 from them, at indices 9
            // and 2.
            m.FanID[1] = 9;
            m.FanSpeed[1] = 2;
            using (frmPTO frm = new frmPTO(io, false))
            {
                Load(frm);
                Assert.Equal("FAN4 Firmware[0100]", frm.Text);
                Assert.Equal(9, Get<ComboBox>(frm, "cboFAN1").SelectedIndex);
                Assert.Equal(2, Get<ComboBox>(frm, "cboRate1").SelectedIndex);
                Assert.Equal(5, Get<ListBox>(frm, "lstAbout").Items.Count);

                Get<ComboBox>(frm, "cboFAN2").SelectedIndex = 3;
                Get<ComboBox>(frm, "cboDir2").SelectedIndex = 1;
                Get<ComboBox>(frm, "cboRate2").SelectedIndex = 5;
                Get<ComboBox>(frm, "cboL2").SelectedIndex = 1;
                // The row's button sends all four settings of row 2; the combo texts checked
                // afterwards are the values read back.
                Click(Get<Button>(frm, "btnFAN2"));

                Assert.Equal(new[] { 3, 1, 5, 1 }, new[] { m.FanID[2], m.FanDir[2], m.FanSpeed[2], m.FanLight[2] });
                Assert.Equal("3", Get<ComboBox>(frm, "cboFAN2").Text);
                Assert.Equal("Backward", Get<ComboBox>(frm, "cboDir2").Text);
                Assert.Equal("5", Get<ComboBox>(frm, "cboRate2").Text);
                Assert.Equal("ON", Get<ComboBox>(frm, "cboL2").Text);
            }
        }

        [Fact]
        public void EachOpenFormSetsItsOwnModule()
        {
            CIO io = Sim.IO("FAN4");
            SimModule m = SimBus.FindByID("FAN4");
            // A second fan controller on the same port, at address 0B.
            SimModule other = new SimModule("1,0B,-1,FAN4,0100,0,4,0,0,IPTO,6,0,0,type=00".Split(','));
            SimBus.Modules.Add(other);
            CIO otherIO = new CIO();
            Document.LoadModuleINI("FAN4", ref otherIO);
            SimBus.Place(otherIO, other);
            using (frmPTO frm = new frmPTO(io, false))
            using (frmPTO otherFrm = new frmPTO(otherIO, false))
            {
                Load(frm);
                Load(otherFrm);
                Get<ComboBox>(frm, "cboFAN1").SelectedIndex = 7;
                Get<ComboBox>(frm, "cboRate1").SelectedIndex = 4;
                Click(Get<Button>(frm, "btnFAN1"));

                Assert.Equal(new[] { 7, 4 }, new[] { m.FanID[1], m.FanSpeed[1] });
                // The other module's row 1 stays at zero, so the first form's write reached only
                // its own address.
                Assert.Equal(new[] { 0, 0 }, new[] { other.FanID[1], other.FanSpeed[1] });
                Assert.Equal("7", Get<ComboBox>(frm, "cboFAN1").Text);
            }
        }

        [Fact]
        public void ClosingSavesTheCommandsSentAsCsv()
        {
            CIO io = Sim.IO("FAN4");
            string dir = Path.Combine(Path.GetTempPath(), "ipto_log_" + Guid.NewGuid().ToString("N"));
            string oldPath = Document.logPath;
            // LogProtocol and logPath are shared statics, so the finally block restores them and
            // deletes the folder.
            Utility.LogProtocol = true;
            Document.logPath = dir;
            try
            {
                using (frmPTO frm = new frmPTO(io, false))
                {
                    Load(frm);
                    Get<ComboBox>(frm, "cboFAN2").SelectedIndex = 3;
                    Get<ComboBox>(frm, "cboDir2").SelectedIndex = 1;
                    Get<ComboBox>(frm, "cboRate2").SelectedIndex = 5;
                    Get<ComboBox>(frm, "cboL2").SelectedIndex = 1;
                    Click(Get<Button>(frm, "btnFAN2"));
                    // Exit closes the form, which writes the log of the commands sent.
                    Click(Get<Button>(frm, "btnExit"));
                }
                // The file name is the module ID plus the firmware shown in the title, 0100, and
                // each line holds the ID, the command name, the command and the reply.
                string[] lines = File.ReadAllLines(Path.Combine(dir, "FAN4_0100.csv"));
                Assert.Equal("ID,Name,Command,Reply", lines[0]);
                Assert.Contains("FAN4,GetConfig,$0A2,!0A000600", lines);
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

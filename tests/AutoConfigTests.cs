/*
 * Exercises the backplane auto configuration dialog against the simulated modules: each test lets
 * the dialog's Load handler scan the slots, then loads an INI file into one slot through that
 * slot's button, with the file dialog answered by a temporary file. The dialog's private per-slot
 * arrays of labels and buttons are reached by reflection, and the status of each sent command is
 * read from the event list. The last test changes the shared platform, port and slot count statics
 * and restores them in its finally block.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LANNOTRA.Tests
{
    public class AutoConfigTests
    {
        private static T Get<T>(object o, string name)
        {
            // BindingFlags.Static is included so that a field the dialog keeps as static is found
            // too; GetValue ignores the object for such a field.
            return (T)typeof(frm_AutoConfig).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(o);
        }

        /// <summary>The dialog after its Load handler: each slot asked its name.</summary>
        private static frm_AutoConfig Open()
        {
            Sim.IO("87017");
            frm_AutoConfig form = new frm_AutoConfig();
            // The form is never shown, so WinForms does not raise Load; the handler is called
            // directly to run the slot scan.
            Sim.Call(form, "frm_AutoConfig_Load", form, System.EventArgs.Empty);
            return form;
        }

        /// <summary>
        /// Load Config. of a slot, its file dialog answered with an INI file of these lines; the
        /// command status texts that it lists.
        /// </summary>
        private static string[] LoadConfig(frm_AutoConfig form, byte slot, params string[] lines)
        {
            string file = Path.Combine(Path.GetTempPath(), "AutoConfigTests", "slot.ini");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, lines);
            using (Sim.AnswerFileDialog(file, "Open")) Sim.Click(Get<Button[]>(form, "lbConfigID")[slot]);
            // Each event line keeps the text after its first "= "; a line without one loses only
            // its first character, because IndexOf gives -1 and Substring then starts at 1.
            return Get<ListBox>(form, "lstEvent").Items.Cast<string>().Select(s => s.Substring(s.IndexOf("= ") + 2)).ToArray();
        }

        [Fact]
        public void LoadConfigOfASlotConfiguresItsModule()
        {
            using (frm_AutoConfig form = Open())
            {
                Assert.Equal("87017", Get<Label[]>(form, "lbScanIO")[0].Text);
                Assert.Equal("Empty", Get<Label[]>(form, "lbScanIO")[7].Text);

                // Both commands set type 09 and baud code 0A; only the last byte, the data format,
                // changes from 00 to 02, which is why Format ends at 0x02.
                string[] cmds = LoadConfig(form, 0, "[Comment]", "Type 09, hex format", "[Module]", "ID=87017", "[Command]", "%0000090A00", "%0000090A02");
                Assert.Equal(new[] { "OK", "OK" }, cmds);
                Assert.Equal("OK", Get<Label[]>(form, "lbSlotStatus")[0].Text);
                Assert.Equal("87017", Get<Button[]>(form, "lbConfigID")[0].Text);
            }
            SimModule m = SimBus.FindByID("87017");
            Assert.Equal(0x09, m.TypeCode);
            Assert.Equal(0x02, m.Format);
        }

        [Fact]
        public void ACommandTheModuleRefusesFailsTheSlot()
        {
            using (frm_AutoConfig form = Open())
            {
                // A module out of INIT mode keeps its baud rate: 9600 (06) is refused.
                string[] cmds = LoadConfig(form, 0, "[Module]", "ID=87017", "[Command]", "%0000090A00", "%0000090600", "%0000090A02");
                // Once one command fails, the rest are listed as Not executed and are not sent, so
                // Format stays 0x00 below.
                Assert.Equal(new[] { "OK", "Failed", "Not executed" }, cmds);
                Assert.Equal("Configuration failed", Get<Label[]>(form, "lbSlotStatus")[0].Text);
            }
            SimModule m = SimBus.FindByID("87017");
            Assert.Equal(0x09, m.TypeCode);
            Assert.Equal(10, m.BaudCode);
            Assert.Equal(0x00, m.Format);
        }

        [Fact]
        public void DOCommandsOfAFileAreSent()
        {
            using (frm_AutoConfig form = Open())
            {
                // #AA00DD sets the low byte and #AA1cDD a single channel: 8041 gets 0x55, then
                // channel F on, giving 0x8055; 87054 gets 0xA5, then channel 1 on, giving 0xA7.
                Assert.Equal(new[] { "OK", "OK" }, LoadConfig(form, 3, "[Module]", "ID=8041", "[Command]", "#000055", "#001F01"));
                Assert.Equal(new[] { "OK", "OK" }, LoadConfig(form, 4, "[Module]", "ID=87054", "[Command]", "#0000A5", "#001101"));
            }
            Assert.Equal(0x8055u, SimBus.FindByID("8041").DO);
            Assert.Equal(0xA7u, SimBus.FindByID("87054").DO);
        }

        [Fact]
        public void LoadConfigOfAnEmptySlotSaysSoAndConfiguresNothing()
        {
            using (frm_AutoConfig form = Open())
            {
                string[] cmds = null;
                // The texts of the message boxes shown while the lambda runs are returned; cmds is
                // filled inside the lambda.
                List<string> shown = Sim.AnswerMessageBoxes(() => cmds = LoadConfig(form, 7, "[Module]", "ID=87017", "[Command]", "%0000090A00"));
                Assert.Equal(new[] { "No Module At Slot 7" }, shown);
                Assert.Empty(cmds);
                Assert.Equal("-", Get<Label[]>(form, "lbSlotStatus")[7].Text);
            }
        }

        [Fact]
        public void OnPlatformsTwoToFourTheSlotsAreReadOnCOM1()
        {
            // Platforms 2 to 4: the backplane is COM1 and its slots are numbered from 1.
            Sim.IO("87017");
            Utility.OSPlatform = 2;
            SimBus.BackPlanePort = 1;
            SimBus.SlotCount = 5;
            try
            {
                // Modules on port 0 move to COM1 and up one slot, so that slot numbering starts at
                // 1 as on these platforms.
                foreach (SimModule m in SimBus.Modules.Where(s => s.Port == 0))
                {
                    m.Port = 1;
                    m.Slot++;
                }
                using (frm_AutoConfig form = new frm_AutoConfig())
                {
                    Sim.Call(form, "frm_AutoConfig_Load", form, System.EventArgs.Empty);
                    Label[] scan = Get<Label[]>(form, "lbScanIO");
                    Assert.Equal(new[] { "87017", "8017HW", "8014W", "8041", "87054" }, Enumerable.Range(1, 5).Select(slot => scan[slot].Text));
                    // The port that the scan opened is closed again.
                    Assert.Equal(IOAPI.ERR_PORT, IOAPI.uart_ChangeBaudrate(1, 115200));
                }
            }
            finally
            {
                Utility.OSPlatform = 1;
                SimBus.BackPlanePort = 0;
                SimBus.SlotCount = 8;
            }
        }
    }
}

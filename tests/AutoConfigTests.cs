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
            return (T)typeof(frm_AutoConfig).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(o);
        }

        /// <summary>The dialog after its Load handler: each slot asked its name.</summary>
        private static frm_AutoConfig Open()
        {
            Sim.IO("87017");
            frm_AutoConfig form = new frm_AutoConfig();
            Sim.Call(form, "frm_AutoConfig_Load", form, System.EventArgs.Empty);
            return form;
        }

        /// <summary>
        /// What Load Config. of a slot does once its (modal) file dialog gives an INI file of these
        /// lines; the command status texts that it lists.
        /// </summary>
        private static string[] LoadConfig(frm_AutoConfig form, byte slot, params string[] lines)
        {
            string dir = Path.Combine(Path.GetTempPath(), "AutoConfigTests") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            File.WriteAllLines(dir + "slot.ini", lines);
            short n = 0;
            short[] status = new short[128];
            OffLineIO.Config(Get<short>(form, "usePort"), Get<Label[]>(form, "lbScanIO")[slot].Text, dir, "slot.ini", slot, ref n, ref status);
            return status.Take(n).Select(s => Get<string[]>(null, "CmdStatusStr")[s]).ToArray();
        }

        [Fact]
        public void LoadConfigOfASlotConfiguresItsModule()
        {
            using (frm_AutoConfig form = Open())
            {
                Assert.Equal("87017", Get<Label[]>(form, "lbScanIO")[0].Text);
                Assert.Equal("Empty", Get<Label[]>(form, "lbScanIO")[7].Text);

                string[] cmds = LoadConfig(form, 0, "[Comment]", "Type 09, hex format", "[Module]", "ID=87017", "[Command]", "%0000090A00", "%0000090A02");
                Assert.Equal(new[] { "OK", "OK" }, cmds);
                Assert.Equal("[00h] OK", Get<Label[]>(form, "lbSlotStatus")[0].Text);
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
                Assert.Equal(new[] { "OK", "Failed", "Not executed" }, cmds);
                Assert.Equal("[03h] Configuration failed", Get<Label[]>(form, "lbSlotStatus")[0].Text);
            }
            SimModule m = SimBus.FindByID("87017");
            Assert.Equal(0x09, m.TypeCode);
            Assert.Equal(10, m.BaudCode);
            Assert.Equal(0x00, m.Format);
        }
    }
}

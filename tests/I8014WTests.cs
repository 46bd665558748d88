/*
 * Opens the 8014W dialog on the simulated module and checks that its four value labels show the
 * module's analog inputs with three decimals, both when the dialog opens and after a refresh.
 */
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using LANNOTRA.I8000W;
using Xunit;
using static LANNOTRA.Tests.Sim;

namespace LANNOTRA.Tests
{
    public class I8014WTests
    {
        [Fact]
        public void DialogShowsEachChannelValueOfTheModule()
        {
            CIO io = Sim.IO("8014W");
            SimModule m = SimBus.FindByID("8014W");
            using (frmI8014W frm = new frmI8014W(io))
            {
                Label[] values = Get<Label[]>(frm, "lbAI");
                Assert.Equal(4, values.Length);
                Assert.Equal(new[] { "0.125", "-0.250", "0.375", "-0.500" }, System.Array.ConvertAll(values, l => l.Text));

                // Only AI 1 changes; Refresh must rewrite it, and every label must match its
                // module value formatted as 0.000 in the invariant culture.
                m.AI[1] = 1.5f;
                Click(Get<Button>(frm, "btnRefresh"));
                for (int i = 0; i < m.AI.Length; i++)
                {
                    Assert.Equal(m.AI[i].ToString("0.000", CultureInfo.InvariantCulture), values[i].Text);
                }
                Assert.Equal("CH3", Get<Label[]>(frm, "lbCh")[3].Text);
            }
        }
    }
}

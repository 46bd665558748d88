/*
 * Exercises WDTCtrl against the simulated modules 7060 and WDT03. Set fills the timeout box and
 * the enable box, then clicks the set button. The tests check the written SimModule and also read
 * the values back through a freshly built control, which shows the stored settings. The watchdog
 * test polls UpdateWDT after real sleeps and watches the static EventCenter event for the timeout
 * warning.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static LANNOTRA.Tests.Sim;

namespace LANNOTRA.Tests
{
    public class WDTCtrlTests
    {
        private static void Set(WDTCtrl ctrl, string timeout, bool enable)
        {
            Get<TextBox>(ctrl, "txtWDTTime").Text = timeout;
            Get<CheckBox>(ctrl, "ckWDTEnable").Checked = enable;
            Get<Button>(ctrl, "btnSetWDT").PerformClick();
        }

        [Fact]
        public void SetWDTIsWhatANewControlShows()
        {
            CIO io = Sim.IO("7060");
            WDTCtrl ctrl = new WDTCtrl(io, false);
            Assert.Equal("25.5", Get<TextBox>(ctrl, "txtWDTTime").Text);
            Assert.False(Get<CheckBox>(ctrl, "ckWDTEnable").Checked);

            Set(ctrl, "2.5", true);
            SimModule m = SimBus.FindByID("7060");
            // The 7060 keeps tenths of a second, so 2.5 in the box is stored as 25.
            Assert.Equal(25, m.WDTTimeout);
            Assert.True(m.WDTEnable);

            WDTCtrl again = new WDTCtrl(io, false);
            Assert.Equal("2.5", Get<TextBox>(again, "txtWDTTime").Text);
            Assert.True(Get<CheckBox>(again, "ckWDTEnable").Checked);
        }

        [Fact]
        public void UnfedWatchdogTimesOutAndResetWithHostOKKeepsItFed()
        {
            CIO io = Sim.IO("7060");
            WDTCtrl ctrl = new WDTCtrl(io, false);
            SimModule m = SimBus.FindByID("7060");
            List<string> events = new List<string>();
            // Only grade and title are recorded, so the assertion below matches on those two.
            EventCenter.ConfigEventHandler onEvent = (grade, title, msg) => events.Add(grade + " " + title);
            EventCenter.doConfigEvent += onEvent;
            try
            {
                Set(ctrl, "0.3", true);
                // Sleeping 500 ms outruns the 0.3 s timeout, with nothing feeding the watchdog.
                Thread.Sleep(500);
                Assert.True(ctrl.UpdateWDT());
                Assert.True(io.wdtTimeout);
                Assert.True(m.WDTTimedOut);
                Assert.Contains("4 Warning,Host WDT Timeout!", events);

                Get<Button>(ctrl, "btnResetWDT").PerformClick();
                Assert.True(Get<CheckBox>(ctrl, "ckHostOK").Checked);
                Assert.False(m.WDTTimedOut);
                // Three 150 ms waits add up to 450 ms, longer than the timeout, yet with Host OK
                // checked the watchdog is kept fed and UpdateWDT keeps returning false.
                for (int i = 0; i < 3; i++)
                {
                    Thread.Sleep(150);
                    Assert.False(ctrl.UpdateWDT());
                }
                Assert.False(io.wdtTimeout);
                Assert.False(m.WDTTimedOut);
            }
            finally
            {
                // The event is static, so a handler left attached would keep collecting events
                // raised by other tests.
                EventCenter.doConfigEvent -= onEvent;
            }
        }

        [Fact]
        public void WDT03KeepsItsCountOf30ms()
        {
            CIO io = Sim.IO("WDT03");
            WDTCtrl ctrl = new WDTCtrl(io, false);
            Assert.Equal("100", Get<TextBox>(ctrl, "txtWDTTime").Text);

            // The WDT03 value is a raw count, so 1000 is stored as 1000 with no scaling.
            Set(ctrl, "1000", true);
            Assert.Equal(1000, SimBus.FindByID("WDT03").WDTTimeout);
            Assert.Equal("1000", Get<TextBox>(new WDTCtrl(io, false), "txtWDTTime").Text);
        }

        [Fact]
        public void WDT03RefusesACountThatIsNotAWholeNumber()
        {
            CIO io = Sim.IO("WDT03");
            WDTCtrl ctrl = new WDTCtrl(io, false);
            SimModule m = SimBus.FindByID("WDT03");

            // A 1.5 count produces exactly this one message box, and the module keeps its count of
            // 100 and stays disabled.
            Assert.Equal(new[] { "WDT Timeout must be a whole number from 0 to 65535." }, AnswerMessageBoxes(delegate { Set(ctrl, "1.5", true); }));
            Assert.Equal(100, m.WDTTimeout);
            Assert.False(m.WDTEnable);
        }
    }
}

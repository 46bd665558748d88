/*
 * Drives frmRemoteConfig against a 7017 on COM2. Open resets SimBus and runs the Load handler, and
 * each test then picks a module from a list or from a .ini file. Both paths open a form named
 * ModuleScreen, which SendOnModuleScreen answers from a timer by clicking Send, recording the
 * title and list lines and closing it. ByFile answers the file dialog and collects any message
 * boxes. The tests then check the 7017 on SimBus: the address, type, baud and checksum it was set
 * to, or its unchanged address after a refusal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static LANNOTRA.Tests.Sim;

namespace LANNOTRA.Tests
{
    public class RemoteConfigTests
    {
        /// <summary>
        /// IndexOf gives -1 for a missing item, which clears the selection instead of throwing.
        /// </summary>
        private static void Select(ComboBox cbo, string item)
        {
            cbo.SelectedIndex = cbo.Items.IndexOf(item);
        }

        /// <summary>The dialog after its Load handler, on COM2 (the 7017 in INIT mode).</summary>
        private static frmRemoteConfig Open()
        {
            // Resets SimBus, so each dialog sees the 7017 as first placed, at address 7.
            Sim.IO("7017");
            frmRemoteConfig form = new frmRemoteConfig();
            Call(form, "frmRemoteConfig_Load", form, EventArgs.Empty);
            Select(Get<ComboBox>(form, "cboComport"), "COM2");
            return form;
        }

        /// <summary>
        /// Does act and, on the module's screen that it opens (the 7017's plug-in), clicks Send and
        /// closes it; the screen's title and lines after Send.
        /// </summary>
        private static List<string> SendOnModuleScreen(Action act)
        {
            List<string> shown = new List<string>();
            // WinForms Timer ticks come from the message queue, so they arrive while the modal
            // screen opened by act runs its own loop.
            Timer user = new Timer();
            user.Interval = 200;
            user.Tick += delegate
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Name == "ModuleScreen");
                // Until the screen exists, each tick returns and the timer keeps polling every 200
                // ms.
                if (f == null) return;
                // Stopped before clicking, so a later tick cannot act on the same screen twice.
                user.Stop();
                // Send is clicked before the lines are read, so shown holds what the screen lists
                // after sending.
                f.Controls.OfType<Button>().First(b => b.Text == "Send").PerformClick();
                shown.Add(f.Text);
                shown.AddRange(f.Controls.OfType<ListBox>().First().Items.Cast<string>());
                // Closing the screen lets act return.
                f.Close();
            };
            user.Start();
            act();
            // If no screen ever appeared, shown stays empty.
            user.Dispose();
            return shown;
        }

        /// <summary>Configure I/O by File, its file dialog answered with a file of these lines (a '/' path); the messages shown.</summary>
        private static List<string> ByFile(frmRemoteConfig form, string name, params string[] lines)
        {
            // Written under a RemoteConfigTests folder in the temp directory, which is created if
            // absent.
            string file = Path.Combine(Path.GetTempPath(), "RemoteConfigTests", name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, lines);
            // The file-dialog timer runs inside AnswerMessageBoxes, so both the file choice and
            // any message box raised by loading are answered; an accepted file shows none.
            return AnswerMessageBoxes(delegate { using (AnswerFileDialog(file, "Open")) Click(Get<Button>(form, "btnByFile")); });
        }

        [Fact]
        public void FactoryDefaultIsSentFromTheModulesScreen()
        {
            List<string> screen;
            using (frmRemoteConfig form = Open())
            {
                // btnConfig fills cboRemoteID, with Select I/O as its first item.
                Click(Get<Button>(form, "btnConfig"));
                ComboBox ids = Get<ComboBox>(form, "cboRemoteID");
                Assert.Equal("Select I/O", ids.Items[0]);
                Assert.Contains("7017", ids.Items.Cast<object>());
                // Selecting 7017 opens the module screen before Select returns.
                screen = SendOnModuleScreen(delegate { Select(ids, "7017"); });
            }
            // The title names INIT address 00, and the one line shows the command and its reply,
            // after which the module answers at address 1.
            Assert.Equal(new List<string> { "7017 on COM2, INIT address 00", "%0001080600  ->  !01" }, screen);
            Assert.Equal(1, SimBus.FindByID("7017").Address);
        }

        [Fact]
        public void AFilesSettingsAreSentFromTheModulesScreen()
        {
            using (frmRemoteConfig form = Open())
            {
                // A file with Comment, Module and Command sections is accepted without a message.
                Assert.Empty(ByFile(form, "7017.ini", "[Comment]", "Address 03, 38400, checksum", "[Module]", "ID=7017", "[Command]", "%00030D0840"));
                // The Comment section's line is shown with a trailing CRLF.
                Assert.Equal("Address 03, 38400, checksum\r\n", Get<TextBox>(form, "txtComment").Text);
                // OK opens the module screen that sends the file's command.
                SendOnModuleScreen(delegate { Click(Get<Button>(form, "btnOK")); });
            }
            SimModule m = SimBus.FindByID("7017");
            // The four values set by the file's command.
            Assert.Equal(3, m.Address);
            Assert.Equal(0x0D, m.TypeCode);
            Assert.Equal(8, m.BaudCode);
            Assert.True(m.Checksum);
        }

        [Fact]
        public void AFileWithNoModuleIsRefusedAndTheNextFileWorks()
        {
            using (frmRemoteConfig form = Open())
            {
                // Without a [Module] section the file is refused by name and nothing is sent.
                Assert.Equal(new List<string> { "Invalid Configuration file for none.ini" }, ByFile(form, "none.ini", "[Command]", "%0001080600"));
                // The refusal leaves the dialog usable: the next file is accepted, and its command
                // sets address 2.
                Assert.Empty(ByFile(form, "7017.ini", "[Module]", "ID=7017", "[Command]", "%0002080600"));
                SendOnModuleScreen(delegate { Click(Get<Button>(form, "btnOK")); });
            }
            Assert.Equal(2, SimBus.FindByID("7017").Address);
        }

        [Fact]
        public void AFileOnAPortWithNoModuleInInitModeTellsToSetInit()
        {
            List<string> shown;
            using (frmRemoteConfig form = Open())
            {
                // COM0 holds no module in INIT mode.
                Select(Get<ComboBox>(form, "cboComport"), "COM0");
                shown = ByFile(form, "7017.ini", "[Module]", "ID=7017", "[Command]", "%0002080600");
            }
            // Exactly one message, starting with the INIT advice.
            Assert.StartsWith("Module INIT* switch is not at Init side", Assert.Single(shown));
        }

        [Fact]
        public void AnotherModuleNameIsShownAndNothingIsSent()
        {
            string msg;
            using (frmRemoteConfig form = Open())
            {
                Click(Get<Button>(form, "btnConfig"));
                // Only the first message text is kept.
                msg = AnswerMessageBoxes(delegate { Select(Get<ComboBox>(form, "cboRemoteID"), "7016"); }).FirstOrDefault();
            }
            Assert.StartsWith("Searched Module found 7017 is not the same as Configure ID 7016", msg);
            // The 7017 keeps the address 7 it had after Open, so nothing was written.
            Assert.Equal(7, SimBus.FindByID("7017").Address);
        }
    }
}

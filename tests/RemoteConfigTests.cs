using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static LANNOTRA.Tests.Sim;

namespace LANNOTRA.Tests
{
    /// <summary>The plug-in of the 7017 in these tests (its DLL is this assembly): keeps what the host hands it.</summary>
    public class RemotePluginProbe : IPlugin
    {
        public static CIO Received;
        public static bool Offline;

        public void Execute(CIO io, bool ifOffline)
        {
            Received = io;
            Offline = ifOffline;
        }
    }

    public class RemoteConfigTests
    {
        private static void Select(ComboBox cbo, string item)
        {
            cbo.SelectedIndex = cbo.Items.IndexOf(item);
        }

        /// <summary>The dialog after its Load handler, on COM2 (the 7017 in INIT mode), Factory Default clicked.</summary>
        private static frmRemoteConfig Open()
        {
            Sim.IO("7017");
            // The host loads system\ioLib\<DLL>.dll: this assembly stands in for the 7017's plug-in.
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "system", "ioLib"));
            SimBus.FindByID("7017").Dll = @"..\..\LANNOTRA.Tests";
            RemotePluginProbe.Received = null;
            frmRemoteConfig form = new frmRemoteConfig();
            Call(form, "frmRemoteConfig_Load", form, System.EventArgs.Empty);
            Select(Get<ComboBox>(form, "cboComport"), "COM2");
            Get<Button>(form, "btnConfig").PerformClick();
            return form;
        }

        [Fact]
        public void FactoryDefaultOpensTheModulesPluginWithItsCommands()
        {
            using (frmRemoteConfig form = Open())
            {
                ComboBox ids = Get<ComboBox>(form, "cboRemoteID");
                Assert.Equal("Select I/O", ids.Items[0]);
                Assert.Contains("7017", ids.Items.Cast<object>());
                Select(ids, "7017");
            }
            CIO io = RemotePluginProbe.Received;
            Assert.NotNull(io);
            Assert.True(RemotePluginProbe.Offline);
            Assert.Equal("7017", io.module.ID);
            Assert.Equal(2, io.usePort);
            Assert.True(io.isRemote);
            Assert.Equal(new List<string> { "%0001080600" }, OffLineIO.AutoConfigCmd[0]);
            // Found in INIT mode, nothing written yet.
            SimModule m = SimBus.FindByID("7017");
            Assert.True(m.InitMode);
            Assert.Equal(7, m.Address);
        }

        [Fact]
        public void AnotherModuleNameIsShownAndNothingIsOpened()
        {
            string msg;
            using (frmRemoteConfig form = Open())
            {
                msg = AnswerMessageBoxes(delegate { Select(Get<ComboBox>(form, "cboRemoteID"), "7016"); }).FirstOrDefault();
            }
            Assert.StartsWith("Searched Module found 7017 is not the same as Configure ID 7016", msg);
            Assert.Null(RemotePluginProbe.Received);
        }
    }
}

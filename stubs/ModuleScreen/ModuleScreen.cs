// Stand-in for the host utility's settings screen of a module in INIT mode, the plug-in that
// RemoteConfig (part 011) opens for the module it found, offline, with the module's commands in
// OffLineIO.AutoConfigCmd[0]. It shows the module, its port and those commands; Send sends each
// to the module at its INIT address 00 (9600 baud, no checksum) and shows the reply.
using System.Windows.Forms;

namespace LANNOTRA
{
    public class ModuleScreen : IPlugin
    {
        public void Execute(CIO io, bool ifOffline)
        {
            Form frm = new Form();
            frm.Name = "ModuleScreen";
            frm.Text = io.module.ID + " on COM" + io.usePort + ", INIT address 00";
            frm.ClientSize = new System.Drawing.Size(400, 200);
            ListBox lstCmd = new ListBox();
            lstCmd.Dock = DockStyle.Fill;
            lstCmd.Items.AddRange(OffLineIO.AutoConfigCmd[0].ToArray());
            Button btnSend = new Button();
            btnSend.Text = "Send";
            btnSend.Dock = DockStyle.Bottom;
            btnSend.Click += delegate
            {
                CIO init = Utility.InitIO(io);
                lstCmd.Items.Clear();
                IOAPI.uart_Open(io.usePort, 9600, 8, 0, 1);
                foreach (string cmd in OffLineIO.AutoConfigCmd[0])
                {
                    CmdDebug dbg = new CmdDebug("RemoteConfig");
                    string reply = string.Empty;
                    IOAPI.SendDCON(init, ref dbg, IOAPI.DCONCmd(init, cmd[0], cmd.Substring(3)), ref reply);
                    lstCmd.Items.Add(dbg.cmd + "  ->  " + dbg.rec);
                }
                IOAPI.uart_Close(io.usePort);
            };
            frm.Controls.Add(lstCmd);
            frm.Controls.Add(btnSend);
            frm.ShowDialog();
            frm.Dispose();
        }
    }
}

// Host stand-in: starts each part as the host utility does, over the simulated modules of
// modules.csv.
//   Host.exe <plug-in> [<module ID>] [offline]      Logger, AI_Thermometer, I8014W, IPTO, RemoteConfig, TSL
//   Host.exe AutoConfig                             the backplane auto configuration dialog
//   a last argument "debug" starts the host in debug mode (Utility.Debug: the parts' Event Log)
//   Host.exe WDTCtrl|DOAlarmCtrl|alarm8KCtrl <module ID>   that control, polled by a timer
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Utility.Debug = args.Length > 0 && args[args.Length - 1] == "debug";
            EventCenter.ExceptionEvent += (source, msg) => Console.Error.WriteLine(source + ": " + msg);
            EventCenter.doConfigEvent += (grade, title, msg) => Console.WriteLine("[" + grade + "] " + title + ": " + msg);
            // An exception in a part's handler is reported and the part goes on, as the host's exception dialog lets it.
            Application.ThreadException += (sender, e) => Console.Error.WriteLine(e.Exception.Source + ": " + e.Exception.Message);
            // The host's installation holds cmd_config\ beside the program (the parts' command lists).
            FileUtil.MKDir(FileUtil.GetAppPath() + "cmd_config");
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Host.exe <plug-in> [<module ID>] [offline] | AutoConfig | WDTCtrl|DOAlarmCtrl|alarm8KCtrl <module ID>");
                return 2;
            }
            if (args[0] == "AutoConfig")
            {
                Application.Run(new frm_AutoConfig());
                return 0;
            }
            bool offline = Array.IndexOf(args, "offline") > 0;
            CIO io = BuildIO(args.Length > 1 && args[1] != "offline" && args[1] != "debug" ? args[1] : null, args[0]);
            if (io == null)
            {
                Console.Error.WriteLine("No such module in modules.csv");
                return 1;
            }
            io.isOffline = offline;
            io.ifDebug = (short)(Utility.Debug ? 1 : 0);
            switch (args[0])
            {
                case "WDTCtrl":
                    {
                        WDTCtrl ctrl = new WDTCtrl(io, offline);
                        return Show(ctrl, io, delegate { ctrl.UpdateWDT(); });
                    }
                case "DOAlarmCtrl":
                    {
                        // Modules with one alarm for all channels (7016) drive one alarm pair; the
                        // control's other layouts take one alarm a DO channel.
                        short alarms = (short)(io.module.ID.IndexOf("7016") >= 0 ? 1 : io.module.doCh);
                        short[] modes = new short[io.module.doCh];
                        // The alarm mode of each channel, as the host reads the module's configuration.
                        string reply = string.Empty;
                        CmdDebug dbg = new CmdDebug("ReadAlarmMode");
                        if (IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '@', "AM"), ref reply) == 0)
                            for (int i = 3; i < reply.Length && i - 3 < modes.Length; i++) modes[i - 3] = (short)(reply[i] - '0');
                        DOAlarmCtrl ctrl = new DOAlarmCtrl(io, offline, alarms);
                        return Show(ctrl, io, delegate { ctrl.UpdateAlarmDO(modes); });
                    }
                case "alarm8KCtrl":
                    {
                        alarm8KCtrl ctrl = new alarm8KCtrl(io);
                        return Show(ctrl, io, delegate { PollAI(ctrl, io); });
                    }
            }
            Utility.LoadIO(FileUtil.GetAppPath() + "system\\ioLib\\" + args[0] + ".dll", io, offline);
            return 0;
        }

        /// <summary>The CIO of a module of modules.csv: that ID, else the first module of the plug-in, else the first.</summary>
        public static CIO BuildIO(string id, string plugin)
        {
            SimModule m = id != null ? SimBus.FindByID(id) : null;
            if (id == null)
            {
                foreach (SimModule s in SimBus.Modules)
                {
                    if (m == null && s.Dll == plugin) m = s;
                }
                if (m == null && SimBus.Modules.Count > 0) m = SimBus.Modules[0];
            }
            if (m == null) return null;
            CIO io = new CIO();
            Document.LoadModuleINI(m.ID, ref io);
            SimBus.Place(io, m);
            return io;
        }

        /// <summary>Reads the module's AI values and hands them to the 8K alarm control, as the host polls.</summary>
        private static void PollAI(alarm8KCtrl ctrl, CIO io)
        {
            int n = io.module.aiCh;
            float[] values = new float[n];
            short[] hex = new short[n];
            byte[] types = new byte[n];
            byte[] enabled = new byte[n];
            // The type code of the module ($AA2) for every channel; the control sends it with a limit.
            string config = string.Empty;
            CmdDebug cfg = new CmdDebug("ReadConfig");
            byte type = IOAPI.SendDCON(io, ref cfg, IOAPI.DCONCmd(io, '$', "2"), ref config) == 0 ? Convert.ToByte(config.Substring(3, 2), 16) : (byte)0;
            for (short ch = 0; ch < n; ch++)
            {
                CmdDebug dbg = new CmdDebug("ReadAI");
                short code = 0;
                AIProtocol.ReadAI(io, ref dbg, ch, 0, 0, ref values[ch], ref code);
                hex[ch] = code;
                types[ch] = type;
                enabled[ch] = 1;
            }
            ctrl.UpdateAlarmStatus(values, hex, types, enabled);
        }

        private static int Show(Control ctrl, CIO io, EventHandler poll)
        {
            Form frm = new Form();
            frm.Text = io.module.ID + " " + ctrl.GetType().Name;
            frm.ClientSize = ctrl.Size;
            frm.Controls.Add(ctrl);
            Timer timer = new Timer();
            timer.Interval = 1000;
            timer.Tick += poll;
            timer.Start();
            Application.Run(frm);
            return 0;
        }
    }
}

// Stand-in for the host's utility library (Utility.dll), part of Utility and OffLineIO: the module in INIT mode, the module lists and configuration files of a remote module (part 011).
//
// A configuration file of a module is an INI file (also applied to a slot, Utility.AutoConfig.cs):
//   [Comment]   lines shown to the user
//   [Module]    ID=<module name>
//   [Command]   one DCON command a line, as it is sent (address included)
// Lines starting with ';' are remarks. The host's module lists and factory-default
// commands are the files of iolist\ beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace AdvIO.Utility
{
    public static partial class Utility
    {
        /// <summary>
        /// Asks the module in INIT mode on io's port for its name: address 00, 9600 baud, no
        /// checksum. retry: 0 found, -1 no answer, -2 INIT* not at the Init side ($AAI, Devices.Init.cs).
        /// </summary>
        public static bool SearchINITIO(CIO io, ref string name, ref int retry)
        {
            CIO init = InitIO(io);
            CmdDebug dbg = new CmdDebug("GetModuleName");
            string reply = string.Empty;
            if (IOAPI.uart_Open(io.usePort, 9600, 8, 0, 1) != 0 || IOAPI.SendDCON(init, ref dbg, IOAPI.DCONCmd(init, '$', "M"), ref reply) != 0)
            {
                IOAPI.uart_Close(io.usePort);
                retry = -1;
                return false;
            }
            name = reply.Substring(3);
            dbg = new CmdDebug("GetINITStatus");
            short ret = IOAPI.SendDCON(init, ref dbg, IOAPI.DCONCmd(init, '$', "I"), ref reply);
            IOAPI.uart_Close(io.usePort);
            if (ret != 0 || reply.Substring(3) != "1")
            {
                retry = -2;
                return false;
            }
            retry = 0;
            return true;
        }

        /// <summary>io's module as it answers in INIT mode: address 00, 9600 baud, no checksum, DCON.</summary>
        public static CIO InitIO(CIO io)
        {
            CIO init = new CIO();
            init.usePort = io.usePort;
            init.netAddress = 0;
            init.useBaudrate = 6;
            init.useChecksum = 0;
            init.useProtocol = 0;
            init.useTimeout = io.useTimeout;
            init.slotLocate = io.slotLocate;
            return init;
        }
    }

    /// <summary>The module lists of the host, one name a line.</summary>
    public static class IOList
    {
        public static List<string> Load7KList()
        {
            return Load("7K.txt");
        }

        public static List<string> Load87KList()
        {
            return Load("87K.txt");
        }

        public static List<string> LoadtMList()
        {
            return Load("tM.txt");
        }

        public static List<string> LoadOthers()
        {
            return Load("Others.txt");
        }

        private static List<string> Load(string file)
        {
            List<string> names = new List<string>();
            foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iolist", file)))
            {
                if (line.Trim().Length > 0 && !line.StartsWith("#")) names.Add(line.Trim());
            }
            return names;
        }
    }

    public static partial class OffLineIO
    {
        /// <summary>The factory-default commands of io's module into AutoConfigCmd[0] and their settings into io; none when the module has none.</summary>
        public static void GetOffLineIO(CIO io)
        {
            Dictionary<string, List<string>> ini = ReadINI(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iolist", "FactoryDefault.ini"));
            List<string> cmds;
            if (ini.TryGetValue(io.module.ID, out cmds)) LoadCommands(io, cmds);
        }

        /// <summary>io with the module, commands and settings of a configuration file; null when the file has no module.</summary>
        public static CIO GetOfflineIOFromFile(CIO io, string dir, string file, ref string name)
        {
            Dictionary<string, List<string>> ini = ReadINI(Path.Combine(dir, file));
            string id = Value(ini, "Module", "ID");
            if (id == null) return null;
            name = id;
            io.module.ID = id;
            io.isRemote = true;
            io.isOffline = true;
            List<string> cmds;
            LoadCommands(io, ini.TryGetValue("Command", out cmds) ? cmds : new List<string>());
            return io;
        }

        /// <summary>The [Comment] lines of a configuration file, also kept in INIComment.</summary>
        public static List<string> LoadRemoteComment(string dir, string file)
        {
            Dictionary<string, List<string>> ini = ReadINI(Path.Combine(dir, file));
            List<string> lines;
            if (ini == null || !ini.TryGetValue("Comment", out lines)) lines = new List<string>();
            INIComment.AddRange(lines);
            return lines;
        }

        /// <summary>The commands into AutoConfigCmd[0]; the address, baud code and format of their %AANNTTCCFF into io.</summary>
        private static void LoadCommands(CIO io, List<string> cmds)
        {
            AutoConfigCmd[0] = new List<string>(cmds);
            foreach (string cmd in cmds)
            {
                if (cmd.StartsWith("%") && cmd.Length == 11)
                {
                    io.netAddress = Convert.ToInt16(cmd.Substring(3, 2), 16);
                    io.useBaudrate = Convert.ToInt32(cmd.Substring(7, 2), 16);
                    io.FF = Convert.ToInt16(cmd.Substring(9, 2), 16);
                    io.useChecksum = (short)((io.FF & 0x40) != 0 ? 1 : 0);
                }
            }
        }

        /// <summary>The sections of an INI file, each with its lines (no empty lines, no remarks); null when there is no file.</summary>
        internal static Dictionary<string, List<string>> ReadINI(string path)
        {
            if (!File.Exists(path)) return null;
            Dictionary<string, List<string>> ini = new Dictionary<string, List<string>>();
            List<string> lines = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";")) continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    lines = new List<string>();
                    ini[line.Substring(1, line.Length - 2)] = lines;
                }
                else if (lines != null) lines.Add(line);
            }
            return ini;
        }

        /// <summary>The value of key=value in a section, or null.</summary>
        private static string Value(Dictionary<string, List<string>> ini, string section, string key)
        {
            List<string> lines;
            if (ini == null || !ini.TryGetValue(section, out lines)) return null;
            foreach (string line in lines)
            {
                if (line.StartsWith(key + "=")) return line.Substring(key.Length + 1).Trim();
            }
            return null;
        }
    }
}

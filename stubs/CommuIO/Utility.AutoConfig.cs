// Stand-in for the host's utility library (Utility.dll), part of Document and OffLineIO: the auto configuration of the backplane slots (part 002).
// The INI file applied to a slot is a configuration file of a module (format in Utility.Remote.cs).
using System;
using System.Collections.Generic;
using System.IO;

namespace AdvIO.Utility
{
    public static partial class Document
    {
        /// <summary>The folder where Load Config. of a slot opens.</summary>
        public static void SetAutoConfigPath(string path)
        {
            autoConfigPath = path;
        }

        /// <summary>The comment lines of a configuration file in the auto configuration folder.</summary>
        public static List<string> LoadConfigComments(string file)
        {
            return OffLineIO.LoadRemoteComment(autoConfigPath, file);
        }

        /// <summary>The commands of a configuration file in the auto configuration folder into OffLineIO.AutoConfigCmd[0]; false when there is no file.</summary>
        public static bool LoadAutoConfigCmd(string file)
        {
            Dictionary<string, List<string>> ini = OffLineIO.ReadINI(Path.Combine(autoConfigPath, file));
            if (ini == null) return false;
            List<string> cmds;
            OffLineIO.AutoConfigCmd[0] = ini.TryGetValue("Command", out cmds) ? cmds : new List<string>();
            return true;
        }

        /// <summary>Writes OffLineIO.AutoConfigCmd[0] as the commands of a configuration file in the auto configuration folder.</summary>
        public static bool SaveSlotAutoConfigCmd(string file)
        {
            List<string> lines = new List<string> { "[Command]" };
            lines.AddRange(OffLineIO.AutoConfigCmd[0]);
            File.WriteAllLines(Path.Combine(autoConfigPath, file), lines);
            return true;
        }
    }

    public static partial class OffLineIO
    {
        /// <summary>
        /// Sends the commands of a configuration file to the module in a slot when its name ($00M)
        /// is the file's module ID. status: one code a command (0 OK, 1 failed, 2 no response,
        /// 3 not executed, 4 not supported, 5 checksum error), size their count. Returns the slot
        /// status (0 OK, 3 configuration failed, 4 wrong format, 6 no module, 7 other module) and
        /// raises the AutoConfig event with it.
        /// </summary>
        public static short Config(short port, string scanID, string dir, string file, byte slot, ref short size, ref short[] status)
        {
            Dictionary<string, List<string>> ini = ReadINI(Path.Combine(dir, file));
            AutoConfigStruct result = new AutoConfigStruct();
            result.ScanedID = scanID;
            result.ConfigID = Value(ini, "Module", "ID");
            size = 0;
            if (result.ConfigID == null || !ini.ContainsKey("Command"))
            {
                result.ConfigID = string.Empty;
                result.SlotStatus = 4;
                EventCenter.AutoConfig(slot, result);
                return result.SlotStatus;
            }
            result.ConfigCmd = ini["Command"];
            size = (short)result.ConfigCmd.Count;
            for (int i = 0; i < size; i++) status[i] = 3;

            CIO io = new CIO();
            io.usePort = port;
            io.slotLocate = slot;
            io.netAddress = 0;
            io.useBaudrate = 10;
            io.useChecksum = 0;
            CmdDebug dbg = new CmdDebug("GetModuleName");
            string reply = string.Empty;
            IOAPI.uart_Open(port, 115200, 8, 0, 1);
            Platform.ChangeToSlot(slot);
            if (IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '$', "M"), ref reply) != 0) result.SlotStatus = 6;
            else
            {
                result.ScanedID = reply.Substring(3);
                if (result.ScanedID != result.ConfigID) result.SlotStatus = 7;
                for (int i = 0; i < size && result.SlotStatus == 0; i++)
                {
                    status[i] = Send(io, result.ConfigCmd[i]);
                    if (status[i] != 0) result.SlotStatus = 3;
                }
            }
            IOAPI.uart_Close(port);
            EventCenter.AutoConfig(slot, result);
            return result.SlotStatus;
        }

        /// <summary>One command of a configuration file: its status code.</summary>
        private static short Send(CIO io, string cmd)
        {
            if (cmd.Length < 3 || "$#%@~".IndexOf(cmd[0]) < 0) return 4;
            CmdDebug dbg = new CmdDebug("AutoConfig");
            string reply = string.Empty;
            short ret = IOAPI.SendDCON(io, ref dbg, cmd, ref reply);
            if (ret == IOAPI.ERR_NO_ERROR) return 0;
            if (ret == IOAPI.ERR_TIMEOUT) return 2;
            if (reply.StartsWith("?")) return 1;
            return 5;
        }
    }
}

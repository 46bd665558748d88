// Stand-in for the host library's port layer (CommuIO.dll): opens the ports of the host and sends
// DCON and Modbus commands to the simulated modules behind them (Devices.cs).
using System;
using System.Collections.Generic;
using System.Text;
using AdvIO.Utility;

namespace CommuIO
{
    public static class IOAPI
    {
        public const short ERR_NO_ERROR = 0;
        public const short ERR_PORT = 1;
        public const short ERR_INVALID_REPLY = 2;
        public const short ERR_MODBUS_EXCEPTION = 13;
        public const short ERR_TIMEOUT = 15;

        /// <summary>The ports searched so far, each with the modules found on it.</summary>
        public static List<ClientInterface> InterfaceContainer = new List<ClientInterface>();

        /// <summary>The open ports and their baud rate.</summary>
        private static Dictionary<short, int> openPorts = new Dictionary<short, int>();

        /// <summary>The ports of the host: the backplane (0) and each port that has modules.</summary>
        private static List<short> Ports()
        {
            List<short> ports = new List<short> { SimBus.BackPlanePort };
            foreach (SimModule m in SimBus.Modules)
            {
                if (!ports.Contains(m.Port)) ports.Add(m.Port);
            }
            ports.Sort();
            return ports;
        }

        public static short uart_Open(short port, int baudrate, byte dataBit, byte parity, byte stopBit)
        {
            if (!Ports().Contains(port)) return ERR_PORT;
            openPorts[port] = baudrate;
            return ERR_NO_ERROR;
        }

        public static short uart_Close(short port)
        {
            openPorts.Remove(port);
            return ERR_NO_ERROR;
        }

        public static short uart_ChangeBaudrate(short port, int baudrate)
        {
            if (!openPorts.ContainsKey(port)) return ERR_PORT;
            openPorts[port] = baudrate;
            return ERR_NO_ERROR;
        }

        public static short uart_ChangeFormat(short port, byte dataBit, byte parity, byte stopBit)
        {
            return openPorts.ContainsKey(port) ? ERR_NO_ERROR : ERR_PORT;
        }

        /// <summary>The DCON checksum: the low byte of the sum of the characters, 2 hex digits.</summary>
        public static string CheckSum(string text)
        {
            int sum = 0;
            foreach (char c in text) sum += c;
            return (sum & 0xFF).ToString("X2");
        }

        /// <summary>The module that hears io's port, address or slot in io's format, or null.</summary>
        private static SimModule Reach(CIO io, short address)
        {
            SimModule m = SimBus.Find(io.usePort, address, io.slotLocate >= 0 ? io.slotLocate : Platform.CurrentSlot);
            if (m == null && io.usePort != SimBus.BackPlanePort)
            {
                // A module in INIT mode also answers at address 00, at 9600 baud without checksum.
                foreach (SimModule s in SimBus.Modules)
                {
                    if (s.Port == io.usePort && s.InitMode && address == 0 && io.useBaudrate == 6 && io.useChecksum == 0) return s;
                }
                return null;
            }
            if (m != null && io.usePort != SimBus.BackPlanePort && m.BaudCode != io.useBaudrate) return null;
            return m;
        }

        /// <summary>
        /// Sends cmd (lead char, address, body) to io's module, with the checksum when
        /// io.useChecksum is set. reply: the reply without checksum and CR. 0 on a valid reply.
        /// dbg.cmd: cmd as given, without the checksum.
        /// </summary>
        public static short doDCONCmd(CIO io, CmdDebug dbg, ref short rxSize, string cmd, ref string reply, ref short sendCnt)
        {
            if (dbg != null)
            {
                dbg.cmd = cmd;
                dbg.rec = string.Empty;
            }
            reply = string.Empty;
            rxSize = 0;
            sendCnt = 0;
            if (cmd == "~**")
            {
                // Host OK has no address: every module on the port in io's format hears it, none replies.
                foreach (SimModule s in SimBus.Modules)
                {
                    if (s.Port == io.usePort && s.BaudCode == io.useBaudrate && s.Checksum == (io.useChecksum != 0)) s.AnswerWDT(cmd, "**");
                }
                sendCnt = 1;
                return ERR_NO_ERROR;
            }
            short address = 0;
            if (cmd.Length >= 3) short.TryParse(cmd.Substring(1, 2), System.Globalization.NumberStyles.HexNumber, null, out address);
            string answer = null;
            for (int i = 0; i <= io.retry && answer == null; i++)
            {
                sendCnt++;
                SimModule m = Reach(io, address);
                // A module that keeps a checksum ignores a command without one, and the other way.
                if (m != null && m.Checksum == (io.useChecksum != 0)) answer = m.Answer(cmd);
                else if (m != null && m.InitMode && address == 0) answer = m.Answer(cmd);
                if (answer != null && m.Checksum && !(m.InitMode && address == 0)) answer += CheckSum(answer);
            }
            if (answer == null)
            {
                if (dbg != null) dbg.rec = "Timeout";
                return ERR_TIMEOUT;
            }
            if (io.useChecksum != 0 && answer.Length >= 2)
            {
                string body = answer.Substring(0, answer.Length - 2);
                if (CheckSum(body) != answer.Substring(answer.Length - 2)) return ERR_INVALID_REPLY;
                answer = body;
            }
            reply = answer;
            rxSize = (short)answer.Length;
            if (dbg != null) dbg.rec = answer;
            return (answer.StartsWith("!") || answer.StartsWith(">")) ? ERR_NO_ERROR : ERR_INVALID_REPLY;
        }

        /// <summary>The Modbus CRC-16 of the first n bytes.</summary>
        public static ushort CRC16(byte[] data, int n)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < n; i++)
            {
                crc ^= data[i];
                for (int k = 0; k < 8; k++) crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }

        /// <summary>
        /// Sends the Modbus request tx (address, function, data; no CRC) with its CRC to io's
        /// module. rx: the reply as received, CRC included. 13 for a Modbus exception.
        /// </summary>
        public static short doModbusCmd(CIO io, CmdDebug dbg, short txLen, byte[] tx, ref short rxLen, byte[] rx, ref short sendCnt)
        {
            byte[] frame = new byte[txLen + 2];
            Array.Copy(tx, frame, txLen);
            ushort crc = CRC16(frame, txLen);
            frame[txLen] = (byte)crc;
            frame[txLen + 1] = (byte)(crc >> 8);
            if (dbg != null) dbg.cmd = BitConverter.ToString(frame).Replace('-', ' ');
            rxLen = 0;
            sendCnt = 0;
            byte[] answer = null;
            for (int i = 0; i <= io.retry && answer == null; i++)
            {
                sendCnt++;
                SimModule m = txLen >= 6 ? Reach(io, tx[0]) : null;
                if (m != null && CRC16(frame, txLen + 2) == 0) answer = m.AnswerModbus(tx);
            }
            if (answer == null)
            {
                if (dbg != null) dbg.rec = "Timeout";
                return ERR_TIMEOUT;
            }
            ushort rc = CRC16(answer, answer.Length);
            Array.Copy(answer, rx, answer.Length);
            rx[answer.Length] = (byte)rc;
            rx[answer.Length + 1] = (byte)(rc >> 8);
            rxLen = (short)(answer.Length + 2);
            if (dbg != null) dbg.rec = BitConverter.ToString(rx, 0, rxLen).Replace('-', ' ');
            return (answer[1] & 0x80) != 0 ? ERR_MODBUS_EXCEPTION : ERR_NO_ERROR;
        }

        /// <summary>The host's ports as "COMn"; COM0 is the backplane.</summary>
        public static List<string> GetPortList()
        {
            List<string> names = new List<string>();
            foreach (short p in Ports()) names.Add("COM" + p);
            return names;
        }

        public static Version GetVersion()
        {
            return typeof(IOAPI).Assembly.GetName().Version;
        }

        /// <summary>
        /// Sends one DCON command for a protocol call: the name of dbg stays, its cmd and rec are
        /// filled and traced to the host (grade 0). 0 on a valid reply.
        /// </summary>
        public static short SendDCON(CIO io, ref CmdDebug dbg, string cmd, ref string reply)
        {
            short size = 0;
            short count = 0;
            if (dbg == null) dbg = new CmdDebug(string.Empty);
            dbg.originalCmd = cmd;
            short ret = doDCONCmd(io, dbg, ref size, cmd, ref reply, ref count);
            if (Utility.LogProtocol) io.serviceCmd.Add(dbg.cmdName + "," + dbg.cmd + "," + dbg.rec);
            EventCenter.ConfigEvent(0, dbg);
            return ret;
        }

        /// <summary>The command of io's address: lead char, 2 hex digits, body.</summary>
        public static string DCONCmd(CIO io, char lead, string body)
        {
            return string.Format("{0}{1:X2}{2}", lead, io.netAddress, body);
        }
    }

    /// <summary>The controller's backplane: its slots and the one that the port talks to.</summary>
    public static class Platform
    {
        public static short CurrentSlot = 0;

        public static int GetSlotCount()
        {
            return SimBus.SlotCount;
        }

        public static short ChangeToSlot(byte slot)
        {
            if (slot >= SimBus.SlotCount) return 1;
            CurrentSlot = slot;
            return 0;
        }

        public static Version GetVersion()
        {
            return typeof(Platform).Assembly.GetName().Version;
        }
    }
}

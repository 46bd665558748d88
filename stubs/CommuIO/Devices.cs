// Device stand-in: the simulated modules behind the host's ports and the backplane's slots. They
// are listed in modules.csv beside the program; each keeps plain state and answers the commands
// that IOAPI sends. An address with no module gives no reply (null: a timeout).
//
// DCON commands answered here (AA address in hex; the parts' feature files answer the rest):
//   $AAM          !AA<name>               module name
//   $AAF          !AA<firmware>           firmware, 4 hex digits
//   $AA2          !AATTCCFF               type code, baud code, format (bit 6 checksum)
//   %AANNTTCCFF   !NN                     set address, type code, baud code and format
//   #AAN          >+dd.ddd                AI of channel N (>HHHH in hex format)
//   #AA           >+dd.ddd+dd.ddd...      AI of all channels
//   $AA6          !DDII00                 DO and DI, 2 hex digits each
//   #AA1cDD       >                       DO bit c on (DD 01) or off (00)
//   #AA00DD       >                       DO byte
// Modbus RTU (functions 1-6, 15, 16): coils are DO, inputs DI, input registers the AI values
// in thousandths, holding registers plain words.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace CommuIO
{
    /// <summary>The simulated bus: every module of modules.csv, where it sits and its state.</summary>
    public static class SimBus
    {
        /// <summary>The port of the controller's backplane (COM1 on platforms 2 to 4); its modules sit in slots.</summary>
        public static short BackPlanePort = 0;
        public static int SlotCount = 8;
        public static List<SimModule> Modules = Load();

        /// <summary>Reads modules.csv anew: every module back to the state the file gives.</summary>
        public static void Reset()
        {
            Modules = Load();
        }

        private static List<SimModule> Load()
        {
            List<SimModule> list = new List<SimModule>();
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "modules.csv");
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                list.Add(new SimModule(line.Split(',')));
            }
            return list;
        }

        /// <summary>The module at a serial port and address, or in a backplane slot.</summary>
        public static SimModule Find(short port, short address, short slot)
        {
            foreach (SimModule m in Modules)
            {
                if (port == BackPlanePort)
                {
                    if (m.Port == BackPlanePort && m.Slot == slot) return m;
                }
                else if (m.Port == port && m.Address == address) return m;
            }
            return null;
        }

        /// <summary>The first module of that ID.</summary>
        public static SimModule FindByID(string id)
        {
            foreach (SimModule m in Modules)
            {
                if (string.Compare(m.ID, id, true) == 0) return m;
            }
            return null;
        }

        /// <summary>Points io at where the module sits: port, address or slot, format.</summary>
        public static void Place(CIO io, SimModule m)
        {
            io.usePort = m.Port;
            io.netAddress = m.Address;
            io.slotLocate = m.Slot;
            io.useBaudrate = m.BaudCode;
            io.useChecksum = (short)(m.Checksum ? 1 : 0);
            io.useProtocol = m.Protocol;
        }
    }

    /// <summary>One simulated module.</summary>
    public partial class SimModule
    {
        public short Port;
        public short Address;
        public short Slot;
        public string ID;
        public int Firmware;
        public short AICh, AOCh, DICh, DOCh;
        public string Dll;
        public int BaudCode;
        public bool Checksum;
        public short Protocol;
        public byte TypeCode;
        public byte Format;
        /// <summary>In INIT mode the module answers at address 00 whatever its address.</summary>
        public bool InitMode;
        public float[] AI;
        public uint DO;
        public uint DI;
        public ushort[] Holding = new ushort[256];
        /// <summary>The last column of modules.csv: key=value pairs that a feature reads.</summary>
        public Dictionary<string, string> Settings = new Dictionary<string, string>();

        // port,address,slot,id,firmware,aiCh,aoCh,diCh,doCh,dll,baudCode,checksum,protocol,settings
        public SimModule(string[] f)
        {
            Port = short.Parse(f[0]);
            Address = Convert.ToInt16(f[1], 16);
            Slot = short.Parse(f[2]);
            ID = f[3];
            Firmware = Convert.ToInt32(f[4], 16);
            AICh = short.Parse(f[5]);
            AOCh = short.Parse(f[6]);
            DICh = short.Parse(f[7]);
            DOCh = short.Parse(f[8]);
            Dll = f[9];
            BaudCode = int.Parse(f[10]);
            Checksum = f[11] == "1";
            Protocol = short.Parse(f[12]);
            if (f.Length > 13)
            {
                foreach (string pair in f[13].Split(';'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0) Settings[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
                }
            }
            TypeCode = (byte)Convert.ToInt32(Setting("type", "08"), 16);
            Format = (byte)((Checksum ? 0x40 : 0) | Convert.ToInt32(Setting("format", "00"), 16));
            InitMode = Setting("init", "0") == "1";
            DI = Convert.ToUInt32(Setting("di", "0"), 16);
            AI = new float[AICh];
            string[] values = Setting("ai", "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < AICh && i < values.Length; i++) AI[i] = float.Parse(values[i], CultureInfo.InvariantCulture);
        }

        public string Setting(string key, string otherwise)
        {
            string value;
            return Settings.TryGetValue(key, out value) ? value : otherwise;
        }

        /// <summary>The address this module answers at: 00 in INIT mode and in a slot.</summary>
        public bool AnswersAt(short address)
        {
            return address == Address || (InitMode && address == 0) || Port == SimBus.BackPlanePort;
        }

        /// <summary>
        /// Answers one DCON command (lead char, address, body; no checksum, no CR). null: no reply.
        /// </summary>
        public string Answer(string cmd)
        {
            if (cmd.Length < 3) return null;
            short address;
            if (!short.TryParse(cmd.Substring(1, 2), NumberStyles.HexNumber, null, out address)) return null;
            if (!AnswersAt(address)) return null;
            string aa = cmd.Substring(1, 2);
            string reply = AnswerCore(cmd, aa);
            if (reply == null) reply = AnswerWDT(cmd, aa);
            if (reply == null) reply = AnswerAlarm(cmd, aa);
            if (reply == null) reply = AnswerSensor(cmd, aa);
            if (reply == null) reply = Answer8KAlarm(cmd, aa);
            if (reply == null) reply = AnswerFan(cmd, aa);
            if (reply == null) reply = AnswerStackLight(cmd, aa);
            if (reply == null) reply = AnswerInit(cmd, aa);
            return reply ?? "?" + aa;
        }

        /// <summary>One AI value as the module sends it: engineering units, or 4 hex digits when format bits 0-1 are 2.</summary>
        public string AIText(float value)
        {
            if ((Format & 0x03) == 0x02) return ((ushort)(short)Math.Round(value)).ToString("X4");
            return (value < 0 ? "-" : "+") + Math.Abs(value).ToString("00.000", CultureInfo.InvariantCulture);
        }

        private string AnswerCore(string cmd, string aa)
        {
            char lead = cmd[0];
            string body = cmd.Substring(3);
            if (lead == '$' && body == "M") return "!" + aa + ID;
            if (lead == '$' && body == "F") return "!" + aa + Firmware.ToString("X4");
            if (lead == '$' && body == "2") return string.Format("!{0}{1:X2}{2:X2}{3:X2}", aa, TypeCode, BaudCode, Format);
            if (lead == '%' && body.Length == 8)
            {
                // The baud code and checksum bit change only in INIT mode, as real modules do.
                byte newAddress = Convert.ToByte(body.Substring(0, 2), 16);
                byte type = Convert.ToByte(body.Substring(2, 2), 16);
                int baud = Convert.ToInt32(body.Substring(4, 2), 16);
                byte format = Convert.ToByte(body.Substring(6, 2), 16);
                if (baud < 3 || baud > 10) return "?" + aa;
                if (!InitMode && (baud != BaudCode || (format & 0x40) != (Format & 0x40))) return "?" + aa;
                Address = newAddress;
                TypeCode = type;
                BaudCode = baud;
                Format = format;
                Checksum = (format & 0x40) != 0;
                return "!" + newAddress.ToString("X2");
            }
            if (lead == '#' && body.Length == 0 && AICh > 0)
            {
                StringBuilder sb = new StringBuilder(">");
                foreach (float v in AI) sb.Append(AIText(v));
                return sb.ToString();
            }
            if (lead == '#' && body.Length == 1 && AICh > 0)
            {
                int ch = Convert.ToInt32(body, 16);
                if (ch >= AICh) return "?" + aa;
                return ">" + AIText(AI[ch]);
            }
            if (lead == '$' && body == "6") return string.Format("!{0:X2}{1:X2}00", DO & 0xFF, DI & 0xFF);
            if (lead == '#' && body.Length == 4 && body[0] == '1' && DOCh > 0)
            {
                int ch = Convert.ToInt32(body.Substring(1, 1), 16);
                if (ch >= DOCh) return "?" + aa;
                if (body.Substring(2) == "01") DO |= (uint)(1 << ch);
                else if (body.Substring(2) == "00") DO &= ~(uint)(1 << ch);
                else return "?" + aa;
                return ">";
            }
            if (lead == '#' && body.Length == 4 && body.StartsWith("00") && DOCh > 0)
            {
                DO = Convert.ToUInt32(body.Substring(2), 16) & (uint)((1L << DOCh) - 1);
                return ">";
            }
            return null;
        }

        /// <summary>Answers one Modbus RTU request (address and CRC checked by IOAPI). null: no reply.</summary>
        public byte[] AnswerModbus(byte[] rq)
        {
            byte fn = rq[1];
            int start = rq[2] * 256 + rq[3];
            int count = rq[4] * 256 + rq[5];
            List<byte> rs = new List<byte> { rq[0], fn };
            switch (fn)
            {
                case 1:
                case 2:
                    {
                        uint bits = fn == 1 ? DO : DI;
                        int n = (count + 7) / 8;
                        rs.Add((byte)n);
                        for (int i = 0; i < n; i++)
                        {
                            byte b = 0;
                            for (int k = 0; k < 8; k++)
                            {
                                int bit = start + i * 8 + k;
                                if (i * 8 + k < count && bit < 32 && ((bits >> bit) & 1) != 0) b |= (byte)(1 << k);
                            }
                            rs.Add(b);
                        }
                        return rs.ToArray();
                    }
                case 3:
                case 4:
                    rs.Add((byte)(count * 2));
                    for (int i = 0; i < count; i++)
                    {
                        int r = start + i;
                        ushort w = fn == 4 ? (r < AICh ? (ushort)(short)Math.Round(AI[r] * 1000) : (ushort)0) : Holding[r & 0xFF];
                        rs.Add((byte)(w >> 8));
                        rs.Add((byte)w);
                    }
                    return rs.ToArray();
                case 5:
                    if (count == 0xFF00) DO |= (uint)(1 << start);
                    else if (count == 0) DO &= ~(uint)(1 << start);
                    else return Exception(rq, 3);
                    return Echo(rq);
                case 6:
                    Holding[start & 0xFF] = (ushort)count;
                    return Echo(rq);
                case 15:
                    for (int i = 0; i < count; i++)
                    {
                        bool on = ((rq[7 + i / 8] >> (i % 8)) & 1) != 0;
                        if (on) DO |= (uint)(1 << (start + i));
                        else DO &= ~(uint)(1 << (start + i));
                    }
                    return Echo(rq);
                case 16:
                    for (int i = 0; i < count; i++) Holding[(start + i) & 0xFF] = (ushort)(rq[7 + 2 * i] * 256 + rq[8 + 2 * i]);
                    return Echo(rq);
            }
            return Exception(rq, 1);
        }

        private static byte[] Echo(byte[] rq)
        {
            return new byte[] { rq[0], rq[1], rq[2], rq[3], rq[4], rq[5] };
        }

        private static byte[] Exception(byte[] rq, byte code)
        {
            return new byte[] { rq[0], (byte)(rq[1] | 0x80), code };
        }
    }
}

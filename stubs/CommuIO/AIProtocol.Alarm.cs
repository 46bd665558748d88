// Stand-in for the host library's analog input protocol (CommuIO.dll): the digital outputs and
// alarms of AI modules (part 004). The commands are those of Devices.Alarm.cs: DCON, and Modbus
// RTU (coils, inputs, holding registers 0x40-0x41) for a module that speaks it.
using System;

namespace CommuIO
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Sets the DO: one channel ch to value (0/1: Modbus coil, else #AA1cDD), or with ch -1 the
        /// whole word value (@AADODD). 0 = OK.
        /// </summary>
        public static short SetAI_DOOutput(CIO io, ref CmdDebug dbg, short ch, short value)
        {
            string reply = string.Empty;
            if (io.useProtocol == _Protocol._RTU)
                return SendModbus(io, ref dbg, 5, ch, value != 0 ? 0xFF00 : 0, null, new byte[256]);
            if (ch < 0)
                return IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '@', "DO" + (value & 0xFF).ToString("X2")), ref reply);
            return IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '#', string.Format("1{0:X}{1:X2}", ch, value)), ref reply);
        }

        /// <summary>
        /// Reads the alarm mode (0 off, 1 momentary, 2 latched), DO and DI (@AADI; Modbus: coils
        /// and inputs, alarm mode 0). 0 = OK.
        /// </summary>
        public static short GetSimpleAI_AlarmStatus_DIO(CIO io, ref CmdDebug dbg, ref short alarmMode, ref short doValue, ref short di)
        {
            string reply = string.Empty;
            short ret;
            if (io.useProtocol == _Protocol._RTU)
            {
                byte[] rx = new byte[256];
                ret = SendModbus(io, ref dbg, 1, 0, io.module.doCh, null, rx);
                if (ret != 0) return ret;
                doValue = Bits(rx);
                ret = SendModbus(io, ref dbg, 2, 0, io.module.diCh, null, rx);
                if (ret != 0) return ret;
                di = Bits(rx);
                alarmMode = 0;
                return 0;
            }
            ret = IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '@', "DI"), ref reply);
            if (ret != 0) return ret;
            if (reply.Length < 8) return IOAPI.ERR_INVALID_REPLY;
            try
            {
                alarmMode = short.Parse(reply.Substring(3, 1));
                doValue = Convert.ToInt16(reply.Substring(4, 2), 16);
                di = Convert.ToInt16(reply.Substring(6, 2), 16);
            }
            catch (FormatException)
            {
                return IOAPI.ERR_INVALID_REPLY;
            }
            return 0;
        }

        /// <summary>Clears the latched high (hiLo 1, @AACH) or low (0, @AACL) alarm of channel ch, or of all with -1. 0 = OK.</summary>
        public static short ClearAI_AlarmLatch(CIO io, ref CmdDebug dbg, short hiLo, int ch)
        {
            string reply = string.Empty;
            string body = (hiLo == 1 ? "CH" : "CL") + (ch < 0 ? "" : ch.ToString("X"));
            return IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '@', body), ref reply);
        }

        /// <summary>
        /// Reads which alarms are on (@AAAL): 1 in highLeds[i] / lowLeds[i] for channel i, of all
        /// channels that the arrays hold (ch -1) or of channel ch only. expansion: 0, the module
        /// itself; channel: the channels read. 0 = OK.
        /// </summary>
        public static short GetAIAlarmON_HiLo(CIO io, ref CmdDebug dbg, int ch, ref short expansion, ref short channel, byte[] highLeds, byte[] lowLeds)
        {
            string reply = string.Empty;
            short ret = IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '@', "AL"), ref reply);
            if (ret != 0) return ret;
            if (reply.Length < 7) return IOAPI.ERR_INVALID_REPLY;
            uint high, low;
            try
            {
                high = Convert.ToUInt32(reply.Substring(3, 2), 16);
                low = Convert.ToUInt32(reply.Substring(5, 2), 16);
            }
            catch (FormatException)
            {
                return IOAPI.ERR_INVALID_REPLY;
            }
            expansion = 0;
            channel = 0;
            for (int i = 0; i < highLeds.Length && i < 8; i++)
            {
                if (ch >= 0 && i != ch) continue;
                highLeds[i] = (byte)((high >> i) & 1);
                lowLeds[i] = (byte)((low >> i) & 1);
                channel++;
            }
            return 0;
        }

        /// <summary>Sets the DO power-on and safe values (~AA5PPSS; Modbus: registers 0x40-0x41). 0 = OK.</summary>
        public static short SetPower_Safe_AI(CIO io, ref CmdDebug dbg, ushort powerOn, ushort safe)
        {
            string reply = string.Empty;
            if (io.useProtocol == _Protocol._RTU)
            {
                byte[] data = { (byte)(powerOn >> 8), (byte)powerOn, (byte)(safe >> 8), (byte)safe };
                return SendModbus(io, ref dbg, 16, 0x40, 2, data, new byte[256]);
            }
            return IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '~', string.Format("5{0:X2}{1:X2}", powerOn & 0xFF, safe & 0xFF)), ref reply);
        }

        /// <summary>Reads the DO power-on (~AA4P) and safe (~AA4S) values (Modbus: registers 0x40-0x41). 0 = OK.</summary>
        public static short GetPower_Safe_AI(CIO io, ref CmdDebug dbg, ref ushort powerOn, ref ushort safe)
        {
            string reply = string.Empty;
            short ret;
            if (io.useProtocol == _Protocol._RTU)
            {
                byte[] rx = new byte[256];
                ret = SendModbus(io, ref dbg, 3, 0x40, 2, null, rx);
                if (ret != 0) return ret;
                powerOn = (ushort)(rx[3] * 256 + rx[4]);
                safe = (ushort)(rx[5] * 256 + rx[6]);
                return 0;
            }
            try
            {
                ret = IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '~', "4P"), ref reply);
                if (ret != 0) return ret;
                if (reply.Length < 5) return IOAPI.ERR_INVALID_REPLY;
                powerOn = Convert.ToUInt16(reply.Substring(3, 2), 16);
                ret = IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '~', "4S"), ref reply);
                if (ret != 0) return ret;
                if (reply.Length < 5) return IOAPI.ERR_INVALID_REPLY;
                safe = Convert.ToUInt16(reply.Substring(3, 2), 16);
            }
            catch (FormatException)
            {
                return IOAPI.ERR_INVALID_REPLY;
            }
            return 0;
        }

        /// <summary>
        /// Sends one Modbus RTU request to io's address: function, start, count or value, and for a
        /// write of several registers their bytes; rx gets the reply, traced to the host (grade 0). 0 = OK.
        /// </summary>
        private static short SendModbus(CIO io, ref CmdDebug dbg, byte fn, int start, int count, byte[] data, byte[] rx)
        {
            int n = data == null ? 6 : 7 + data.Length;
            byte[] tx = new byte[n];
            tx[0] = (byte)io.netAddress;
            tx[1] = fn;
            tx[2] = (byte)(start >> 8);
            tx[3] = (byte)start;
            tx[4] = (byte)(count >> 8);
            tx[5] = (byte)count;
            if (data != null)
            {
                tx[6] = (byte)data.Length;
                Array.Copy(data, 0, tx, 7, data.Length);
            }
            short rxLen = 0;
            short sendCnt = 0;
            if (dbg == null) dbg = new CmdDebug(string.Empty);
            short ret = IOAPI.doModbusCmd(io, dbg, (short)n, tx, ref rxLen, rx, ref sendCnt);
            EventCenter.ConfigEvent(0, dbg);
            return ret;
        }

        /// <summary>The bits of a Modbus reply of coils or inputs, the first 16.</summary>
        private static short Bits(byte[] rx)
        {
            int value = 0;
            for (int i = 0; i < rx[2] && i < 2; i++) value |= rx[3 + i] << (8 * i);
            return (short)value;
        }
    }
}

// Stand-in for the host library's I-8K protocol (CommuIO.dll): the alarms of an I-8K AI module in
// a backplane slot (part 006). The commands (~AAAcs...) are listed in Devices.8KAlarm.cs.
// hiLo 1 is the high alarm, 0 the low one; a slot or DO channel of -1 means no DO.
using System;
using System.Globalization;

namespace CommuIO
{
    public static class i8KProtocol
    {
        /// <summary>The body of an alarm command: A, channel, side (H or L), what.</summary>
        private static string AlarmBody(short ch, short hiLo, string what)
        {
            return string.Format("A{0:X}{1}{2}", ch, hiLo == 1 ? 'H' : 'L', what);
        }

        /// <summary>Reads the mode of one alarm (~AAAcsM): 0 Disable, 1 Momentary, 2 Latch. 0 = OK.</summary>
        public static short Get_8K_AlarmMode(CIO io, ref CmdDebug dbg, short ch, short hiLo, ref short mode)
        {
            string reply = string.Empty;
            short ret = IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '~', AlarmBody(ch, hiLo, "M")), ref reply);
            if (ret != 0) return ret;
            if (reply.Length != 4 || !short.TryParse(reply.Substring(3), out mode)) return IOAPI.ERR_INVALID_REPLY;
            return 0;
        }

        /// <summary>Sets the mode of one alarm (~AAAcsMm). 0 = OK.</summary>
        public static short Set_8K_AlarmMode(CIO io, ref CmdDebug dbg, short ch, short hiLo, short mode)
        {
            string reply = string.Empty;
            return IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '~', AlarmBody(ch, hiLo, "M" + mode)), ref reply);
        }

        /// <summary>Reads the limit of one alarm (~AAAcsV), in engineering units. 0 = OK.</summary>
        public static short Get_8K_AlarmLimit(CIO io, ref CmdDebug dbg, short ch, short hiLo, ref float limit)
        {
            string reply = string.Empty;
            short ret = IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '~', AlarmBody(ch, hiLo, "V")), ref reply);
            if (ret != 0) return ret;
            if (!float.TryParse(reply.Substring(3), NumberStyles.Float, CultureInfo.InvariantCulture, out limit)) return IOAPI.ERR_INVALID_REPLY;
            return 0;
        }

        /// <summary>
        /// Sets the limit of one alarm (~AAAcsV+dd.ddd). The limit goes in engineering units
        /// whatever the channel's type code. 0 = OK.
        /// </summary>
        public static short Set_8K_AlarmLimit(CIO io, ref CmdDebug dbg, short ch, short typeCode, short hiLo, float limit)
        {
            string reply = string.Empty;
            string value = (limit < 0 ? "-" : "+") + Math.Abs(limit).ToString("00.000", CultureInfo.InvariantCulture);
            return IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '~', AlarmBody(ch, hiLo, "V" + value)), ref reply);
        }

        /// <summary>Reads the DO that one alarm drives (~AAAcsC): slot and channel, -1 for none. 0 = OK.</summary>
        public static short Get_8K_AlarmConnection(CIO io, ref CmdDebug dbg, short ch, short hiLo, ref short slot, ref short doCh)
        {
            string reply = string.Empty;
            short ret = IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '~', AlarmBody(ch, hiLo, "C")), ref reply);
            if (ret != 0) return ret;
            if (reply.Length != 7) return IOAPI.ERR_INVALID_REPLY;
            byte s = Convert.ToByte(reply.Substring(3, 2), 16);
            byte c = Convert.ToByte(reply.Substring(5, 2), 16);
            slot = (short)(s == 0xFF ? -1 : s);
            doCh = (short)(c == 0xFF ? -1 : c);
            return 0;
        }

        /// <summary>Sets the DO that one alarm drives (~AAAcsCSSCC), -1 for none. 0 = OK.</summary>
        public static short Set_8K_AlarmConnection(CIO io, ref CmdDebug dbg, short ch, short hiLo, short slot, short doCh)
        {
            string reply = string.Empty;
            string data = string.Format("C{0:X2}{1:X2}", slot & 0xFF, doCh & 0xFF);
            return IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '~', AlarmBody(ch, hiLo, data)), ref reply);
        }

        /// <summary>Reads whether the high and low alarm of a channel are on (~AAAcS): 1 on, 0 off. 0 = OK.</summary>
        public static short Get_8K_AlarmStatus(CIO io, ref CmdDebug dbg, short ch, ref short hiStatus, ref short loStatus)
        {
            string reply = string.Empty;
            short ret = IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '~', string.Format("A{0:X}S", ch)), ref reply);
            if (ret != 0) return ret;
            if (reply.Length != 5) return IOAPI.ERR_INVALID_REPLY;
            hiStatus = (short)(reply[3] - '0');
            loStatus = (short)(reply[4] - '0');
            return 0;
        }
    }
}

// Stand-in for the host library's digital I/O protocol (CommuIO.dll): watchdog, host OK and the
// digital outputs of a module.
using System;

namespace DIO
{
    public static partial class DIOProtocol
    {
        /// <summary>The bytes that hold n bits.</summary>
        public static short toByte(short bits)
        {
            return (short)((bits + 7) / 8);
        }

        /// <summary>Clears the module's watchdog timeout state (~AA1). 0 = OK.</summary>
        public static short ResetWDT(CIO io, ref CmdDebug dbg)
        {
            string reply = string.Empty;
            return IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '~', "1"), ref reply);
        }

        /// <summary>
        /// Writes the watchdog (~AA3EVV): enable 0/1 and the timeout in tenths of a second, 2 hex
        /// digits (more when it needs them); WDT03 takes its count of 30 ms in 4 hex digits. 0 = OK.
        /// </summary>
        public static short SetWDTTimer(CIO io, ref CmdDebug dbg, short timeout, short enable)
        {
            string reply = string.Empty;
            string value = ((ushort)timeout).ToString(io.module.ID == "WDT03" ? "X4" : "X2");
            return IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '~', "3" + enable + value), ref reply);
        }

        /// <summary>Reads the watchdog (~AA2, reply !AAEVV): timeout as the module keeps it, and enable. 0 = OK.</summary>
        public static short GetWDTTimer(CIO io, ref CmdDebug dbg, ref short timeout, ref short enable)
        {
            string reply = string.Empty;
            short ret = IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '~', "2"), ref reply);
            if (ret != 0) return ret;
            if (reply.Length < 5) return IOAPI.ERR_INVALID_REPLY;
            enable = (short)(reply[3] - '0');
            timeout = (short)Convert.ToUInt16(reply.Substring(4), 16);
            return 0;
        }

        /// <summary>Host OK (~**) to every module on io's port: it feeds their watchdogs. No module replies. 0 = sent.</summary>
        public static short HostOK(CIO io, ref CmdDebug dbg)
        {
            string reply = string.Empty;
            return IOAPI.SendDCON(io, ref dbg, "~**", ref reply);
        }

        /// <summary>Reads the watchdog status (~AA0, reply !AASS): timeout is bit 2 of SS. 0 = OK.</summary>
        public static short GetWDTStatus(CIO io, ref CmdDebug dbg, ref bool timeout)
        {
            string reply = string.Empty;
            short ret = IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '~', "0"), ref reply);
            if (ret != 0) return ret;
            if (reply.Length < 5) return IOAPI.ERR_INVALID_REPLY;
            timeout = (Convert.ToByte(reply.Substring(3, 2), 16) & 0x04) != 0;
            return 0;
        }
    }
}

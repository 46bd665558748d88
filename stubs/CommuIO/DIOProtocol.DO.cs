// Stand-in for the host library's digital I/O protocol (CommuIO.dll), part of DIOProtocol: the
// digital outputs of a module ($AA6, #AA1cDD).
using System;

namespace DIO
{
    public static partial class DIOProtocol
    {
        /// <summary>Reads the DO of the module ($AA6): value, and one byte a channel in bits. 0 = OK.</summary>
        public static short ReadDO(CIO io, ref CmdDebug dbg, ref uint value, byte[] bits)
        {
            string reply = string.Empty;
            short ret = IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '$', "6"), ref reply);
            if (ret != 0) return ret;
            if (reply.Length < 5) return IOAPI.ERR_INVALID_REPLY;
            value = Convert.ToUInt32(reply.Substring(1, 2), 16);
            for (int i = 0; i < bits.Length; i++) bits[i] = (byte)((value >> i) & 1);
            return 0;
        }

        /// <summary>Switches one DO channel on (1) or off (0) (#AA1cDD). 0 = OK.</summary>
        public static short WriteDOBit(CIO io, ref CmdDebug dbg, short ch, short value)
        {
            string reply = string.Empty;
            return IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '#', string.Format("1{0:X}{1:X2}", ch, value)), ref reply);
        }
    }
}

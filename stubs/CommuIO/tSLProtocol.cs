// Stand-in for the host library's stack-light protocol (CommuIO.dll): the combinatorial table of
// the stack light (part 012), by the commands listed in Devices.StackLight.cs ($AAKNN, $AAKNNCCCC).
using System;

namespace CommuIO
{
    public static class tSLProtocol
    {
        /// <summary>Reads entry index (0..80) of the combinatorial table ($AAKNN). 0 = OK.</summary>
        public static short GetStackLight_CombinatorialCode(CIO io, ref CmdDebug dbg, short index, ref ushort code)
        {
            string reply = string.Empty;
            short ret = IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '$', "K" + index.ToString("X2")), ref reply);
            if (ret != 0) return ret;
            if (reply.Length != 7) return IOAPI.ERR_INVALID_REPLY;
            try
            {
                code = Convert.ToUInt16(reply.Substring(3, 4), 16);
            }
            catch (FormatException)
            {
                return IOAPI.ERR_INVALID_REPLY;
            }
            return 0;
        }

        /// <summary>Writes entry index (0..80) of the combinatorial table ($AAKNNCCCC); 0xFFFF disables it. 0 = OK.</summary>
        public static short SetStackLight_CombinatorialCode(CIO io, ref CmdDebug dbg, short index, ushort code)
        {
            string reply = string.Empty;
            return IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '$', "K" + index.ToString("X2") + code.ToString("X4")), ref reply);
        }
    }
}

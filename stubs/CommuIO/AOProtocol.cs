// Stand-in for the host library's analog output protocol (CommuIO.dll): the channels of the fan
// controller (part 010). Its commands ($AAPcFDSL, $AAPc) are listed in Devices.Fan.cs.
using System;

namespace CommuIO
{
    public static class AOProtocol
    {
        /// <summary>Sets one channel's fan ID, direction, speed and light ($AAPcFDSL). 0 = OK.</summary>
        public static short SetPowerTrainOutput(CIO io, ref CmdDebug dbg, short ch, short fanId, short dir, short speed, short light)
        {
            string reply = string.Empty;
            return IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '$', string.Format("P{0:X}{1:X}{2:X}{3:X}{4:X}", ch, fanId, dir, speed, light)), ref reply);
        }

        /// <summary>Reads one channel's fan ID, direction, speed and light ($AAPc, !AAFDSL). 0 = OK.</summary>
        public static short GetPowerTrainOutput(CIO io, ref CmdDebug dbg, short ch, ref short fanId, ref short dir, ref short speed, ref short light)
        {
            string reply = string.Empty;
            short ret = IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '$', "P" + ch.ToString("X")), ref reply);
            if (ret != 0) return ret;
            if (reply.Length < 7) return IOAPI.ERR_INVALID_REPLY;
            try
            {
                fanId = Convert.ToInt16(reply.Substring(3, 1), 16);
                dir = Convert.ToInt16(reply.Substring(4, 1), 16);
                speed = Convert.ToInt16(reply.Substring(5, 1), 16);
                light = Convert.ToInt16(reply.Substring(6, 1), 16);
            }
            catch (FormatException)
            {
                return IOAPI.ERR_INVALID_REPLY;
            }
            return 0;
        }
    }
}

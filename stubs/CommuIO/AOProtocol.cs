// Stand-in for the host library's analog output protocol (CommuIO.dll): the channels of the fan
// controller (part 010).
using System;

namespace CommuIO
{
    public static class AOProtocol
    {
        public static short SetPowerTrainOutput(CIO io, ref CmdDebug dbg, short ch, short fanId, short dir, short speed, short light)
        {
            throw new NotImplementedException("010 IPTO: AOProtocol.SetPowerTrainOutput");
        }

        public static short GetPowerTrainOutput(CIO io, ref CmdDebug dbg, short ch, ref short fanId, ref short dir, ref short speed, ref short light)
        {
            throw new NotImplementedException("010 IPTO: AOProtocol.GetPowerTrainOutput");
        }
    }
}

// Stand-in for the host library's analog input protocol (CommuIO.dll): AI values, the alarms and
// digital outputs of AI modules, and the sensors of the 1-wire thermometer.
using System;

namespace CommuIO
{
    public static partial class AIProtocol
    {
        public static short ReadAI(CIO io, ref CmdDebug dbg, short ch, short format, short mode, ref float value, ref short code)
        {
            throw new NotImplementedException("009 012: AIProtocol.ReadAI");
        }
    }
}

// Stand-in for the host library's stack-light protocol (CommuIO.dll): the combinatorial table of
// the stack light (part 012).
using System;

namespace CommuIO
{
    public static class tSLProtocol
    {
        public static short GetStackLight_CombinatorialCode(CIO io, ref CmdDebug dbg, short index, ref ushort code)
        {
            throw new NotImplementedException("012 TSL: tSLProtocol.GetStackLight_CombinatorialCode");
        }

        public static short SetStackLight_CombinatorialCode(CIO io, ref CmdDebug dbg, short index, ushort code)
        {
            throw new NotImplementedException("012 TSL: tSLProtocol.SetStackLight_CombinatorialCode");
        }
    }
}

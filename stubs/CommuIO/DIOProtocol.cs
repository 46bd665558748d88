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

        public static short ResetWDT(CIO io, ref CmdDebug dbg)
        {
            throw new NotImplementedException("013 WDTCtrl: DIOProtocol.ResetWDT");
        }

        public static short SetWDTTimer(CIO io, ref CmdDebug dbg, short timeout, short enable)
        {
            throw new NotImplementedException("013 WDTCtrl: DIOProtocol.SetWDTTimer");
        }

        public static short GetWDTTimer(CIO io, ref CmdDebug dbg, ref short timeout, ref short enable)
        {
            throw new NotImplementedException("013 WDTCtrl: DIOProtocol.GetWDTTimer");
        }

        public static short HostOK(CIO io, ref CmdDebug dbg)
        {
            throw new NotImplementedException("013 WDTCtrl: DIOProtocol.HostOK");
        }

        public static short GetWDTStatus(CIO io, ref CmdDebug dbg, ref bool timeout)
        {
            throw new NotImplementedException("013 WDTCtrl: DIOProtocol.GetWDTStatus");
        }
    }
}

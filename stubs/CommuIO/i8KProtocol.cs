// Stand-in for the host library's I-8K protocol (CommuIO.dll): the alarms of an I-8K AI module in
// a backplane slot (part 006).
using System;

namespace CommuIO
{
    public static class i8KProtocol
    {
        public static short Get_8K_AlarmMode(CIO io, ref CmdDebug dbg, short ch, short hiLo, ref short mode)
        {
            throw new NotImplementedException("006 alarm8KCtrl: i8KProtocol.Get_8K_AlarmMode");
        }

        public static short Set_8K_AlarmMode(CIO io, ref CmdDebug dbg, short ch, short hiLo, short mode)
        {
            throw new NotImplementedException("006 alarm8KCtrl: i8KProtocol.Set_8K_AlarmMode");
        }

        public static short Get_8K_AlarmLimit(CIO io, ref CmdDebug dbg, short ch, short hiLo, ref float limit)
        {
            throw new NotImplementedException("006 alarm8KCtrl: i8KProtocol.Get_8K_AlarmLimit");
        }

        public static short Set_8K_AlarmLimit(CIO io, ref CmdDebug dbg, short ch, short typeCode, short hiLo, float limit)
        {
            throw new NotImplementedException("006 alarm8KCtrl: i8KProtocol.Set_8K_AlarmLimit");
        }

        public static short Get_8K_AlarmConnection(CIO io, ref CmdDebug dbg, short ch, short hiLo, ref short slot, ref short doCh)
        {
            throw new NotImplementedException("006 alarm8KCtrl: i8KProtocol.Get_8K_AlarmConnection");
        }

        public static short Set_8K_AlarmConnection(CIO io, ref CmdDebug dbg, short ch, short hiLo, short slot, short doCh)
        {
            throw new NotImplementedException("006 alarm8KCtrl: i8KProtocol.Set_8K_AlarmConnection");
        }

        public static short Get_8K_AlarmStatus(CIO io, ref CmdDebug dbg, short ch, ref short hiStatus, ref short loStatus)
        {
            throw new NotImplementedException("006 alarm8KCtrl: i8KProtocol.Get_8K_AlarmStatus");
        }
    }
}

// Stand-in for the host library's analog input protocol (CommuIO.dll): the digital outputs and
// alarms of AI modules (part 004).
using System;

namespace CommuIO
{
    public static partial class AIProtocol
    {
        public static short SetAI_DOOutput(CIO io, ref CmdDebug dbg, short ch, short value)
        {
            throw new NotImplementedException("004 DOAlarmCtrl: AIProtocol.SetAI_DOOutput");
        }

        public static short GetSimpleAI_AlarmStatus_DIO(CIO io, ref CmdDebug dbg, ref short alarmMode, ref short doValue, ref short di)
        {
            throw new NotImplementedException("004 DOAlarmCtrl: AIProtocol.GetSimpleAI_AlarmStatus_DIO");
        }

        public static short ClearAI_AlarmLatch(CIO io, ref CmdDebug dbg, short hiLo, int ch)
        {
            throw new NotImplementedException("004 DOAlarmCtrl: AIProtocol.ClearAI_AlarmLatch");
        }

        public static short GetAIAlarmON_HiLo(CIO io, ref CmdDebug dbg, int ch, ref short expansion, ref short channel, byte[] highLeds, byte[] lowLeds)
        {
            throw new NotImplementedException("004 DOAlarmCtrl: AIProtocol.GetAIAlarmON_HiLo");
        }

        public static short SetPower_Safe_AI(CIO io, ref CmdDebug dbg, ushort powerOn, ushort safe)
        {
            throw new NotImplementedException("004 DOAlarmCtrl: AIProtocol.SetPower_Safe_AI");
        }

        public static short GetPower_Safe_AI(CIO io, ref CmdDebug dbg, ref ushort powerOn, ref ushort safe)
        {
            throw new NotImplementedException("004 DOAlarmCtrl: AIProtocol.GetPower_Safe_AI");
        }
    }
}

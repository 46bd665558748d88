// Stand-in for the host library's analog input protocol (CommuIO.dll): the sensors on the ports
// of the 1-wire thermometer (part 005).
using System;

namespace CommuIO
{
    public static partial class AIProtocol
    {
        public static short GetCH_SensorAI(CIO io, ref CmdDebug dbg, int ch, int index, ref float value)
        {
            throw new NotImplementedException("005 AI_Thermometer: AIProtocol.GetCH_SensorAI");
        }

        public static short ReScanCH_Sensor(CIO io, ref CmdDebug dbg, int ch)
        {
            throw new NotImplementedException("005 AI_Thermometer: AIProtocol.ReScanCH_Sensor");
        }

        public static short GetCH_NewSensorCount(CIO io, ref CmdDebug dbg, int ch, ref ushort count)
        {
            throw new NotImplementedException("005 AI_Thermometer: AIProtocol.GetCH_NewSensorCount");
        }

        public static short GetCH_NewSensorSerialNo(CIO io, ref CmdDebug dbg, int ch, int sensor, ref string serial)
        {
            throw new NotImplementedException("005 AI_Thermometer: AIProtocol.GetCH_NewSensorSerialNo");
        }

        public static short GetCH_RemoveSensorCount(CIO io, ref CmdDebug dbg, int ch, ref ushort count)
        {
            throw new NotImplementedException("005 AI_Thermometer: AIProtocol.GetCH_RemoveSensorCount");
        }

        public static short GetCH_RemovedSensorSerialNo(CIO io, ref CmdDebug dbg, int ch, int sensor, ref string serial)
        {
            throw new NotImplementedException("005 AI_Thermometer: AIProtocol.GetCH_RemovedSensorSerialNo");
        }

        public static short GetCH_SensorCnt(CIO io, ref CmdDebug dbg, int ch, ref ushort count)
        {
            throw new NotImplementedException("005 AI_Thermometer: AIProtocol.GetCH_SensorCnt");
        }

        public static short GetCH_SensorSerialNo(CIO io, ref CmdDebug dbg, int ch, int sensor, ref string serial)
        {
            throw new NotImplementedException("005 AI_Thermometer: AIProtocol.GetCH_SensorSerialNo");
        }

        public static short AssignedCH_SensorIndex(CIO io, ref CmdDebug dbg, int ch, int sensor, int index)
        {
            throw new NotImplementedException("005 AI_Thermometer: AIProtocol.AssignedCH_SensorIndex");
        }

        public static short RemoveCH_SensorIndex(CIO io, ref CmdDebug dbg, int ch, int index)
        {
            throw new NotImplementedException("005 AI_Thermometer: AIProtocol.RemoveCH_SensorIndex");
        }
    }
}

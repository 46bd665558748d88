// Stand-in for the host library's analog input protocol (CommuIO.dll): the sensors on the ports
// of the 1-wire thermometer (part 005). The commands ($AAW...) are listed in Devices.Sensor.cs.
using System;
using System.Globalization;

namespace CommuIO
{
    public static partial class AIProtocol
    {
        /// <summary>Sends $AAW<body> and gives the data after "!AA". 0 = OK.</summary>
        private static short SensorCmd(CIO io, ref CmdDebug dbg, string body, ref string data)
        {
            string reply = string.Empty;
            short ret = IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '$', "W" + body), ref reply);
            if (ret != 0) return ret;
            if (!reply.StartsWith("!") || reply.Length < 3) return IOAPI.ERR_INVALID_REPLY;
            data = reply.Substring(3);
            return 0;
        }

        /// <summary>A count (2 hex digits). 0 = OK.</summary>
        private static short SensorCount(CIO io, ref CmdDebug dbg, string body, ref ushort count)
        {
            string data = string.Empty;
            short ret = SensorCmd(io, ref dbg, body, ref data);
            if (ret != 0) return ret;
            if (data.Length != 2) return IOAPI.ERR_INVALID_REPLY;
            count = Convert.ToUInt16(data, 16);
            return 0;
        }

        /// <summary>A 64-bit serial (16 hex digits, "FFFFFFFFFFFFFFFF" none). 0 = OK.</summary>
        private static short SensorSerial(CIO io, ref CmdDebug dbg, string body, ref string serial)
        {
            string data = string.Empty;
            short ret = SensorCmd(io, ref dbg, body, ref data);
            if (ret != 0) return ret;
            if (data.Length != 16) return IOAPI.ERR_INVALID_REPLY;
            serial = data;
            return 0;
        }

        /// <summary>Reads the temperature of the sensor at that index of port ch ($AAWTPII). 0 = OK.</summary>
        public static short GetCH_SensorAI(CIO io, ref CmdDebug dbg, int ch, int index, ref float value)
        {
            string data = string.Empty;
            short ret = SensorCmd(io, ref dbg, string.Format("T{0:X}{1:X2}", ch, index), ref data);
            if (ret != 0) return ret;
            float v;
            if (!float.TryParse(data, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return IOAPI.ERR_INVALID_REPLY;
            value = v;
            return 0;
        }

        /// <summary>Makes port ch look for its sensors anew ($AAWSP). 0 = OK.</summary>
        public static short ReScanCH_Sensor(CIO io, ref CmdDebug dbg, int ch)
        {
            string data = string.Empty;
            return SensorCmd(io, ref dbg, string.Format("S{0:X}", ch), ref data);
        }

        public static short GetCH_NewSensorCount(CIO io, ref CmdDebug dbg, int ch, ref ushort count)
        {
            return SensorCount(io, ref dbg, string.Format("N{0:X}", ch), ref count);
        }

        public static short GetCH_NewSensorSerialNo(CIO io, ref CmdDebug dbg, int ch, int sensor, ref string serial)
        {
            return SensorSerial(io, ref dbg, string.Format("U{0:X}{1:X2}", ch, sensor), ref serial);
        }

        public static short GetCH_RemoveSensorCount(CIO io, ref CmdDebug dbg, int ch, ref ushort count)
        {
            return SensorCount(io, ref dbg, string.Format("R{0:X}", ch), ref count);
        }

        public static short GetCH_RemovedSensorSerialNo(CIO io, ref CmdDebug dbg, int ch, int sensor, ref string serial)
        {
            return SensorSerial(io, ref dbg, string.Format("L{0:X}{1:X2}", ch, sensor), ref serial);
        }

        /// <summary>The count of indexes to read on port ch: its highest assigned index + 1. 0 = OK.</summary>
        public static short GetCH_SensorCnt(CIO io, ref CmdDebug dbg, int ch, ref ushort count)
        {
            return SensorCount(io, ref dbg, string.Format("C{0:X}", ch), ref count);
        }

        /// <summary>The serial of the sensor at that index of port ch ("FFFFFFFFFFFFFFFF": free). 0 = OK.</summary>
        public static short GetCH_SensorSerialNo(CIO io, ref CmdDebug dbg, int ch, int sensor, ref string serial)
        {
            return SensorSerial(io, ref dbg, string.Format("I{0:X}{1:X2}", ch, sensor), ref serial);
        }

        /// <summary>Gives new sensor number sensor (of the last scan) of port ch that index. 0 = OK.</summary>
        public static short AssignedCH_SensorIndex(CIO io, ref CmdDebug dbg, int ch, int sensor, int index)
        {
            string data = string.Empty;
            return SensorCmd(io, ref dbg, string.Format("A{0:X}{1:X2}{2:X2}", ch, sensor, index), ref data);
        }

        /// <summary>Frees that index of port ch. 0 = OK.</summary>
        public static short RemoveCH_SensorIndex(CIO io, ref CmdDebug dbg, int ch, int index)
        {
            string data = string.Empty;
            return SensorCmd(io, ref dbg, string.Format("D{0:X}{1:X2}", ch, index), ref data);
        }
    }
}

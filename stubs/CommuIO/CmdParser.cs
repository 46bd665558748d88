// Stand-in for the host library's command tables (CommuIO.dll): the commands a module supports,
// by name, and Modbus frames written as hex text (part 003).
using System;
using System.Collections.Generic;

namespace CommuIO
{
    public static class CmdParser
    {
        public static bool LoadSupportCmdName(CIO io, List<string> names)
        {
            throw new NotImplementedException("003 Logger: CmdParser.LoadSupportCmdName");
        }

        public static short GetCmdByName(CIO io, ref CmdDebug cmd)
        {
            throw new NotImplementedException("003 Logger: CmdParser.GetCmdByName");
        }
    }

    public static class Modbus
    {
        public static byte[] ModbusStrToByte(string text)
        {
            throw new NotImplementedException("003 Logger: Modbus.ModbusStrToByte");
        }

        public static string ModbusByteToStr(byte[] bytes, short n)
        {
            throw new NotImplementedException("003 Logger: Modbus.ModbusByteToStr");
        }
    }
}

// Stand-in for the host library's command tables (CommuIO.dll): the commands a module supports,
// by name, and Modbus frames written as hex text (part 003).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace CommuIO
{
    public static class CmdParser
    {
        /// <summary>
        /// The DCON commands by name: lead char, body after the address, and the channels a module
        /// needs for it (ai, dio, do; empty for all). The name query comes first.
        /// </summary>
        private static string[,] table = {
            { "Get Module Name", "$", "M", "" },
            { "Get Firmware Version", "$", "F", "" },
            { "Get Configuration", "$", "2", "" },
            { "Read All AI", "#", "", "ai" },
            { "Read DI/DO", "$", "6", "dio" },
            { "Set All DO On", "#", "00FF", "do" },
            { "Set All DO Off", "#", "0000", "do" },
        };

        /// <summary>The names of the commands that io's module supports; item 0 the name query.</summary>
        public static bool LoadSupportCmdName(CIO io, List<string> names)
        {
            for (int i = 0; i < table.GetLength(0); i++)
            {
                if (Supports(io, table[i, 3])) names.Add(table[i, 0]);
            }
            return names.Count > 0;
        }

        /// <summary>
        /// Fills cmd.cmd and cmd.originalCmd with the command of that name for io's address. The
        /// checksum is left out: doDCONCmd adds it when io.useChecksum is set. 0 = OK, 1 unknown.
        /// </summary>
        public static short GetCmdByName(CIO io, ref CmdDebug cmd)
        {
            for (int i = 0; i < table.GetLength(0); i++)
            {
                if (table[i, 0] == cmd.cmdName && Supports(io, table[i, 3]))
                {
                    cmd.cmd = IOAPI.DCONCmd(io, table[i, 1][0], table[i, 2]);
                    cmd.originalCmd = cmd.cmd;
                    return 0;
                }
            }
            return 1;
        }

        private static bool Supports(CIO io, string need)
        {
            if (need == "ai") return io.module.aiCh > 0;
            if (need == "dio") return io.module.diCh > 0 || io.module.doCh > 0;
            if (need == "do") return io.module.doCh > 0;
            return true;
        }
    }

    public static class Modbus
    {
        /// <summary>The bytes of a frame written as hex pairs, spaces allowed ("01 03 00 00 00 01").</summary>
        public static byte[] ModbusStrToByte(string text)
        {
            string hex = text.Replace(" ", "");
            if (hex.Length == 0 || hex.Length % 2 != 0) throw new FormatException("Odd or empty hex text: " + text);
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber);
            return bytes;
        }

        /// <summary>The first n bytes as hex pairs with a space between ("01 03 02 00 00 B8 44").</summary>
        public static string ModbusByteToStr(byte[] bytes, short n)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < n; i++)
            {
                if (i > 0) sb.Append(' ');
                sb.Append(bytes[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }
}

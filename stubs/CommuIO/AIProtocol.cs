// Stand-in for the host library's analog input protocol (CommuIO.dll): AI values, the alarms and
// digital outputs of AI modules, and the sensors of the 1-wire thermometer.
using System;
using System.Globalization;

namespace CommuIO
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Reads one AI channel (#AAN). format 2: the module sends 4 hex digits, code holds them
        /// and value the same number; otherwise value is in engineering units and code its
        /// rounded value. 0 = OK.
        /// </summary>
        public static short ReadAI(CIO io, ref CmdDebug dbg, short ch, short format, short mode, ref float value, ref short code)
        {
            string reply = string.Empty;
            short ret = IOAPI.SendDCON(io, ref dbg, IOAPI.DCONCmd(io, '#', ch.ToString("X")), ref reply);
            if (ret != 0) return ret;
            string data = reply.Substring(1);
            try
            {
                if (format == 2)
                {
                    code = (short)Convert.ToUInt16(data, 16);
                    value = code;
                }
                else
                {
                    value = float.Parse(data, NumberStyles.Float, CultureInfo.InvariantCulture);
                    code = (short)Math.Round(value);
                }
            }
            catch (FormatException)
            {
                return IOAPI.ERR_INVALID_REPLY;
            }
            return 0;
        }
    }
}

// Device stand-in, part of SimModule (Devices.cs): 012 TSL: the stack light.
//
// Its state sits in its AI channels, which it reports as 4 hex digits (format 02, #AAN):
//   AI[0..3]  tiers L0..L3: 0 OFF, 1 ON, 2 Blinking (modules.csv gives them in ai=)
//   AI[4]     combinatorial status: the code of the tiers' pattern when an enabled entry of the
//             table holds it, else 0xFFFF (-1)
//   AI[5]     time of the previous combinatorial status, in seconds
// DO 0 is the core's DO ($AA6, #AA1cDD). The combinatorial table has 81 entries; a code packs
// one 4-bit field a tier (L0/DI0 bits 0-3 .. L3/DI3 bits 12-15), 0xFFFF disables the entry.
//
// No documented command reads or writes the table; tSLProtocol and this file agree on:
//   $AAKNN        !AACCCC     code of entry NN (2 hex digits, 00..50)
//   $AAKNNCCCC    !AA         set entry NN to code CCCC (4 hex digits)
using System;
using System.Globalization;

namespace CommuIO
{
    public partial class SimModule
    {
        /// <summary>The stack light's 81 combinatorial codes; all disabled until the first command.</summary>
        public ushort[] CombinatorialCode;
        private DateTime statusSince = DateTime.Now;

        private string AnswerStackLight(string cmd, string aa)
        {
            string body = cmd.Substring(3);
            if (Dll != "TSL" || cmd[0] != '$' || (body.Length != 3 && body.Length != 7) || body[0] != 'K') return null;
            int index;
            if (!int.TryParse(body.Substring(1, 2), NumberStyles.HexNumber, null, out index) || index >= 81) return "?" + aa;
            if (CombinatorialCode == null)
            {
                CombinatorialCode = new ushort[81];
                for (int i = 0; i < 81; i++) CombinatorialCode[i] = 0xFFFF;
            }
            if (body.Length == 3) return "!" + aa + CombinatorialCode[index].ToString("X4");
            ushort code;
            if (!ushort.TryParse(body.Substring(3), NumberStyles.HexNumber, null, out code)) return "?" + aa;
            CombinatorialCode[index] = code;
            UpdateCombinatorialStatus();
            return "!" + aa;
        }

        /// <summary>Sets the status channel from the tiers and the table; on a change, the time the previous status lasted.</summary>
        private void UpdateCombinatorialStatus()
        {
            int pattern = ((int)AI[3] << 12) | ((int)AI[2] << 8) | ((int)AI[1] << 4) | (int)AI[0];
            short status = Array.IndexOf(CombinatorialCode, (ushort)pattern) >= 0 ? (short)pattern : (short)-1;
            if (status == (short)AI[4]) return;
            DateTime now = DateTime.Now;
            AI[5] = (float)Math.Min(32767, Math.Round((now - statusSince).TotalSeconds));
            AI[4] = status;
            statusSince = now;
        }
    }
}

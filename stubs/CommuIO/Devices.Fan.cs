// Device stand-in, part of SimModule (Devices.cs): 010 IPTO: the fan controller's channels.
//
// The fan controller has no documented command set; these are of DCON shape, and
// AOProtocol.SetPowerTrainOutput / GetPowerTrainOutput send the same (c channel, 1 hex digit):
//   $AAPcFDSL     !AA                     set channel c: fan ID F (hex 0-F), direction D
//                                         (0 forward, 1 backward), speed S (0-7), light L (0 off, 1 on)
//   $AAPc         !AAFDSL                 read channel c
// A channel from aoCh on, or a value out of range: ?AA. Only modules of the IPTO plug-in answer.
using System.Globalization;

namespace CommuIO
{
    public partial class SimModule
    {
        /// <summary>Per channel: fan ID, direction, speed and light, as the last $AAPcFDSL set them.</summary>
        public int[] FanID = new int[16];
        public int[] FanDir = new int[16];
        public int[] FanSpeed = new int[16];
        public int[] FanLight = new int[16];

        private string AnswerFan(string cmd, string aa)
        {
            string body = cmd.Substring(3);
            if (Dll != "IPTO" || cmd[0] != '$' || body.Length < 2 || body[0] != 'P') return null;
            int ch;
            if (!int.TryParse(body.Substring(1, 1), NumberStyles.HexNumber, null, out ch) || ch >= AOCh) return "?" + aa;
            if (body.Length == 2)
            {
                return string.Format("!{0}{1:X}{2}{3}{4}", aa, FanID[ch], FanDir[ch], FanSpeed[ch], FanLight[ch]);
            }
            if (body.Length == 6)
            {
                int fan, dir, speed, light;
                if (!int.TryParse(body.Substring(2, 1), NumberStyles.HexNumber, null, out fan)) return "?" + aa;
                if (!int.TryParse(body.Substring(3, 1), out dir) || dir > 1) return "?" + aa;
                if (!int.TryParse(body.Substring(4, 1), out speed) || speed > 7) return "?" + aa;
                if (!int.TryParse(body.Substring(5, 1), out light) || light > 1) return "?" + aa;
                FanID[ch] = fan;
                FanDir[ch] = dir;
                FanSpeed[ch] = speed;
                FanLight[ch] = light;
                return "!" + aa;
            }
            return "?" + aa;
        }
    }
}

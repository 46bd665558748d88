// Device stand-in, part of SimModule (Devices.cs): 004 DOAlarmCtrl: digital outputs and alarms of AI modules.
//   @AADI         !AASOOII     alarm mode S (0 off, 1 momentary, 2 latched; the highest of the
//                              channels), DO OO and DI II, 2 hex digits each
//   @AADODD       !AA          set DO; a bit that an alarm drives stays the alarm's
//   @AACH         !AA          clear the latched high alarms of all channels
//   @AACL         !AA          clear the latched low alarms of all channels
//   @AACHc        !AA          invented: clear the latched high alarm of channel c
//   @AACLc        !AA          invented: clear the latched low alarm of channel c
//   @AAAL         !AAHHLL      invented: high and low alarms that are on, bit c for channel c
//   @AAAM         !AAmm..      invented: the alarm mode of each channel, one digit a channel
//   ~AA4P         !AAPP        power-on value of the DO
//   ~AA4S         !AASS        safe value of the DO
//   ~AA5PPSS      !AA          set power-on and safe value
// Modbus RTU: holding register 0x40 is the power-on value, 0x41 the safe value (invented).
// modules.csv settings: alarm=mode of each alarm channel (0 1 2), hi= and lo= their limits.
// Alarm channel c watches AI c: high while AI > hi, low while AI < lo; latched, it stays on until
// cleared. With one alarm channel (7016) the low alarm drives DO0 and the high alarm DO1; with one
// a channel, either alarm of channel c drives DO c.
using System;
using System.Globalization;

namespace CommuIO
{
    public partial class SimModule
    {
        private short[] alarmMode;
        private float[] hiLimit;
        private float[] loLimit;
        /// <summary>The alarms that are on, one a channel; null until the first alarm command.</summary>
        public bool[] HiAlarm;
        public bool[] LoAlarm;

        /// <summary>The DO power-on value; a holding register, so that Modbus reaches it too.</summary>
        public ushort PowerOn
        {
            get { return Holding[0x40]; }
            set { Holding[0x40] = value; }
        }

        /// <summary>The DO safe value (holding register 0x41).</summary>
        public ushort Safe
        {
            get { return Holding[0x41]; }
            set { Holding[0x41] = value; }
        }

        private string AnswerAlarm(string cmd, string aa)
        {
            char lead = cmd[0];
            string body = cmd.Substring(3);
            if (lead == '@' && AICh > 0)
            {
                CheckAlarms();
                if (body == "DI")
                {
                    short mode = 0;
                    foreach (short m in alarmMode) mode = Math.Max(mode, m);
                    return string.Format("!{0}{1}{2:X2}{3:X2}", aa, mode, DO & 0xFF, DI & 0xFF);
                }
                if (body.Length == 4 && body.StartsWith("DO"))
                {
                    DO = Convert.ToUInt32(body.Substring(2), 16) & (uint)((1L << DOCh) - 1);
                    CheckAlarms();
                    return "!" + aa;
                }
                if (body.StartsWith("CH") || body.StartsWith("CL"))
                {
                    bool[] latch = body[1] == 'H' ? HiAlarm : LoAlarm;
                    for (int c = 0; c < latch.Length; c++)
                    {
                        if (body.Length == 2 || body.Substring(2) == c.ToString("X")) latch[c] = false;
                    }
                    CheckAlarms();
                    return "!" + aa;
                }
                if (body == "AL")
                {
                    uint hi = 0, lo = 0;
                    for (int c = 0; c < alarmMode.Length; c++)
                    {
                        if (HiAlarm[c]) hi |= (uint)(1 << c);
                        if (LoAlarm[c]) lo |= (uint)(1 << c);
                    }
                    return string.Format("!{0}{1:X2}{2:X2}", aa, hi, lo);
                }
                if (body == "AM") return "!" + aa + string.Join("", Array.ConvertAll(alarmMode, m => m.ToString()));
            }
            if (lead == '~' && DOCh > 0)
            {
                if (body == "4P") return "!" + aa + PowerOn.ToString("X2");
                if (body == "4S") return "!" + aa + Safe.ToString("X2");
                if (body.Length == 5 && body[0] == '5')
                {
                    PowerOn = Convert.ToUInt16(body.Substring(1, 2), 16);
                    Safe = Convert.ToUInt16(body.Substring(3, 2), 16);
                    return "!" + aa;
                }
            }
            return null;
        }

        /// <summary>
        /// Takes the alarms from modules.csv on first use; compares each alarm channel's AI with its
        /// limits and drives the DO bits of the alarms.
        /// </summary>
        private void CheckAlarms()
        {
            if (alarmMode == null)
            {
                string[] modes = Setting("alarm", "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                string[] hi = Setting("hi", "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                string[] lo = Setting("lo", "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                int n = Math.Min(modes.Length, AICh);
                alarmMode = new short[n];
                hiLimit = new float[n];
                loLimit = new float[n];
                HiAlarm = new bool[n];
                LoAlarm = new bool[n];
                for (int c = 0; c < n; c++)
                {
                    alarmMode[c] = short.Parse(modes[c]);
                    hiLimit[c] = float.Parse(hi[c], CultureInfo.InvariantCulture);
                    loLimit[c] = float.Parse(lo[c], CultureInfo.InvariantCulture);
                }
            }
            uint driven = 0;
            uint bits = 0;
            for (int c = 0; c < alarmMode.Length; c++)
            {
                if (alarmMode[c] == 0)
                {
                    HiAlarm[c] = false;
                    LoAlarm[c] = false;
                    continue;
                }
                HiAlarm[c] = AI[c] > hiLimit[c] || (alarmMode[c] == 2 && HiAlarm[c]);
                LoAlarm[c] = AI[c] < loLimit[c] || (alarmMode[c] == 2 && LoAlarm[c]);
                if (alarmMode.Length == 1)
                {
                    driven |= 3;
                    bits |= (uint)((LoAlarm[c] ? 1 : 0) | (HiAlarm[c] ? 2 : 0));
                }
                else
                {
                    driven |= (uint)(1 << c);
                    if (HiAlarm[c] || LoAlarm[c]) bits |= (uint)(1 << c);
                }
            }
            DO = (DO & ~driven) | (bits & (uint)((1L << DOCh) - 1));
        }
    }
}

// Device stand-in, part of SimModule (Devices.cs): 006 alarm8KCtrl: alarms of an I-8K AI module.
// Each AI channel has a high and a low alarm: a mode, a limit and the DO that it drives (slot and
// channel). Only modules with alarm8k=1 in modules.csv answer. No documented command is known for
// these; the stand-in and i8KProtocol.cs agree on these of DCON shape (c channel, 1 hex digit;
// s side, H high or L low):
//   ~AAAcsM          !AAm           alarm mode: 0 Disable, 1 Momentary, 2 Latch
//   ~AAAcsMm         !AA            set the mode (and clear the latch)
//   ~AAAcsV          !AA+dd.ddd     alarm limit, in engineering units
//   ~AAAcsV+dd.ddd   !AA            set the limit
//   ~AAAcsC          !AASSCC        DO that the alarm drives: slot and channel, 2 hex digits, FF none
//   ~AAAcsCSSCC      !AA            set the DO
//   ~AAAcS           !AAhl          alarm status, high and low: 1 on, 0 off
// An alarm is on while its AI value is above (high) or below (low) the limit; a latched one stays
// on, once seen, until its mode is written again.
using System;
using System.Globalization;

namespace CommuIO
{
    /// <summary>One alarm of an AI channel of an I-8K module.</summary>
    public class Alarm8K
    {
        public short Mode = 0;
        public float Limit = 0f;
        public short Slot = -1;
        public short DOCh = -1;
        public bool Latched = false;
    }

    public partial class SimModule
    {
        private Alarm8K[,] alarms8K;

        /// <summary>The alarms of each AI channel: [channel, 0 low / 1 high].</summary>
        public Alarm8K[,] Alarms8K
        {
            get
            {
                if (alarms8K == null)
                {
                    alarms8K = new Alarm8K[AICh, 2];
                    for (int i = 0; i < AICh; i++)
                    {
                        alarms8K[i, 0] = new Alarm8K();
                        alarms8K[i, 1] = new Alarm8K();
                    }
                }
                return alarms8K;
            }
        }

        /// <summary>Whether the alarm of that channel and side (1 high) is on now; a latched one remembers it.</summary>
        private bool Alarm8KOn(int ch, int hiLo)
        {
            Alarm8K a = Alarms8K[ch, hiLo];
            if (a.Mode == 0) return false;
            bool on = hiLo == 1 ? AI[ch] > a.Limit : AI[ch] < a.Limit;
            if (on && a.Mode == 2) a.Latched = true;
            return on || (a.Mode == 2 && a.Latched);
        }

        private string Answer8KAlarm(string cmd, string aa)
        {
            string body = cmd.Substring(3);
            if (cmd[0] != '~' || body.Length < 3 || body[0] != 'A' || Setting("alarm8k", "0") != "1") return null;
            int ch;
            if (!int.TryParse(body.Substring(1, 1), NumberStyles.HexNumber, null, out ch) || ch >= AICh) return "?" + aa;
            if (body.Substring(2) == "S")
            {
                return string.Format("!{0}{1}{2}", aa, Alarm8KOn(ch, 1) ? 1 : 0, Alarm8KOn(ch, 0) ? 1 : 0);
            }
            if (body.Length < 4 || (body[2] != 'H' && body[2] != 'L')) return "?" + aa;
            Alarm8K a = Alarms8K[ch, body[2] == 'H' ? 1 : 0];
            string data = body.Substring(4);
            switch (body[3])
            {
                case 'M':
                    if (data.Length == 0) return "!" + aa + a.Mode;
                    if (data != "0" && data != "1" && data != "2") return "?" + aa;
                    a.Mode = short.Parse(data);
                    a.Latched = false;
                    return "!" + aa;
                case 'V':
                    if (data.Length == 0) return "!" + aa + (a.Limit < 0 ? "-" : "+") + Math.Abs(a.Limit).ToString("00.000", CultureInfo.InvariantCulture);
                    float limit;
                    if (!float.TryParse(data, NumberStyles.Float, CultureInfo.InvariantCulture, out limit)) return "?" + aa;
                    a.Limit = limit;
                    return "!" + aa;
                case 'C':
                    if (data.Length == 0) return string.Format("!{0}{1:X2}{2:X2}", aa, a.Slot & 0xFF, a.DOCh & 0xFF);
                    int slot, doCh;
                    if (data.Length != 4
                        || !int.TryParse(data.Substring(0, 2), NumberStyles.HexNumber, null, out slot)
                        || !int.TryParse(data.Substring(2, 2), NumberStyles.HexNumber, null, out doCh)) return "?" + aa;
                    a.Slot = (short)(slot == 0xFF ? -1 : slot);
                    a.DOCh = (short)(doCh == 0xFF ? -1 : doCh);
                    return "!" + aa;
            }
            return "?" + aa;
        }
    }
}

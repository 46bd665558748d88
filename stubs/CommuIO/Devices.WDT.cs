// Device stand-in, part of SimModule (Devices.cs): 013 WDTCtrl: the host watchdog of a module.
//   ~AA0          !AASS        status: SS bit 2 (04) set when the watchdog has timed out
//   ~AA1          !AA          reset: clears the timed-out flag; the timeout counts anew
//   ~AA2          !AAEVV       E enable 0/1, VV timeout in tenths of a second (WDT03: VVVV, its count of 30 ms)
//   ~AA3EVV       !AA          set enable and timeout, as ~AA2 gives them (WDT03: ~AA3EVVVV)
//   ~**           no reply     host OK, to every module on the port (IOAPI hands it to each): feeds the watchdog
// modules.csv settings: wdt=timeout (hex, as ~AA2 gives it), wdten=1 (enabled).
// The watchdog counts real time since the last host OK, set or reset. Enabled and not fed within
// its timeout, it times out and stays so until ~AA1.
using System;
using System.Diagnostics;

namespace CommuIO
{
    public partial class SimModule
    {
        /// <summary>The watchdog timeout as the module keeps it: tenths of a second, WDT03 its count of 30 ms.</summary>
        public int WDTTimeout;
        public bool WDTEnable;
        public bool WDTTimedOut;
        /// <summary>Time since the last host OK, set or reset; null until the first watchdog command.</summary>
        private Stopwatch wdtFed;

        internal string AnswerWDT(string cmd, string aa)
        {
            if (cmd[0] != '~') return null;
            string body = cmd.Substring(3);
            CheckWDT();
            if (aa == "**")
            {
                wdtFed.Restart();
                return null;
            }
            if (body == "0") return "!" + aa + (WDTTimedOut ? "04" : "00");
            if (body == "1")
            {
                WDTTimedOut = false;
                wdtFed.Restart();
                return "!" + aa;
            }
            if (body == "2") return "!" + aa + (WDTEnable ? "1" : "0") + WDTTimeout.ToString(ID == "WDT03" ? "X4" : "X2");
            if (body.Length >= 4 && body[0] == '3' && (body[1] == '0' || body[1] == '1'))
            {
                WDTEnable = body[1] == '1';
                WDTTimeout = Convert.ToInt32(body.Substring(2), 16);
                wdtFed.Restart();
                return "!" + aa;
            }
            return null;
        }

        /// <summary>Takes the watchdog from modules.csv on first use; marks it timed out when it was not fed in time.</summary>
        private void CheckWDT()
        {
            if (wdtFed == null)
            {
                WDTTimeout = Convert.ToInt32(Setting("wdt", "0"), 16);
                WDTEnable = Setting("wdten", "0") == "1";
                wdtFed = Stopwatch.StartNew();
            }
            if (WDTEnable && wdtFed.Elapsed.TotalSeconds > WDTTimeout * (ID == "WDT03" ? 0.03 : 0.1)) WDTTimedOut = true;
        }
    }
}

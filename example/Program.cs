// Example: reads the I-9017 card in slot 1 as a caller of parts 008 (pac9017_15) and 001
// (pac9017cal) does: the driver's version, the inputs, and a user calibration made active.
using System;
using pac9017_15Net;

namespace LANNOTRA
{
    public static class Program
    {
        public static int Main()
        {
            const int slot = 1;
            const short gain = 0;   // +/-10 V
            short firmware = 0;
            Console.WriteLine("Library {0:X4} of {1}", pac9017_15.LibVersion(), pac9017_15.LibDate().TrimEnd('\0'));
            if (pac9017_15.Init(slot) != 0 || pac9017_15.FirmwareVersion(slot, ref firmware) != 0) return 1;
            Console.WriteLine("Slot {0}: firmware {1:X4}, single-ended {2}", slot, firmware, pac9017_15.Get_SingleEndSelection(slot));
            for (int ch = 0; ch < 4; ch++)
            {
                float volts = 0;
                pac9017_15.ReadAI(slot, ch, gain, ref volts);
                Console.WriteLine("  ch{0}: {1:F3} V", ch, volts);
            }

            // Calibrate: keep a user set (RegistorType 1) and make it the active one.
            ushort gainValue = 0;
            short offsetValue = 0, raw = 0;
            pac9017cal.LANNOTRA.pac_i9017W_SaveDefaultSetting(slot, gain, 10050, -3, 1);
            pac9017cal.LANNOTRA.pac_i9017W_SaveUserDate(slot, 2026, 12, 13);
            pac9017cal.LANNOTRA.pac_i9017W_RecoverDefaultSetting(slot, 1);
            pac9017cal.LANNOTRA.pac_i9017W_ReadGainOffset_Info(slot, gain, ref gainValue, ref offsetValue);
            pac9017cal.LANNOTRA.pac_i9017W_ReadAI14(slot, 0, gain, ref raw);
            Console.WriteLine("Active gain {0}, offset {1}; ch0 reads {2} of 8191", gainValue, offsetValue, raw);
            return pac9017cal.LANNOTRA.pac_i9017W_DumpEEP(slot);
        }
    }
}

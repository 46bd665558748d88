/*
 * Exercises the calibration and analog-input calls of pac9017cal.LANNOTRA and pac9017_15. A saved
 * default gain and offset round-trips but becomes the active pair only after Recover, and a raw
 * read then applies it. The single-ended or differential choice limits the channels ReadAI
 * accepts, and LibDate's text comes back with its padding.
 */
using pac9017_15Net;
using Xunit;

namespace LANNOTRA.Tests
{
    public class Pac9017Tests
    {
        [Fact]
        public void SavedDefaultSettingLoadsBackAndRecoverMakesItActive()
        {
            const short slot = 3, gain = 1;
            ushort gainValue = 0;
            short offset = 0;
            // Saving writes the default for slot 3 at gain 1, but it does not change the active
            // values read below.
            Assert.Equal(0, pac9017cal.LANNOTRA.pac_i9017W_SaveDefaultSetting(slot, gain, 9980, 12, 0));
            pac9017cal.LANNOTRA.pac_i9017W_LoadDefaultSetting(slot, gain, ref gainValue, ref offset, 0);
            Assert.Equal((9980, 12), (gainValue, offset));

            // Before Recover, the active pair is still 10000 and 0.
            pac9017cal.LANNOTRA.pac_i9017W_ReadGainOffset_Info(slot, gain, ref gainValue, ref offset);
            Assert.Equal((10000, 0), (gainValue, offset));
            // Recover copies the saved default into the active pair.
            Assert.Equal(0, pac9017cal.LANNOTRA.pac_i9017W_RecoverDefaultSetting(slot, 0));
            pac9017cal.LANNOTRA.pac_i9017W_ReadGainOffset_Info(slot, gain, ref gainValue, ref offset);
            Assert.Equal((9980, 12), (gainValue, offset));

            // Channel 2 carries 2.0 V: 2.0 / 5 V * 8191 = 3276, times 0.998 = 3269.4, plus 12.
            short raw = 0;
            pac9017cal.LANNOTRA.pac_i9017W_ReadAI14(slot, 2, gain, ref raw);
            Assert.Equal(3281, raw);
            // The same call with a last argument of 2 returns nonzero.
            Assert.NotEqual(0, pac9017cal.LANNOTRA.pac_i9017W_RecoverDefaultSetting(slot, 2));
        }

        [Fact]
        public void ReadAIReturnsTheChannelInput()
        {
            float volts = 0;
            short hex = 0;
            Assert.Equal(0, pac9017_15.Init(2));
            Assert.Equal(0, pac9017_15.ReadAI(2, 3, 0, ref volts));
            Assert.Equal(2.5f, volts, 3);
            // At gain 1 the raw value for the same input is 16384.
            Assert.Equal(0, pac9017_15.ReadAIHex(2, 3, 1, ref hex));
            Assert.Equal(16384, hex);

            // Differential wiring leaves 8 channels.
            pac9017_15.Set_SingleEndSelection(2, 0);
            // Channel 8 lies past the eight channels left, so ReadAI refuses it.
            Assert.NotEqual(0, pac9017_15.ReadAI(2, 8, 0, ref volts));
        }

        [Fact]
        public void LibDateIsTheDriversWholeBuffer()
        {
            // LibDate returns all 32 characters, trailing '\0' included, so the padding reaches
            // the caller.
            Assert.Equal("Dec 13 2026".PadRight(32, '\0'), pac9017_15.LibDate());
        }
    }
}

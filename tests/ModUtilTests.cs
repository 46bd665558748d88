/*
 * Checks ModUtil's Modbus request builders and its response-length calculation. The builders write
 * into CmdDebug.cmd, under _RTU as space-separated hex bytes and under _ASCII as one hex run after
 * ':', with address, function, start and count in the same order.
 */
using Xunit;

namespace LANNOTRA.Tests
{
    public class ModUtilTests
    {
        [Fact]
        public void ReadRegistersRequestIsBuiltFromTheModule()
        {
            CIO io = new CIO();
            io.netAddress = 0x05;
            io.useProtocol = _Protocol._RTU;
            CmdDebug p = new CmdDebug("ReadAI");
            // Address 05, then the function from readAIRegisters, then start 0x0102 split as 01
            // 02, then count 4 as 00 04.
            ModUtil.toModReadRegistersCmd(io, ref p, ModUtil.readAIRegisters, 0x0102, 4);
            Assert.Equal("05 04 01 02 00 04", p.cmd);

            io.useProtocol = _Protocol._ASCII;
            ModUtil.toModReadRegistersCmd(io, ref p, ModUtil.readAIRegisters, 0x0102, 4);
            Assert.Equal(":050401020004", p.cmd);
        }

        /// <summary>
        /// Reads 1 to 4 expect address, function and byte count, then the data, then two check
        /// bytes: 10 coils need 2 data bytes, 8 inputs 1, 4 registers 8 and 1 register 2. Writes 5,
        /// 6, 15 and 16 expect a fixed 8 bytes.
        /// </summary>
        [Theory]
        [InlineData(0x01, 10, 3 + 2 + 2)]
        [InlineData(0x02, 8, 3 + 1 + 2)]
        [InlineData(0x03, 4, 3 + 8 + 2)]
        [InlineData(0x04, 1, 3 + 2 + 2)]
        [InlineData(0x05, 1, 8)]
        [InlineData(0x06, 1, 8)]
        [InlineData(0x0F, 9, 8)]
        [InlineData(0x10, 3, 8)]
        public void ResponseLengthFollowsTheFunctionCode(byte fn, byte count, short expected)
        {
            // Only the low byte of the count is set; the start address and the count's high byte
            // are 0.
            byte[] request = { 0x01, fn, 0x00, 0x00, 0x00, count };
            Assert.Equal(expected, ModUtil.toModResponseLength(request, new byte[256]));
        }

        [Fact]
        public void WriteSingleCoilSendsFF00ForOnAnd0000ForOff()
        {
            CIO io = new CIO();
            // netAddress is left at its default, which the output shows as 01.
            io.useProtocol = _Protocol._RTU;
            CmdDebug p = new CmdDebug("WriteDO");
            ModUtil.toModWriteSingleCoilCmd(io, ref p, 3, true);
            Assert.Equal("01 05 00 03 FF 00", p.cmd);
            ModUtil.toModWriteSingleCoilCmd(io, ref p, 3, false);
            Assert.Equal("01 05 00 03 00 00", p.cmd);
        }

        [Fact]
        public void WriteRegistersAndCoilsCarryTheirDataBytes()
        {
            CIO io = new CIO();
            io.useProtocol = _Protocol._RTU;
            CmdDebug p = new CmdDebug("WriteAO");
            // Three values give byte count 06, and -1 is written as FF FF.
            ModUtil.toModWriteInts(io, ref p, 0, 3, new short[] { 1, -1, 0x1234 });
            Assert.Equal("01 10 00 00 00 03 06 00 01 FF FF 12 34", p.cmd);
            // A long goes out as two registers, high word 1234 first.
            ModUtil.toModWriteLong(io, ref p, 0, 0x12345678);
            Assert.Equal("01 10 00 00 00 02 04 12 34 56 78", p.cmd);

            io.useProtocol = _Protocol._ASCII;
            ModUtil.toModWriteInts(io, ref p, 0, 3, new short[] { 1, -1, 0x1234 });
            Assert.Equal(":011000000003060001FFFF1234", p.cmd);
            ModUtil.toModWriteLong(io, ref p, 0, 0x12345678);
            Assert.Equal(":0110000000020412345678", p.cmd);
            // Ten coils packed into the two given bytes give count 0A and byte count 02.
            ModUtil.toModWriteCoilsCmd(io, ref p, 0, 10, 2, new byte[] { 0xCD, 0x01 });
            Assert.Equal(":010F0000000A02CD01", p.cmd);
        }
    }
}

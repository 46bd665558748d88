using System;
using LANNOTRA;


namespace LANNOTRA
{
    public static class ModUtil
    {

            /// <summary>
            /// FN01: Read coils (0x), i.e DO, status
            /// FN02: Read discrete inputs (1x), i.e DI, status
            /// </summary>
            public const short readDOCoils = 0x0001;
            public const short readDICoils = 0x0002;
            /// <summary>
            /// FN03: Read holding registers, i.e AO, hold value
            /// FN04: Read input registers (3x), i.e AI, value
            /// </summary>
            public const short readAORegisters = 0x0003;
            public const short readAIRegisters = 0x0004;

            /// <summary>
            /// FN05: Write single coil (0x), i.e DO, status
            /// FN06: Write single register (4x), i.e AO, hold value
            /// </summary>
            public const short writeSingleDO = 0x0005;
            public const short writeSingleAO = 0x0006;

            /// <summary>
            /// FN15
            /// Write Coils (0x), i.e DO, status
            /// </summary>
            public const short writeCoils = 0x000F;

            /// <summary>
            /// FN16
            /// Write Registers (4x), i.e AO, hold value
            /// </summary>
            public const short writeRegisters = 0x0010;

        /// <summary>
        /// Read DO/DI in Modbus format
        /// </summary>
        /// <param name="fnCode"></param>
        /// <param name="refAddr"></param>
        /// <param name="bitCnt"></param>
        public static void toModReadCoilsCmd(CIO io, ref CmdDebug p, short fnCode, ushort refAddr, short bitCnt)
        {
            // Every multi-byte field is split high byte first (value / 256, then value % 256), as
            // Modbus requires. For example, refAddr 0x0102 becomes 01 02. The RTU form is
            // space-separated hex, and the ASCII form starts with ':' and has no spaces. Neither
            // form has a checksum appended.
            if (io.useProtocol == _Protocol._RTU)
            {
                // A negative count wraps through the byte casts instead of failing.
                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, (byte)(bitCnt / 256) & 0xFF, (byte)(bitCnt % 256) & 0xFF);
            }
            else
            {
                p.cmd = string.Format(":{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, (byte)(bitCnt / 256) & 0xFF, (byte)(bitCnt % 256) & 0xFF);
            }
        }
        /// <summary>
        /// Read AO/AI in Modbus format
        /// </summary>
        /// <param name="fnCode"></param>
        /// <param name="refAddr"></param>
        /// <param name="wordCnt"></param>
        public static void toModReadRegistersCmd(CIO io, ref CmdDebug p, short fnCode, ushort refAddr, short wordCnt)
        {
            if (io.useProtocol == _Protocol._RTU)
            {
                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, (byte)(wordCnt / 256) & 0xFF, (byte)(wordCnt % 256) & 0xFF);
            }
            else
            {
                p.cmd = string.Format(":{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, (byte)(wordCnt / 256) & 0xFF, (byte)(wordCnt % 256) & 0xFF);
            }
        }

        /// <summary>
        /// Write single DO in Modbus format
        /// </summary>
        /// <param name="refAddr"></param>
        /// <param name="bitStatus"></param>
        public static void toModWriteSingleCoilCmd(CIO io, ref CmdDebug p, ushort refAddr, bool bitStatus)
        {
            const short fnCode = ModUtil.writeSingleDO;

            if (io.useProtocol == _Protocol._RTU)
            {
                // In Modbus, FF 00 switches a coil on and 00 00 switches it off. No other value is
                // sent.
                if (bitStatus == true)
                {
                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, fnCode, refAddr / 256, refAddr % 256);
                }
                else
                {
                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, fnCode, refAddr / 256, refAddr % 256);
                }
            }
            else
            {
                if (bitStatus == true)
                {
                    p.cmd = string.Format(":{0:X2}{1:X2}{2:X2}{3:X2}FF00", io.netAddress, fnCode, refAddr / 256, refAddr % 256);
                }
                else
                {
                    p.cmd = string.Format(":{0:X2}{1:X2}{2:X2}{3:X2}0000", io.netAddress, fnCode, refAddr / 256, refAddr % 256);
                }
            }

        }
        /// <summary>
        /// Write single AO in Modbus format
        /// </summary>
        /// <param name="refAddr"></param>
        /// <param name="IntVal"></param>
        public static void toModWriteInt(CIO io, ref CmdDebug p, ushort refAddr, short IntVal)
        {
            const short fnCode = ModUtil.writeSingleAO;
            //Convert to unsigned
            ushort unsignedVal = (ushort)IntVal;

            if (io.useProtocol == _Protocol._RTU)
            {
                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, unsignedVal / 256, unsignedVal % 256);
            }
            else
            {
                p.cmd = string.Format(":{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, unsignedVal / 256, unsignedVal % 256);
            }


        }
        /// <summary>
        /// Write single long integer in Modbus format
        /// </summary>
        /// <param name="refAddr"></param>
        /// <param name="Int32Val"></param>
        public static void toModWriteLong(CIO io, ref CmdDebug p, ushort refAddr, uint Int32Val)
        {

            short fnCode = ModUtil.writeRegisters;
            const short regCount = 2;
            uint[] u32Val = new uint[] { Int32Val };
            byte[] byteVal = new byte[4];

            //Can not cast uint to bytes directly, use blockcopy instead
            Buffer.BlockCopy(u32Val, 0, byteVal, 0, 4);
            // BlockCopy keeps the machine's byte order; Modbus sends the high byte first.
            if (BitConverter.IsLittleEndian) Array.Reverse(byteVal);

            string hexVal = string.Empty;
            for (int i = 0; i < 4; i++)
            {
                // Each byte gets a leading space, so the format strings below put no separator
                // before {7}; the ASCII form drops the spaces.
                hexVal += string.Format(" {0:X2}", byteVal[i]);
            }

            if (io.useProtocol == _Protocol._RTU)
            {
                // Two registers hold the 32-bit value, so the byte-count field is regCount * 2 =
                // 4.
                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2}{7}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, regCount / 256, regCount % 256, regCount * 2, hexVal);
            }
            else
            {
                p.cmd = string.Format(":{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}{6:X2}{7}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, regCount / 256, regCount % 256, regCount * 2, hexVal.Replace(" ", ""));
            }
        }

        /// <summary>
        /// Write multiple AO in Modbus format
        /// </summary>
        /// <param name="refAddr"></param>
        /// <param name="wordCnt"></param>
        /// <param name="IntArr"></param>
        public static void toModWriteInts(CIO io, ref CmdDebug p, ushort refAddr, short wordCnt, short[] IntArr)
        {
            short fnCode = ModUtil.writeRegisters;
            //Convert to unsigned
            string outputVal = string.Empty;

            // IntArr must hold at least wordCnt items, or indexing throws. Items beyond wordCnt
            // are not sent.
            for (int i = 0; i < wordCnt; i++)
            {
                ushort unsignedTmp = (ushort)IntArr[i];
                outputVal += string.Format(" {0:X2} {1:X2}", unsignedTmp / 256, unsignedTmp % 256);
            }

            if (io.useProtocol == _Protocol._RTU)
            {
                // The byte-count field is wordCnt * 2, so 3 words give 06 followed by 6 data
                // bytes.
                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2}{7}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, wordCnt / 256, wordCnt % 256, wordCnt * 2, outputVal);
            }
            else
            {
                p.cmd = string.Format(":{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}{6:X2}{7}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, wordCnt / 256, wordCnt % 256, wordCnt * 2, outputVal.Replace(" ", ""));
            }


        }

        /// <summary>
        /// Write multiple DO in Modbus format
        /// </summary>
        /// <param name="refAddr"></param>
        /// <param name="bitCnt"></param>
        /// <param name="byteCnt"></param>
        /// <param name="byteArr"></param>
        public static void toModWriteCoilsCmd(CIO io, ref CmdDebug p, ushort refAddr, short bitCnt, short byteCnt, byte[] byteArr)
        {
            const short fnCode = ModUtil.writeCoils;
            string outputVal = string.Empty;

            // Every byte of byteArr is sent. byteCnt is written exactly as given and is not
            // checked against byteArr.Length or bitCnt, so the caller has to keep the three
            // consistent.
            for (int i = 0; i < byteArr.Length; i++)
            {
                outputVal += string.Format(" {0:X2}", byteArr[i]);
            }

            if (io.useProtocol == _Protocol._RTU)
            {
                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2}{7}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, bitCnt / 256, bitCnt % 256, byteCnt, outputVal);
            }
            else
            {
                p.cmd = string.Format(":{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}{6:X2}{7}", io.netAddress, fnCode, refAddr / 256, refAddr % 256, bitCnt / 256, bitCnt % 256, byteCnt, outputVal.Replace(" ", ""));
            }

        }




            /// <summary>
            /// The expected reply length is worked out from a binary request frame: the function
            /// code is at index 1 and the big-endian count at indexes 4 and 5. Unknown function
            /// codes give 0, and 0x46 gives -1.
            /// </summary>
            public static short toModResponseLength(byte[] sendBuf, byte[] recBuf)
            {
                short retByteCnt = 0;

                short fnCode = sendBuf[1];
                short bytesCount = 0;

                switch (fnCode)
                {
                    case ModUtil.readDOCoils:
                    case ModUtil.readDICoils:
                        bytesCount = (short)(sendBuf[4] * 256 + sendBuf[5]);
                        // Coil and input replies pack bits into bytes, so the bit count is turned
                        // into a byte count before the same 3 + n + 2 framing is added.
                        retByteCnt = (short)(3 + DIO.DIOProtocol.toByte(bytesCount) + 2);
                        break;
                    case ModUtil.readAORegisters:
                    case ModUtil.readAIRegisters:
                        // Each register is two bytes, so reading 4 registers gives 3 + 8 + 2 = 13
                        // bytes. The 3 covers address, function code and byte count, and the 2
                        // covers the CRC.
                        bytesCount = (short)(2 * (sendBuf[4] * 256 + sendBuf[5]));
                        retByteCnt = (short)(3 + bytesCount + 2);
                        break;
                    case ModUtil.writeSingleDO:
                    case ModUtil.writeSingleAO:
                    case ModUtil.writeCoils:
                    case ModUtil.writeRegisters:

                        // These write replies always take 8 bytes: address, function code, a
                        // 2-byte address, a 2-byte value or count, and the CRC.
                        retByteCnt = 8;
                        break;
                    case 0x46:

                        retByteCnt = -1;
                        break;
                }
                return retByteCnt;

            }

    }
}

// Stand-in for the host library's port layer (CommuIO.dll): opens the ports of the host and sends
// DCON and Modbus commands to the simulated modules behind them (Devices.cs).
using System;
using System.Collections.Generic;

namespace CommuIO
{
    public static class IOAPI
    {
        /// <summary>The ports searched so far, each with the modules found on it.</summary>
        public static List<ClientInterface> InterfaceContainer = new List<ClientInterface>();

        public static short uart_Open(short port, int baudrate, byte dataBit, byte parity, byte stopBit)
        {
            throw new NotImplementedException("003 Logger: IOAPI.uart_Open");
        }

        public static short uart_Close(short port)
        {
            throw new NotImplementedException("003 Logger: IOAPI.uart_Close");
        }

        public static short uart_ChangeBaudrate(short port, int baudrate)
        {
            throw new NotImplementedException("003 Logger: IOAPI.uart_ChangeBaudrate");
        }

        public static short uart_ChangeFormat(short port, byte dataBit, byte parity, byte stopBit)
        {
            throw new NotImplementedException("003 Logger: IOAPI.uart_ChangeFormat");
        }

        public static short doDCONCmd(CIO io, CmdDebug dbg, ref short rxSize, string cmd, ref string reply, ref short sendCnt)
        {
            throw new NotImplementedException("002 003 011: IOAPI.doDCONCmd");
        }

        public static short doModbusCmd(CIO io, CmdDebug dbg, short txLen, byte[] tx, ref short rxLen, byte[] rx, ref short sendCnt)
        {
            throw new NotImplementedException("003 Logger: IOAPI.doModbusCmd");
        }

        public static List<string> GetPortList()
        {
            throw new NotImplementedException("011 RemoteConfig: IOAPI.GetPortList");
        }

        public static Version GetVersion()
        {
            return typeof(IOAPI).Assembly.GetName().Version;
        }
    }

    /// <summary>The controller's backplane: its slots and the one that the port talks to.</summary>
    public static class Platform
    {
        public static int GetSlotCount()
        {
            throw new NotImplementedException("002 003: Platform.GetSlotCount");
        }

        public static short ChangeToSlot(byte slot)
        {
            throw new NotImplementedException("002 003: Platform.ChangeToSlot");
        }

        public static Version GetVersion()
        {
            return typeof(Platform).Assembly.GetName().Version;
        }
    }
}

// Stand-in for the host library (CommuIO.dll): the module object that the host hands to every
// part, and the small types that go with it.
using System;
using System.Collections.Generic;
using System.IO;

namespace CommuIO
{
    /// <summary>The protocols a module speaks, as the values of CIO.useProtocol.</summary>
    public static class _Protocol
    {
        public const short _DCON = 0;
        public const short _RTU = 1;
        public const short _ASCII = 3;
    }

    /// <summary>What the host knows of one module: its name, firmware and channel counts.</summary>
    public class IOModuleInfo
    {
        public string ID = string.Empty;
        public string Firmware = string.Empty;
        public string configFirmware = string.Empty;
        public string Aliases = string.Empty;
        public short aiCh = 0;
        public short aoCh = 0;
        public short diCh = 0;
        public short doCh = 0;
        public bool ru87K = false;
        public bool autoConfig = false;
        public string searchedIDResult = string.Empty;
        public short moduleType = -1;
        public string moduleDLL = string.Empty;
    }

    /// <summary>One module as the host reaches it: port, format, address or slot and protocol.</summary>
    public partial class CIO
    {
        public short usePort = 1;
        public short useInterface = 0;
        public int useBaudrate = 6;
        public short useDataBit = 8;
        public short useParity = 0;
        public short useStopBit = 1;
        public short useChecksum = 0;
        public short useTimeout = 500;
        public short retry = 0;
        public short FF = 0;
        public short netAddress = 1;
        public short slotLocate = -1;
        public short useProtocol = 0;
        public short remoteProtocol = 0;
        public short supportedProtocol = 0;
        public short ifDebug = 0;
        public bool isRemote = false;
        public bool isOffline = false;
        public bool wdtTimeout = false;
        public IOModuleInfo module = new IOModuleInfo();
        /// <summary>The commands sent for this module, as "name,command,reply" lines.</summary>
        public List<string> serviceCmd = new List<string>();
    }

    /// <summary>One command as it is sent, and the reply it got.</summary>
    public class CmdDebug
    {
        public string cmdName = string.Empty;
        public string cmd = string.Empty;
        public string originalCmd = string.Empty;
        public string rec = string.Empty;
        public short cmdType = 0;

        public CmdDebug(string name)
        {
            cmdName = name;
        }
    }

    /// <summary>A port of the host, with the modules found on it.</summary>
    public class ClientInterface : List<CIO>
    {
        public short portIndex = 0;
    }

    /// <summary>A plug-in DLL that the host loads for a module.</summary>
    public interface IPlugin
    {
        void Execute(CIO io, bool ifOffline);
    }

    /// <summary>The result of configuring one slot.</summary>
    public class AutoConfigStruct
    {
        public string ScanedID = string.Empty;
        public List<string> ConfigCmd = new List<string>();
        public string ConfigID = string.Empty;
        public short SlotStatus = 0;
    }
}
